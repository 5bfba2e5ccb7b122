/* 
    Script responsável pelo comportamento da loja em geral
*/

using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Store : MonoBehaviour
{
    //Evento entrar no jogo
        private CharacterList characterList;
    //Configuração da UI
        [Header("Configuração da UI")]
        public StoreUI storeUI;
        public StoreUpgradeUI storeUpgradeUI;
        public StoreCharacterUI storeCharacterUI;
    //Atualização da UI
        [Header("Atualização da UI")]
        public bool characterUnlocked;
        /// <summary>
        /// Committed selection: copied from the Menu IDs only when the browsed fighter is unlocked,
        /// and the pair SetCurrentCharacter saves.
        /// </summary>
        public int characterSelectedID;
        /// <summary>
        /// Browsed position, moved by navigation whether or not that fighter is owned; prices,
        /// previews and purchases all use these IDs.
        /// </summary>
        public int characterSelectedIDMenu;
        public int characterAlternativeID;
        public int characterAlternativeIDMenu;
        /// <summary>
        /// Transformation of the browsed fighter, loaded from its "Transformacao" key; during an
        /// UpgradeCharacter preview it is one above the saved value until BuyTransformation saves
        /// it or CancelBuyTransformation takes it back.
        /// </summary>
        public int characterTransformationID;
        /// <summary>
        /// Rebuilt by GetCharacterInfos; the UI updates and both buy methods read this cached copy,
        /// so it must be rebuilt after any ID changes.
        /// </summary>
        [SerializeField]
        private StoreCharacterTotalInfo storeCharacterTotalInfo;

        /// <summary>
        /// Browsed index into colorProps; the saved color changes only in ComprarCor.
        /// </summary>
        public int selectedColorID;
    //Sub Menus
        [Header("Sub Menus")]
        public SubMenuGroup[] subMenus;

    //Evento entrar no jogo
        private void Awake()
        {
            // Runs in Awake so the static components exist before any Start, this one included,
            // reads StaticComponents.instance.
            StaticComponents.Instance.CreateInstance();
        }
        private void Start()
        {
            // Only the first list is used; PreloadCharacter and the next-button check read
            // gameCharacterList[0] directly, the same list.
            characterList = StaticComponents.instance.configuracaoLua.gameCharacterList[0];
            OpenStore();
            OpenColorStore();
            LojaComponents.instance.lojaHUD.UpdateGUI();
        }
    //Configuração da UI do StoreCharacterUI de personagems
        private void OpenStore()
        {
            characterSelectedIDMenu = StaticComponents.instance.playerAttributes.PlayerProperties.selectedCharacterID;
            characterAlternativeIDMenu = StaticComponents.instance.playerAttributes.PlayerProperties.selectedAlternative;
            // An empty argument matches no branch, so this only loads and shows the saved fighter.
            ChangeCharacter("");
        }
        public void ChangeCharacter(string arg)
        {
            if (arg == "next")
            {
                // There is no bounds check here: ChangeCharacter() disables previous at index 0
                // and next at the last index. The alternative resets because each fighter has its
                // own count.
                characterSelectedIDMenu++;
                characterAlternativeIDMenu = 0;
            }
            else if (arg == "previous")
            {
                characterSelectedIDMenu--;
                characterAlternativeIDMenu = 0;
            }
            else if (arg == "alternative")
            {
                // Cycles through alternatives: with 3 of them the index goes 0, 1, 2, 0.
                if (characterAlternativeIDMenu == characterList.characterTree[characterSelectedIDMenu].characterAlternatives.Count - 1)
                {
                    characterAlternativeIDMenu = 0;
                }
                else
                {
                    characterAlternativeIDMenu++;
                }
            }

            PreloadCharacter();
        }
        private void PreloadCharacter()
        {
            // A fighter counts as owned if its purchase flag is saved or the first transformation
            // of that alternative is a default one. Keys join both IDs, e.g. fighter 3,
            // alternative 1 gives "PersonagemLiberado31".
            characterUnlocked = (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool("PersonagemLiberado" + characterSelectedIDMenu + characterAlternativeIDMenu) || StaticComponents.instance.configuracaoLua.gameCharacterList[0].characterTree[characterSelectedIDMenu].characterAlternatives[characterAlternativeIDMenu].character[0].isDefault);
            characterTransformationID = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("Transformacao" + characterSelectedIDMenu + characterAlternativeIDMenu);
            ChangeCharacter();
        }
        private void ChangeCharacter()
        {
            // Only a locked fighter rewires the buy button; an unlocked one becomes the committed
            // selection.
            if (!characterUnlocked)
            {
                SetButtonEvent(storeUI.buttonBuyCharacter, () => { BuyCharacter(); });
            }
            else
            {
                characterSelectedID = characterSelectedIDMenu;
                characterAlternativeID = characterAlternativeIDMenu;
            }
            // ActiveBuyCharacter inverts its argument, so the buy button is usable only while the
            // fighter is locked.
            storeUI.ActiveBuyCharacter(characterUnlocked);
            // Upgrading needs ownership plus CharacterUpgrade's answer for the current
            // transformation; when false, the old listener stays but the button is disabled.
            bool canUpgrade = characterUnlocked && characterList.characterTree[characterSelectedIDMenu].CharacterUpgrade(characterAlternativeIDMenu, characterTransformationID);
            if (canUpgrade)
            {
                SetButtonEvent(storeUI.buttonUpgradeCharacter, () => { UpgradeCharacter(); });
            }
            storeUI.ActiveUpgradeCharacter(canUpgrade);
            storeUI.ActiveAlternativeCharacter(characterList.characterTree[characterSelectedIDMenu].characterAlternatives.Count > 1);
            storeUI.ActiveButtonPreviousCharacter(characterSelectedIDMenu != 0);
            // Next is enabled only below the last index: with 5 fighters, indexes 0 to 3 can move
            // on and 4 cannot.
            storeUI.ActiveButtonNextCharacter((StaticComponents.instance.configuracaoLua.gameCharacterList[0].characterTree.Count > 0 && characterSelectedIDMenu < StaticComponents.instance.configuracaoLua.gameCharacterList[0].characterTree.Count - 1));

            // Order matters: GetCharacterInfos rebuilds storeCharacterTotalInfo, which the next
            // three calls read.
            GetCharacterInfos();
            ChangeCharacterInfos();

            storeUpgradeUI.StoreUpgradeUpdateUI(storeCharacterTotalInfo.storeCharacterUpgradeInfo);
            // Upgrade buttons work only for an owned fighter, and each one also stops at full
            // upgrade.
            storeUpgradeUI.StoreUpgradeCanBuyUpgrade(characterUnlocked);
        }
        public void GetCharacterInfos()
        {
            StoreCharacterUpgradeInfo storeCharacterUpgradeInfo = LojaComponents.instance.upgradeAttributes.GetStoreCharacterUpgradeInfo(characterSelectedIDMenu, characterAlternativeIDMenu);
            // The info depends on fighter, alternative and transformation, so a previewed
            // transformation shows its own price and stats.
            storeCharacterTotalInfo = new StoreCharacterTotalInfo(characterList.GetStoreCharacterTotalInfo(characterSelectedIDMenu, characterAlternativeIDMenu, characterTransformationID), storeCharacterUpgradeInfo);
        }
        public void ChangeCharacterInfos()
        {
            storeCharacterUI.UpdateUI(storeCharacterTotalInfo, characterList.GetCurrentCharacter(characterSelectedIDMenu, characterAlternativeIDMenu, characterTransformationID));

            // These strings must match those tested in StoreUI.SetGameModeFeedback.
            storeUI.SetGameModeFeedback("Iniciante", storeCharacterTotalInfo.storeCharacterInfo.characterInitialMode);
            storeUI.SetGameModeFeedback("Deuses", storeCharacterTotalInfo.storeCharacterInfo.characterGodMode);
        }
    //Configuração das tranformações
        public void UpgradeCharacter()
        {
            // Previews the next transformation without saving it, so the refresh below shows that
            // transformation's price.
            characterTransformationID++;

            // Locks navigation so the IDs cannot change before the preview is bought or cancelled;
            // the buy button stays usable, see DisableButtonsOnUpgrade.
            storeUI.DisableButtonsOnUpgrade();

            storeUpgradeUI.StoreUpgradeCanBuyUpgrade(false);
            GetCharacterInfos();
            ChangeCharacterInfos();

            storeUI.ImageUpgrade.sprite = storeUI.spritesUpgrade[1];

            // From here the buy button confirms the transformation and the upgrade button cancels
            // it.
            SetButtonEvent(storeUI.buttonBuyCharacter, () => { BuyTransformation(); });
            SetButtonEvent(storeUI.buttonUpgradeCharacter, () => { CancelBuyTransformation(); });
        }
        public void SetCurrentCharacter()
        {
            StaticComponents.instance.playerAttributes.PlayerProperties.selectedAlternative = characterAlternativeID;
            // The selected fighter's bought transformation, not the one of the fighter on screen
            // (which may be locked or only previewed).
            StaticComponents.instance.playerAttributes.PlayerProperties.selectedCharacterTransformations = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("Transformacao" + characterSelectedID + characterAlternativeID);
            StaticComponents.instance.playerAttributes.PlayerProperties.selectedCharacterID = characterSelectedID;
            StaticComponents.instance.playerAttributes.SaveProperties();
        }
        /// <summary>
        /// Removing all listeners first keeps one handler per button, since the same buttons are
        /// rewired on every refresh and preview.
        /// </summary>
        public void SetButtonEvent(Button button,UnityEngine.Events.UnityAction buyEvent)
        {
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(buyEvent);
        }
        public void BuyTransformation()
        {
            Dinheiro currentDinheiro = StaticComponents.instance.dinheiroManager.GetDinheiro("Diamante Amarelo");

            // If MoneyHackCheck fails or the balance or price is negative, every PlayerPrefs key
            // is deleted and the application quits. int.Parse throws a FormatException when
            // characterPrice is not a whole number.
            if (!currentDinheiro.MoneyHackCheck() || currentDinheiro.dinheiroValue < 0 || int.Parse(storeCharacterTotalInfo.storeCharacterInfo.characterPrice) < 0)
            {
                print("Cheat detected");
                PlayerPrefs.DeleteAll();
                Application.Quit();
                return;
            }

            if (currentDinheiro.dinheiroValue >= int.Parse(storeCharacterTotalInfo.storeCharacterInfo.characterPrice))
            {
                currentDinheiro.Pagar(int.Parse(storeCharacterTotalInfo.storeCharacterInfo.characterPrice));
                // Saves the previewed ID for the browsed fighter; ChangeCharacter() then
                // re-enables the upgrade button if another transformation is available.
                CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Transformacao" + characterSelectedIDMenu + characterAlternativeIDMenu, characterTransformationID);
                storeUI.ActiveButtonChangePage(true);
                storeUI.ActiveButtonBack(true);
                ChangeCharacter();
            }
            else
            {
                // With too little money the preview stays: ID still raised, navigation locked, buy
                // and cancel still wired.
                LojaComponents.instance.propagandaConfig.TelaDePropaganda(currentDinheiro.dinheiroName);
            }
            // The sprite returns to the first one whether or not the purchase went through.
            storeUI.ImageUpgrade.sprite = storeUI.spritesUpgrade[0];
        }
        public void CancelBuyTransformation()
        {
            // Undoes the increment from UpgradeCharacter; the saved value was never changed.
            characterTransformationID--;
            storeUI.ActiveButtonChangePage(true);
            storeUI.ActiveButtonBack(true);
            storeUI.ImageUpgrade.sprite = storeUI.spritesUpgrade[0];
            ChangeCharacter();
        }
        public void BuyCharacter()
        {
            Dinheiro currentDinheiro = StaticComponents.instance.dinheiroManager.GetDinheiro("Diamante Amarelo");

            // Same check and outcome as in BuyTransformation.
            if (!currentDinheiro.MoneyHackCheck() || currentDinheiro.dinheiroValue < 0 || int.Parse(storeCharacterTotalInfo.storeCharacterInfo.characterPrice) < 0)
            {
                print("Cheat detected");
                PlayerPrefs.DeleteAll();
                Application.Quit();
                return;
            }
            
            if (currentDinheiro.dinheiroValue >= int.Parse(storeCharacterTotalInfo.storeCharacterInfo.characterPrice))
            {
                currentDinheiro.Pagar(int.Parse(storeCharacterTotalInfo.storeCharacterInfo.characterPrice));
                // Unlocks just this fighter and alternative; PreloadCharacter re-reads the flag,
                // so ChangeCharacter() now commits these IDs as the selection.
                CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("PersonagemLiberado" + characterSelectedIDMenu + characterAlternativeIDMenu, true);
                PreloadCharacter();
            }
            else
            {
                LojaComponents.instance.propagandaConfig.TelaDePropaganda(currentDinheiro.dinheiroName);
            }
            storeUI.ImageUpgrade.sprite = storeUI.spritesUpgrade[0];
        }

    //Configuração do upgrade
        public void BuyUpgrade(UpgradeButton upgrade)
        {
            // Upgrades are paid in a different currency from fighters and colors.
            Dinheiro currentDinheiro = StaticComponents.instance.dinheiroManager.GetDinheiro("Diamante Vermelho");
            if (currentDinheiro.dinheiroValue >= upgrade.upgradeCostValue)
            {
                // The price shown is the price paid; it is read before the level (and so the next
                // price) goes up.
                int upgradeCost = upgrade.upgradeCostValue;
                LojaComponents.instance.upgradeAttributes.SetCharacterUpgradeInfo(upgrade, characterSelectedIDMenu, characterAlternativeIDMenu);
                currentDinheiro.Pagar(upgradeCost);
            }
            else
            {
                LojaComponents.instance.propagandaConfig.TelaDePropaganda(currentDinheiro.dinheiroName);
            }
        }
    //Configuração do StoreCharacterUI de cores
        public void OpenColorStore()
        {
            selectedColorID = StaticComponents.instance.playerAttributes.PlayerProperties.selectedColorID;
            SelectColor();
        }
        private void SelectColor()
        {
            // selectedColorID must be a valid colorProps index; TrocarCor keeps it in range, while
            // the saved value is used as it is.
            storeUI.colorText.color = StaticComponents.instance.others.colorProps[selectedColorID].color;
            storeUI.colorPrice.text = StaticComponents.instance.others.colorProps[selectedColorID].colorPrice.ToString();
        }
        //Método chamados pelos botões
        public void TrocarCor(bool isNext)
        {
            if(isNext)
            {
                // Wraps around: with 4 colors, next from 3 gives 0 and previous from 0 gives 3.
                if(selectedColorID < StaticComponents.instance.others.colorProps.Length - 1)
                {
                    selectedColorID += 1;
                }else
                {
                    selectedColorID = 0;
                }
            }else
            {
                if(selectedColorID == 0)
                {
                    selectedColorID = StaticComponents.instance.others.colorProps.Length - 1;
                }else
                {
                    selectedColorID -= 1;
                }
            }
            SelectColor();
        }
        //Método chamados pelos botões
        public void ComprarCor()
        {
            Dinheiro currentDinheiro = StaticComponents.instance.dinheiroManager.GetDinheiro("Diamante Azul");
            // Buying also selects and saves the color; browsing alone never reaches
            // PlayerProperties.
            if (currentDinheiro.dinheiroValue >= StaticComponents.instance.others.colorProps[selectedColorID].colorPrice)
            {
                currentDinheiro.Pagar(StaticComponents.instance.others.colorProps[selectedColorID].colorPrice);
                StaticComponents.instance.playerAttributes.PlayerProperties.selectedColorID = selectedColorID;
                StaticComponents.instance.playerAttributes.SaveProperties();
            }else
            {
                LojaComponents.instance.propagandaConfig.TelaDePropaganda(currentDinheiro.dinheiroName);
            }
        }
    //Configuração dos sub menus
        public void TrocarSubMenu(int menuID)
        {
            for (int i = 0; i < subMenus.Length; i++)
            {
                // Every sub menu is hidden and made non-interactive first, so only menuID is left
                // active; an out-of-range menuID throws after this loop has hidden them all.
                subMenus[i].Reset();
                for (int j = 0; j < subMenus[i].menus.Count; j++)
                {
                    subMenus[i].menus[j].gameObject.SetActive(false);
                    subMenus[i].menus[j].blocksRaycasts = false;
                    subMenus[i].menus[j].interactable = false;
                }
            }
            subMenus[menuID].OnSelect();
            for (int i = 0; i < subMenus[menuID].menus.Count; i++)
            {
                subMenus[menuID].menus[i].gameObject.SetActive(true);
                subMenus[menuID].menus[i].blocksRaycasts = true;
                subMenus[menuID].menus[i].interactable = true;
            }
        }

    void Update()
    {
        // Z re-reads the browsed color into the labels.
        if (Input.GetKeyDown(KeyCode.Z))
        {
            SelectColor();
        }
    }
}
[System.Serializable]
public struct StoreUI
{
    [Header("UI da troca de cores")]
    public Text colorText;
    public Text colorPrice;

    [Header("Configuração do feedback do modo de jogo")]
    public GameObject modoIniciante;
    public GameObject modoDeuses;

    public Image ImageUpgrade;
    public Sprite[] spritesUpgrade;
    public Button buttonNextCharacter;
    public Button buttonPreviousCharacter;
    public Button buttonBuyCharacter;
    public Button buttonUpgradeCharacter;
    public Button buttonAlternativeCharacter;
    public Button buttonChangePage;
    public Button buttonBack;

    /// <summary>
    /// Any other arg does nothing.
    /// </summary>
    public void SetGameModeFeedback(string arg,bool isMode)
    {
        if(arg == "Iniciante")
        {
            modoIniciante.SetActive(isMode);
        }else
        if(arg == "Deuses")
        {
            modoDeuses.SetActive(isMode);
        }
    }

    public void ActiveButtonNextCharacter(bool arg)
    {
        buttonNextCharacter.interactable = arg;
    }
    public void ActiveButtonPreviousCharacter(bool arg)
    {
        buttonPreviousCharacter.interactable = arg;
    }
    /// <summary>
    /// Inverted: pass true when the fighter is owned, which disables buying.
    /// </summary>
    public void ActiveBuyCharacter(bool arg)
    {
        buttonBuyCharacter.interactable = !arg;
    }
    public void ActiveUpgradeCharacter(bool arg)
    {
        buttonUpgradeCharacter.interactable = arg;
    }
    public void ActiveAlternativeCharacter(bool arg)
    {
        buttonAlternativeCharacter.interactable = arg;
    }
    public void ActiveButtonChangePage(bool arg)
    {
        buttonChangePage.interactable = arg;
    }
    public void ActiveButtonBack(bool arg)
    {
        buttonBack.interactable = arg;
    }

    /// <summary>
    /// Because ActiveBuyCharacter inverts, passing false leaves the buy button usable, the one that
    /// confirms a transformation; the other buttons are disabled.
    /// </summary>
    public void DisableButtonsOnUpgrade()
    {
        ActiveBuyCharacter(false);
        ActiveButtonNextCharacter(false);
        ActiveButtonPreviousCharacter(false);
        ActiveAlternativeCharacter(false);
        ActiveButtonChangePage(false);
        ActiveButtonBack(false);
    }
}
[System.Serializable]
public struct StoreCharacterUI
{
    [SerializeField]
    private UnityEngine.UI.Image characterFace;
    [SerializeField]
    private Text characterName;
    [SerializeField]
    private Text characterPrice;
    [SerializeField]
    private Text characterUpgradePower;
    [SerializeField]
    private Text characterUpgradeDefense;
    [SerializeField]
    private Text characterUpgradeEnergy;

    public void UpdateUI(StoreCharacterTotalInfo StoreCharacterTotalInfo,Character character)
    {
        characterFace.sprite = StoreCharacterTotalInfo.storeCharacterInfo.characterFace;
        characterName.text = StoreCharacterTotalInfo.storeCharacterInfo.characterName;
        characterPrice.text = StoreCharacterTotalInfo.storeCharacterInfo.characterPrice;

        // Each shown stat is the base value plus Others.GetUpgradeExtra of its upgrade level, with
        // factor 0.2 for power and defense and 0.1 for energy; the ki blast level is not shown
        // here.
        characterUpgradePower.text = (Others.GetUpgradeExtra(0.2f,StoreCharacterTotalInfo.storeCharacterUpgradeInfo.characterUpgradePower) + character.characterDamage).ToString();
        characterUpgradeDefense.text = (Others.GetUpgradeExtra(0.2f,StoreCharacterTotalInfo.storeCharacterUpgradeInfo.characterUpgradeDefense) + character.characterDefesa).ToString();
        characterUpgradeEnergy.text = (Others.GetUpgradeExtra(0.1f,StoreCharacterTotalInfo.storeCharacterUpgradeInfo.characterUpgradeEnergy) + character.energyRate).ToString();
    }
}
[System.Serializable]
public struct StoreUpgradeUI
{
    public List<UpgradeButton> upgradeList;

    public void StoreUpgradeCanBuyUpgrade(bool arg)
    {
        for (int i = 0; i < upgradeList.Count; i++)
        {
            // A button works only when buying is allowed and its upgrade is not full.
            upgradeList[i].upgradeButton.interactable = (arg && !upgradeList[i].IsFullUpgrade());
        }
    }
    public void StoreUpgradeUpdateUI(StoreCharacterUpgradeInfo storeCharacterUpgradeInfo)
    {
        Others other = StaticComponents.instance.others;
        //Feedback Inicial
        int powerUpgrade = storeCharacterUpgradeInfo.characterUpgradePower;
        int defenseUpgrade = storeCharacterUpgradeInfo.characterUpgradeDefense;
        int energyUpgrade = storeCharacterUpgradeInfo.characterUpgradeEnergy;
        int kiBlastUpgrade = storeCharacterUpgradeInfo.characterUpgradeKiBlast;

        // upgradeList is read by position, 0 power, 1 defense, 2 energy and 3 ki blast, so it
        // needs at least four entries in that order.
        upgradeList[0].UpgradeUpgrade(powerUpgrade);
        upgradeList[1].UpgradeUpgrade(defenseUpgrade);
        upgradeList[2].UpgradeUpgrade(energyUpgrade);
        upgradeList[3].UpgradeUpgrade(kiBlastUpgrade);
    }
}
[System.Serializable]
public class StoreCharacterTotalInfo
{
    public StoreCharacterInfo storeCharacterInfo;
    public StoreCharacterUpgradeInfo storeCharacterUpgradeInfo;
    public StoreCharacterTotalInfo(StoreCharacterInfo _storeCharacterInfo, StoreCharacterUpgradeInfo _storeCharacterUpgradeInfo)
    {
        storeCharacterInfo = _storeCharacterInfo;
        storeCharacterUpgradeInfo = _storeCharacterUpgradeInfo;
    }

    /// <summary>
    /// Leaves both parts null until they are assigned.
    /// </summary>
    public StoreCharacterTotalInfo()
    {
    }
}
[System.Serializable]
public class StoreCharacterInfo
{
    public Sprite characterFace;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredString characterName;
    /// <summary>
    /// The price is kept as text: StoreCharacterUI shows it as it is, and the buy methods parse it
    /// with int.Parse.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredString characterPrice;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool characterGodMode;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool characterInitialMode;
    public StoreCharacterInfo(Sprite _characterFace, CodeStage.AntiCheat.ObscuredTypes.ObscuredString _characterName, CodeStage.AntiCheat.ObscuredTypes.ObscuredString _characterPrice, CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _characterGodMode, CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _characterInitialMode)
    {
        characterFace = _characterFace;
        characterName = _characterName;
        characterPrice = _characterPrice;
        characterGodMode = _characterGodMode;
        characterInitialMode = _characterInitialMode;
    }

    public StoreCharacterInfo()
    {
    }
}
[System.Serializable]
public class StoreCharacterUpgradeInfo
{
    /// <summary>
    /// Upgrade level per stat, read by StoreUpgradeUI and StoreCharacterUI.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt characterUpgradePower;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt characterUpgradeDefense;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt characterUpgradeEnergy;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt characterUpgradeKiBlast;
    public StoreCharacterUpgradeInfo(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _characterUpgradePower, CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _characterUpgradeDefense, CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _characterUpgradeEnergy, CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _characterUpgradeKiBlast)
    {
        characterUpgradePower = _characterUpgradePower;
        characterUpgradeDefense = _characterUpgradeDefense;
        characterUpgradeEnergy = _characterUpgradeEnergy;
        characterUpgradeKiBlast = _characterUpgradeKiBlast;
    }

    public StoreCharacterUpgradeInfo()
    {
    }
}
