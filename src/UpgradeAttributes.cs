using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/// <summary>
/// Attribute upgrades of the shop: levels kept per fighter under "Power", "Defense", "Ki" and
/// "Ki Blast" + character + alternative, and their value given to the fighter through PlayerAttributes.
/// </summary>
public class UpgradeAttributes : MonoBehaviour
{
    public List<AttributePlayer> attributePlayerList = new List<AttributePlayer>();
    public Sprite[] upgradeSprites;

    public Sprite GetUpgradeSprite(int currentUpgrade)
    {
        return upgradeSprites[(int)Mathf.Clamp(currentUpgrade, 0, upgradeSprites.Length - 1)];
    }

    public void UpdateAttribute(string upgradeName, float value)
    {
        StaticComponents.instance.playerAttributes.SetAttributes(upgradeName, value);
    }

    /// <summary>
    /// Keeps Loja's copy of the level and saves the fighter's attributes.
    /// </summary>
    public void UpdateLoja(string upgradeName, int characterID)
    {
        Loja loja = LojaComponents.instance.loja;
        LojaSave save = loja.lojaSave[characterID].saveList[loja.alternativaSelecionada];
        int level = ObscuredPrefs.GetInt(upgradeName + characterID + loja.alternativaSelecionada);
        if (upgradeName == "Power") save.upgradePower = level;
        else if (upgradeName == "Defense") save.upgradeDefense = level;
        else if (upgradeName == "Ki") save.upgradeKi = level;
        else if (upgradeName == "Ki Blast") save.upgradeKiBlast = level;
        StaticComponents.instance.playerAttributes.SaveProperties();
    }

    /// <summary>
    /// Shows the saved levels of a fighter on every attribute.
    /// </summary>
    public void GetCharacterUpgrade(int characterID, int alternativeID)
    {
        for (int i = 0; i < attributePlayerList.Count; i++)
        {
            attributePlayerList[i].SetCharacterProps(characterID, alternativeID);
            attributePlayerList[i].UpdateUpgrade(ObscuredPrefs.GetInt(attributePlayerList[i].upgradeName + characterID + alternativeID));
        }
    }

    /// <summary>
    /// A locked fighter shows no levels and no prices.
    /// </summary>
    public void ResetUpgradeUI(int characterID)
    {
        for (int i = 0; i < attributePlayerList.Count; i++)
        {
            attributePlayerList[i].upgradeBackground.sprite = GetUpgradeSprite(0);
            attributePlayerList[i].upgradePrice.text = string.Empty;
        }
    }

    public StoreCharacterUpgradeInfo GetStoreCharacterUpgradeInfo(int characterID, int alternativeID)
    {
        return new StoreCharacterUpgradeInfo(
            ObscuredPrefs.GetInt("Power" + characterID + alternativeID),
            ObscuredPrefs.GetInt("Defense" + characterID + alternativeID),
            ObscuredPrefs.GetInt("Ki" + characterID + alternativeID),
            ObscuredPrefs.GetInt("Ki Blast" + characterID + alternativeID));
    }

    /// <summary>
    /// Raises one level of Store's upgrade; the selected fighter gets the new value at once.
    /// </summary>
    public void SetCharacterUpgradeInfo(UpgradeButton upgrade, int characterID, int alternativeID)
    {
        string prefsName = upgrade.upgradeName + characterID + alternativeID;
        int level = ObscuredPrefs.GetInt(prefsName) + 1;
        ObscuredPrefs.SetInt(prefsName, level);
        upgrade.UpgradeUpgrade(level);

        PlayerProperties properties = StaticComponents.instance.playerAttributes.PlayerProperties;
        if (properties.selectedCharacterID == characterID && properties.selectedAlternative == alternativeID)
        {
            UpdateAttribute(upgrade.upgradeName, Others.GetUpgradeExtra(upgrade.upgradeRatio, level));
            StaticComponents.instance.playerAttributes.SaveProperties();
        }
    }
}
