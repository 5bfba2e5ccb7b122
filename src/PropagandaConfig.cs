/*
 * Drives the rewarded-ad offer panel: TelaDePropaganda picks either the error entry or a reward by
 * name, fills the panel text and colors, and binds the watch button to ShowRewarded with that
 * reward.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using UnityEngine.UI;
public class PropagandaConfig : MonoBehaviour {

	public PropagandaReward propagandaError;
	public List<PropagandaReward> propagandaRewardList = new List<PropagandaReward>();
	public EasyTween tweenPropaganda;

	public Text assistirPropagandaText;
	public Text titulo;
	public Button botaoAssistirPropaganda;
	public Image botaoAssistirPropagandaSprite;

	public void AssistirPropaganda(PropagandaReward reward)
	{
		print ("reward");
		StaticComponents.instance.propaganda.ShowRewarded (reward);
	}
	public void TelaDePropaganda(string rewardName)
	{
		
		print (rewardName);
		// With no rewarded video loaded, the error entry is shown with its raw message and the
		// button is disabled.
		if (!StaticComponents.instance.propaganda.IsRewardLoaded()) {
			SetPropagandaUI (propagandaError, true);
			botaoAssistirPropaganda.interactable = false;
		} else {
			// First throws if no entry has this name.
			PropagandaReward propagandaReward = propagandaRewardList.First (x => x.rewardName == rewardName);
			SetPropagandaUI (propagandaReward, false);
			botaoAssistirPropaganda.interactable = true;

			// Clearing listeners first keeps earlier rewards from also firing on the next click.
			botaoAssistirPropaganda.onClick.RemoveAllListeners ();
			botaoAssistirPropaganda.onClick.AddListener (() => {
				AssistirPropaganda (propagandaReward);
			});
		}
	}

	public void SetPropagandaUI(PropagandaReward reward, bool isError)
	{
		// Language index 0 is always used.
		assistirPropagandaText.text = !isError ? reward.GetMessage(0) : reward.ErrorMessage(0);
		botaoAssistirPropagandaSprite.sprite = reward.spriteBotao;
		titulo.color = reward.color;
		titulo.GetComponent<Outline>().effectColor = reward.outlineColor;
		tweenPropaganda.OpenCloseObjectAnimation ();
	}
}
/// <summary>
/// Serializable so the reward lists can be edited in the Unity inspector.
/// </summary>
[System.Serializable]
public class PropagandaReward
{
	public string rewardName;
	public List<string> names;
	public List<string> messages;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt rewardValue;
	public Sprite spriteBotao;

	public Color color;
	public Color outlineColor;

	public string GetMessage(int idiomaID)
	{
		// Replaces xxx with the reward value and nnn with the name for that language, e.g. Earn
		// xxx nnn with value 50 and name coins becomes Earn 50 coins.
		return messages [idiomaID].Replace ("xxx", rewardValue.ToString ()).Replace ("nnn", names [idiomaID]);
	}
	public string ErrorMessage(int idiomaID)
	{
		// Returns the message unchanged, with any placeholders left in.
		return messages[idiomaID];
	}
}
