using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One attribute upgrade on Store's screen: its level for the fighter shown and the price of the next one.
/// </summary>
public class UpgradeButton : MonoBehaviour
{
    public string upgradeName;
    public Button upgradeButton;
    public Text upgradeCost;
    public float upgradeRatio = 0.2f;
    public int upgradeLevel;
    public int upgradeCostValue;

    public bool IsFullUpgrade()
    {
        // Same cap as AttributePlayer: levels 0 to 10.
        return upgradeLevel >= 10;
    }

    public void UpgradeUpgrade(int level)
    {
        upgradeLevel = level;
        upgradeCostValue = StaticComponents.instance.others.GetUpgradePrice(level);
        upgradeCost.text = IsFullUpgrade() ? string.Empty : upgradeCostValue.ToString();
        if (IsFullUpgrade())
        {
            upgradeButton.interactable = false;
        }
    }
}
