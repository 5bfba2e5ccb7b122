using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class AttributePlayer : MonoBehaviour
{
    public UpgradeAttributes upgradeAttributes;
    public string upgradeName;
    public string dinheiroName; /// nome do dinheiro para comprar as melhorias
    public ObscuredFloat defaultPrice; /// o valor padrão de mehorias
    ObscuredInt currentUpgrade /*limites de upgrades i.e. upgrade entre 0 e 9 (de 1 a 10)*/;
    [SerializeField] ObscuredFloat price; /// pega o preço padrão e define o valor do upgrade, default (price = currentUpgrade + 1) * defaultPrice

    public int characterID;
    public int alternativeID;

    [Header("Variaveis da UI")]
    public Image upgradeBackground;
    public Button buttonUpgrade;
    public Text upgradePrice;
    public float upgradeRatio = 0.2f;

    public void SetCharacterProps(int _characterID, int _alternativeID)
    {
        alternativeID = _alternativeID;
        characterID = _characterID;
    }

    public void TryUpgrade()
    {
        Dinheiro dinheiro = StaticComponents.instance.dinheiroManager.GetDinheiro(dinheiroName);

        // The payment truncates the price, so a price of 150.7 charges 150.
        if (dinheiro.dinheiroValue >= price)
        {
            dinheiro.Pagar((int)price);
            Upgrade();
        }
        else
        {
            // When money falls short, opens the ad screen for that currency instead of upgrading.
            LojaComponents.instance.propagandaConfig.TelaDePropaganda(dinheiro.dinheiroName);
        }
    }

    public void Upgrade()
    {
        // The level rises before the attribute, prefs and UI refresh, so all of them use the new
        // level.
        currentUpgrade++;
        upgradeAttributes.UpdateAttribute(upgradeName, GetUpgradeValue());
        upgradeAttributes.UpdateLoja(upgradeName, characterID);

        // Key joins name and IDs with no separator, e.g. "Speed", 1 and 12 give "Speed112".
        string prefsName = upgradeName + characterID + alternativeID;
        print(prefsName);

        ObscuredPrefs.SetInt(prefsName, currentUpgrade);
        print(prefsName);
        UpgradeBackground();
        UpgradePrice();
        FimDeUpgrade();
    }

    public void UpdateUpgrade(int _currentUpgrade)
    {
        currentUpgrade = _currentUpgrade;
        upgradeAttributes.UpdateAttribute(upgradeName, GetUpgradeValue());
        UpgradeBackground();
        UpgradePrice();
        FimDeUpgrade();
    }

    void UpgradeBackground()
    {
        upgradeBackground.sprite = upgradeAttributes.GetUpgradeSprite(currentUpgrade);
    }
    public void UpgradePrice()
    {
        // Price of the next level: at level 2 with defaultPrice 100, (2 + 1) * 100 = 300.
        price = (currentUpgrade + 1) * defaultPrice;
        upgradePrice.text = PodeUpgrade() ? price.ToString() : string.Empty;
    }

    public float GetUpgradeValue()
    {
        // Bonus grows linearly: level 3 with upgradeRatio 0.2 gives 0.6.
        return currentUpgrade * upgradeRatio;
    }

    public void FimDeUpgrade()
    {
        buttonUpgrade.interactable = PodeUpgrade();
    }

    public bool PodeUpgrade()
    {
        // Levels below 10 can still be bought; at 10 the price text is cleared and the button
        // disabled.
        return currentUpgrade < 10;
    }
}
