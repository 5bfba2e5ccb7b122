/*
 * Fills the shop's character panel with a face and a name. For upgrades it also shows the next
 * form's price and its power, defense and ki differences against the current form.
 */
using UnityEngine;
using UnityEngine.UI;

public class InformacoesUpgrade : MonoBehaviour 
{
	public Text upgradePower;
	public Text upgradeDefense;
	public Text upgradeKi;

	public Image characterFace;
	public Text characterName;
	public Text characterPrice;

	public void SetCharacterInfos(Sprite _characterFace, string _characterName)
	{
		characterFace.sprite = _characterFace;
		characterName.text = _characterName;
	}

	public void SetCharacterInfos(Character character)
	{
		characterFace.sprite = character.characterFace;
		characterName.text = character.characterName;
	}

	public void SetCharacterUpgradeInfos(Character nextCharacter, Character currentCharacter)
	{
		characterFace.sprite = nextCharacter.characterFace;
		characterName.text = nextCharacter.characterName;
		float powerDifference = nextCharacter.characterDamage - currentCharacter.characterDamage;
		float defenseDifference = nextCharacter.characterDefesa - currentCharacter.characterDefesa;
		float kiDifference = nextCharacter.energyRate - currentCharacter.energyRate;

		// The difference is appended to the label's current text. A positive value gets a "+" and
		// the first color tag, while zero or a negative value gets the second tag and shows its
		// own minus sign; for example, damage 12 over 10 appends "+" and then 2 in the first
		// color.
		upgradePower.text = upgradePower.text + (powerDifference > 0 ? "+" : string.Empty) + (powerDifference > 0 ? "<color=#33B5EE>" + powerDifference + "</color>" : "<color=#DD3366>" + powerDifference + "</color>");
		upgradeDefense.text = upgradeDefense.text + (defenseDifference > 0 ? "+" : string.Empty) + (defenseDifference > 0 ? "<color=#33B5EE>" + defenseDifference + "</color>" : "<color=#DD3366>" + defenseDifference + "</color>");
		upgradeKi.text = upgradeKi.text + (kiDifference > 0 ? "+" : string.Empty) + (kiDifference > 0 ? "<color=#33B5EE>" + kiDifference + "</color>" : "<color=#DD3366>" + kiDifference + "</color>");
		characterPrice.text = nextCharacter.characterPrice.ToString ();
	}
}
