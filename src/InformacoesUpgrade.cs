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

	/// <summary>
	/// Shows the next form's face, name and price, and the difference from the current form for
	/// power, defense and ki.
	/// </summary>
	public void SetCharacterUpgradeInfos(Character nextCharacter, Character currentCharacter)
	{
		characterFace.sprite = nextCharacter.characterFace;
		characterName.text = nextCharacter.characterName;
		float currentAttributeValue = nextCharacter.characterDamage - currentCharacter.characterDamage;
		float currentAttributeValue2 = nextCharacter.characterDefesa - currentCharacter.characterDefesa;
		float currentAttributeValue3 = nextCharacter.energyRate - currentCharacter.energyRate;

		// Appends to the existing text, so calling this twice without resetting the labels repeats
		// the values. Positive differences get a "+" and blue; zero or negative show red. Example:
		// 12 - 10 shows "+2" in blue.
		upgradePower.text = upgradePower.text + (currentAttributeValue > 0 ? "+" : string.Empty) + (currentAttributeValue > 0 ? "<color=#33B5EE>" + currentAttributeValue + "</color>" : "<color=#DD3366>" + currentAttributeValue + "</color>");
		upgradeDefense.text = upgradeDefense.text + (currentAttributeValue2 > 0 ? "+" : string.Empty) + (currentAttributeValue2 > 0 ? "<color=#33B5EE>" + currentAttributeValue2 + "</color>" : "<color=#DD3366>" + currentAttributeValue2 + "</color>");
		upgradeKi.text = upgradeKi.text + (currentAttributeValue3 > 0 ? "+" : string.Empty) + (currentAttributeValue3 > 0 ? "<color=#33B5EE>" + currentAttributeValue3 + "</color>" : "<color=#DD3366>" + currentAttributeValue3 + "</color>");
		characterPrice.text = nextCharacter.characterPrice.ToString ();
	}
}
