/*
 * Runs the character shop. lojaSave holds, for each character and each alternative, whether it is
 * unlocked, its transformation level and its attribute upgrades, loaded once from ObscuredPrefs by
 * StartStore. Character data comes from the first CharacterList in
 * StaticComponents.configuracaoLua, indexed by the same two numbers. Navigation methods change
 * personagemSelecionado or alternativaSelecionada, then call VerificarPersonagensDisponiveis to
 * set button states and listeners and SelecionarPersonagem to fill the info panel. Purchases pay
 * with "Diamante Amarelo", update lojaSave, refresh the UI and persist the change, while a
 * separate section sells colors with "Diamante Azul".
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json;

public class Loja : MonoBehaviour
{
	public InformacoesUpgrade informacoesUpgrade;
	public UpgradeAttributes upgradeAttributes;

	/// <summary>
	/// Index into characterTree and lojaSave; the navigation buttons keep it in range.
	/// </summary>
	public int personagemSelecionado;
	/// <summary>
	/// Index of the alternative within the selected character, used by every saveList lookup.
	/// </summary>
	public int alternativaSelecionada;

	public string buyCharacterName = string.Empty;
	public string transformationName = string.Empty;

	public Button botaoProximoPersonagem;
	public Button botaoPersonagemAnterior;
	public Button botaoTrocarAlternativa;
	public Button botaoSair;

	[Header("Comprar/Upgrade")]
	public Button[] botoesUpgrade;
	public Button botaoComprarPersonagem;
	public Button botaoUpgradePersonagem;

	public Image imageUpgradePersonagem;
	public Sprite[] spritesBotaoUpgradePersonagem;

	public GameObject modoIniciante;
	public GameObject modoDeuses;

	[Header("Propaganda")]
	public Text textoDinheiro;

	public CharacterTree currentCharacterTree;

	/// <summary>
	/// Set by the first StartStore call so that saved data is read from prefs only once.
	/// </summary>
	private bool lojaIniciada=false;

	/// <summary>
	/// The outer index is the character and the saveList index is the alternative; both must match
	/// the characterTree layout that UpdateStore builds.
	/// </summary>
	public List<LojaSaveAlternative> lojaSave = new List<LojaSaveAlternative> ();

	public void SetModoUI(string arg, bool isMode)
	{
		if (arg == "Iniciante")
		{
			modoIniciante.SetActive(isMode);
		}
		else if (arg == "Deuses")
		{
			modoDeuses.SetActive(isMode);
		}
	}

	public Character GetCharacter()
	{
		// Resolves the form from the selected alternative and its saved transformation level.
		return currentCharacterTree.GetCurrentCharacter (alternativaSelecionada, lojaSave [personagemSelecionado].saveList [alternativaSelecionada].personagemTransformacao);
	}

	public void TrocarAlternativa()
	{
		CharacterTree tree = StaticComponents.instance.configuracaoLua.gameCharacterList [0].characterTree [personagemSelecionado];
		// Cycles through alternatives: with three alternatives, index 2 wraps to 0, and otherwise
		// the index steps up by one. The result is stored per character, so returning to that
		// character restores it.
		if (lojaSave[personagemSelecionado].personagemAlternative == tree.characterAlternatives.Count-1)
		{
			lojaSave[personagemSelecionado].personagemAlternative = 0;
		}
		else
		{
			lojaSave[personagemSelecionado].personagemAlternative++;
		}
		alternativaSelecionada = lojaSave[personagemSelecionado].personagemAlternative;
		VerificarPersonagensDisponiveis (personagemSelecionado);
		SelecionarPersonagem (personagemSelecionado, alternativaSelecionada);
	}

	public void TrocarPersonagem(bool isNext)
	{
		if (isNext)
		{
			// There is no bounds check here; AtivarBotoeSelecao only enables next below Count-1
			// and previous above 0.
			personagemSelecionado += 1;
		}
		else
		{
			personagemSelecionado -= 1;
		}
		// Each character remembers its own last alternative in lojaSave.
		alternativaSelecionada = lojaSave [personagemSelecionado].personagemAlternative;
		VerificarPersonagensDisponiveis (personagemSelecionado);
		SelecionarPersonagem (personagemSelecionado, alternativaSelecionada);
	}

	/// <summary>
	/// Refreshes the buttons and panel for the current selection; it is also bound as the cancel
	/// action of the upgrade preview.
	/// </summary>
	public void SelectSelf()
	{
		VerificarPersonagensDisponiveis (personagemSelecionado);
		SelecionarPersonagem (personagemSelecionado, alternativaSelecionada);
	}

	public void SelecionarPersonagem(int personagemID, int alternativeID)
	{
		PersonagemCurrentInfo(StaticComponents.instance.configuracaoLua.gameCharacterList [0].characterTree [personagemID], alternativeID);
	}

	/// <summary>
	/// Informações do personagem
	/// </summary>
	public void PersonagemCurrentInfo(CharacterTree character, int alternativeID)
	{
		// The transformation level comes from the selected fields rather than from alternativeID,
		// and the name shown is the first form's name.
		informacoesUpgrade.SetCharacterInfos (character.GetCurrentCharacter (alternativeID, lojaSave[personagemSelecionado].saveList[alternativaSelecionada].personagemTransformacao).characterFace, character.GetFirstCharacterName (alternativeID));
	}

	public void PersonagemNextInfo(CharacterTree character)
	{
		// Passes both the next and the current form so the panel can show their stat differences.
		informacoesUpgrade.SetCharacterUpgradeInfos (character.GetNextCharacter (alternativaSelecionada, lojaSave [personagemSelecionado].saveList [alternativaSelecionada].personagemTransformacao), character.GetCurrentCharacter (alternativaSelecionada, lojaSave [personagemSelecionado].saveList [alternativaSelecionada].personagemTransformacao));
	}

	public void AtivarBotoeSelecao(bool arg)
	{
		if (arg)
		{
			// Next is enabled only when a later character exists; with 5 characters it is off at
			// index 4.
			botaoProximoPersonagem.interactable = StaticComponents.instance.configuracaoLua.gameCharacterList[0].characterTree.Count > 0 && personagemSelecionado < StaticComponents.instance.configuracaoLua.gameCharacterList[0].characterTree.Count-1;
			botaoPersonagemAnterior.interactable = personagemSelecionado != 0;
			botaoSair.interactable = true;
			// The alternative switch is offered only when the character has more than one
			// alternative.
			botaoTrocarAlternativa.interactable = StaticComponents.instance.configuracaoLua.gameCharacterList[0].characterTree[personagemSelecionado].characterAlternatives.Count > 1;
		}
		else
		{
			botaoProximoPersonagem.interactable = false;
			botaoPersonagemAnterior.interactable = false;
			botaoSair.interactable = false;
			botaoTrocarAlternativa.interactable = false;
		}
	}

	/// <summary>
	/// Verifica se existem personagens para serem troados, habilitando upgrade quando disponível
	/// </summary>
	/// <param name="characterID">Character I.</param>
	public void VerificarPersonagensDisponiveis(int characterID)
	{
		// Selection buttons are re-enabled first, which also ends the preview state set by
		// UpdateTransformation.
		AtivarBotoeSelecao (true);

		CharacterTree tree = StaticComponents.instance.configuracaoLua.gameCharacterList [0].characterTree[personagemSelecionado];
		// Cached for Comprar and ComprarUpgrade, which take prices from this tree.
		currentCharacterTree = tree;

		SetModoUI ("Iniciante", tree.GetFirstCharacter(alternativaSelecionada).modoIniciante);
		SetModoUI ("Deuses", tree.GetCurrentCharacter(alternativaSelecionada, lojaSave [personagemSelecionado].saveList [alternativaSelecionada].personagemTransformacao).godMode);

		// An unlocked character becomes the player's current selection and its attribute upgrades
		// are shown. A locked one gets the buy button bound to Comprar, and its first form's price
		// is shown instead.
		if (lojaSave[characterID].saveList[alternativaSelecionada].personagemLiberado)
		{
			SetCurrentCharacter ();
			upgradeAttributes.GetCharacterUpgrade (characterID, alternativaSelecionada);
			textoDinheiro.text = string.Empty;
		}
		else
		{
			SetBuyButtonEvent("personagem");
			upgradeAttributes.ResetUpgradeUI (characterID);

			textoDinheiro.text = StaticComponents.instance.configuracaoLua.gameCharacterList [0].characterTree[personagemSelecionado].GetFirstCharacter(alternativaSelecionada).characterPrice.ToString ();
		}

		for (int i = 0; i < botoesUpgrade.Length; i++)
		{
			// Attribute buttons need an unlocked character and an attribute that can still be
			// upgraded; botoesUpgrade and attributePlayerList are matched by index.
			botoesUpgrade [i].interactable = lojaSave[characterID].saveList[alternativaSelecionada].personagemLiberado && upgradeAttributes.attributePlayerList [i].PodeUpgrade();
		}

		bool characterUnlocked = lojaSave [characterID].saveList [alternativaSelecionada].personagemLiberado;
		bool isUpgradeAvailable = characterUnlocked && tree.CharacterUpgrade (alternativaSelecionada, lojaSave [personagemSelecionado].saveList [alternativaSelecionada].personagemTransformacao);

		// Event characters can never be bought here; other characters can be bought only while
		// still locked.
		if(StaticComponents.instance.configuracaoLua.gameCharacterList [0].characterTree[personagemSelecionado].GetFirstCharacter(alternativaSelecionada).isEvent)
			botaoComprarPersonagem.interactable = false;
		else
			botaoComprarPersonagem.interactable = !characterUnlocked;

		if (isUpgradeAvailable)
		{
			botaoUpgradePersonagem.interactable = true;
			// Binds the upgrade button to open the transformation preview.
			SetUpgradeButtonEvent ("upgrade");
		}
		else
		{
			botaoUpgradePersonagem.interactable = false;
		}
	}

	/// <summary>
	/// Comprar novo personagem
	/// </summary>
	public void Comprar()
	{
		Dinheiro dinheiroInstance = StaticComponents.instance.dinheiroManager.GetDinheiro ("Diamante Amarelo");

		// A failed balance check, a negative balance or a negative price deletes all PlayerPrefs
		// and quits instead of buying.
		if (dinheiroInstance.MoneyHackCheck () == false || dinheiroInstance.dinheiroValue < 0 || currentCharacterTree.GetCurrentCharacter(alternativaSelecionada, lojaSave [personagemSelecionado].saveList [alternativaSelecionada].personagemTransformacao).characterPrice < 0)
		{
			print ("Cheat detected");
			PlayerPrefs.DeleteAll ();
			Application.Quit ();
		}
		else
		{
			// The balance must be at least the price; otherwise the propaganda screen for that
			// currency opens.
			if (dinheiroInstance.dinheiroValue >= currentCharacterTree.GetCurrentCharacter(alternativaSelecionada, lojaSave [personagemSelecionado].saveList [alternativaSelecionada].personagemTransformacao).characterPrice)
			{
				dinheiroInstance.Pagar (currentCharacterTree.GetCurrentCharacter(alternativaSelecionada, lojaSave [personagemSelecionado].saveList [alternativaSelecionada].personagemTransformacao).characterPrice);

				lojaSave [personagemSelecionado].saveList [alternativaSelecionada].personagemLiberado = true;

				// The UI is refreshed before the unlock flag is written, and StartStore reads the
				// same key pattern back.
				VerificarPersonagensDisponiveis (personagemSelecionado);

				// The key is plain concatenation, so character 1 with alternative 2 gives
				// "PersonagemLiberado12".
				ObscuredPrefs.SetBool ("PersonagemLiberado" + personagemSelecionado + alternativaSelecionada, true);
			}
			else
			{
				LojaComponents.instance.propagandaConfig.TelaDePropaganda (dinheiroInstance.dinheiroName);
			}
		}
	}

	public void UpdateTransformation()
	{
		// Enters an upgrade preview. The panel shows the next form, the buy button switches to
		// ComprarUpgrade and the upgrade button to cancel, and attribute and selection buttons
		// stay locked until SelectSelf or a purchase refreshes them.
		PersonagemNextInfo (StaticComponents.instance.configuracaoLua.gameCharacterList [0].characterTree[personagemSelecionado]);
		botaoComprarPersonagem.interactable = true;
		SetBuyButtonEvent ("upgrade");
		for (int i = 0; i < botoesUpgrade.Length; i++)
		{
			botoesUpgrade [i].interactable = false;
		}
		SetUpgradeButtonEvent ("cancel");
		AtivarBotoeSelecao (false);
	}

	public void ComprarUpgrade()
	{
		Dinheiro dinheiroInstance = StaticComponents.instance.dinheiroManager.GetDinheiro ("Diamante Amarelo");

		// Uses the same guard as Comprar, without the MoneyHackCheck step, applied to the next
		// form's price.
		if (dinheiroInstance.dinheiroValue < 0 || currentCharacterTree.GetNextCharacter(alternativaSelecionada, lojaSave [personagemSelecionado].saveList [alternativaSelecionada].personagemTransformacao).characterPrice < 0)
		{
			print ("Cheat detected");
			PlayerPrefs.DeleteAll ();
			Application.Quit ();
		}
		else
		{
			if (dinheiroInstance.dinheiroValue >= currentCharacterTree.GetNextCharacter(alternativaSelecionada, lojaSave [personagemSelecionado].saveList [alternativaSelecionada].personagemTransformacao).characterPrice)
			{
				dinheiroInstance.Pagar (currentCharacterTree.GetNextCharacter(alternativaSelecionada, lojaSave [personagemSelecionado].saveList [alternativaSelecionada].personagemTransformacao).characterPrice);
				// Raising the level makes GetCurrentCharacter return the next form, and the
				// refresh then ends the preview and may offer the following upgrade.
				lojaSave [personagemSelecionado].saveList [alternativaSelecionada].personagemTransformacao += 1;
				VerificarPersonagensDisponiveis(personagemSelecionado);

				ObscuredPrefs.SetInt ("Transformacao" + personagemSelecionado + alternativaSelecionada, lojaSave [personagemSelecionado].saveList [alternativaSelecionada].personagemTransformacao);
			}
			else
			{
				LojaComponents.instance.propagandaConfig.TelaDePropaganda (dinheiroInstance.dinheiroName);
			}
		}
	}

	public void SetBuyButtonEvent(string arg)
	{
		// Listeners are cleared first so repeated refreshes never stack calls; an unknown arg
		// leaves the button with no listener.
		botaoComprarPersonagem.onClick.RemoveAllListeners ();
		if(arg == "personagem")
		{
			botaoComprarPersonagem.onClick.AddListener(() => Comprar());
		}
		else if (arg == "upgrade")
		{
			botaoComprarPersonagem.onClick.AddListener(() => ComprarUpgrade());
		}
	}

	public void SetUpgradeButtonEvent(string arg)
	{
		botaoUpgradePersonagem.onClick.RemoveAllListeners ();
		if (arg == "upgrade")
		{
			// Sprite 0 marks upgrade and sprite 1 marks cancel, so the array needs both entries.
			imageUpgradePersonagem.sprite = spritesBotaoUpgradePersonagem [0];
			botaoUpgradePersonagem.onClick.AddListener(()=>UpdateTransformation());
		}
		else if (arg == "cancel")
		{
			imageUpgradePersonagem.sprite = spritesBotaoUpgradePersonagem [1];
			botaoUpgradePersonagem.onClick.AddListener(()=>SelectSelf());
		}
	}

	/// <summary>
	/// Seta personagem como atual na Player // antigo Instance Character
	/// </summary>
	public void SetCurrentCharacter()
	{
		// Changes only the in-memory properties; SaveCurrentCharacter persists them.
		StaticComponents.instance.playerAttributes.PlayerProperties.selectedAlternative = alternativaSelecionada;
		StaticComponents.instance.playerAttributes.PlayerProperties.selectedCharacterTransformations = lojaSave[personagemSelecionado].saveList[alternativaSelecionada].personagemTransformacao;
		StaticComponents.instance.playerAttributes.PlayerProperties.selectedCharacterID = personagemSelecionado;
	}

	/// <summary>
	/// Salva personagem atual
	/// </summary>
	public void SaveCurrentCharacter()
	{
		StaticComponents.instance.playerAttributes.SaveProperties ();
	}

	/// <summary>
	/// Inicia a loja, checa e gera os personagens liberados, bem como o preenchimento da UI da loja
	/// </summary>
	public void StartStore()
	{
		if (lojaIniciada)
			return;
		lojaIniciada = true;

		CharacterList characterList = StaticComponents.instance.configuracaoLua.gameCharacterList[0];

		for (int i = 0; i < lojaSave.Count; i++)
		{
			for (int j = 0; j < lojaSave[i].saveList.Count; j++)
			{
				// Either a saved unlock flag or the first form's isDefault unlocks the
				// alternative; keys use the same i+j concatenation as Comprar.
				lojaSave[i].saveList[j].personagemLiberado = ObscuredPrefs.GetBool("PersonagemLiberado" + i+j) || characterList.characterTree[i].GetFirstCharacter(j).isDefault;
				lojaSave[i].saveList[j].personagemTransformacao = ObscuredPrefs.GetInt ("Transformacao" + i+j);
				lojaSave[i].saveList[j].upgradePower = ObscuredPrefs.GetInt ("Power" + i+j);
				lojaSave[i].saveList[j].upgradeDefense = ObscuredPrefs.GetInt ("Defense" + i+j);
				lojaSave[i].saveList[j].upgradeKi = ObscuredPrefs.GetInt ("Ki" + i+j);
				lojaSave[i].saveList[j].upgradeKiBlast = ObscuredPrefs.GetInt ("Ki Blast" + i+j);
			}
		}

		personagemSelecionado = StaticComponents.instance.playerAttributes.PlayerProperties.selectedCharacterID;
		alternativaSelecionada = StaticComponents.instance.playerAttributes.PlayerProperties.selectedAlternative;
		// Writing the saved alternative back lets TrocarAlternativa cycle on from it.
		lojaSave [personagemSelecionado].personagemAlternative = alternativaSelecionada;

		SelectSelf ();
	}
	/// <summary>
	/// Cria loja caso não tenha sido criada
	/// </summary>
	void Start()
	{
		// Runs before the store setup, which reads StaticComponents.instance throughout.
		StaticComponents.Instance.CreateInstance ();
		StartStore ();
		StartColorStore ();
		LojaComponents.instance.lojaHUD.UpdateGUI ();
	}

	#region Loja Cores
	[Header("Loja de cores")]
	public int selectedColorID;

	public Text colorText;
	public Text colorPrice;

	public Button buttonBuyColor;

	private void StartColorStore()
	{
		selectedColorID = StaticComponents.instance.playerAttributes.PlayerProperties.selectedColorID;
		SelecionarCor (selectedColorID);
	}
	public void TrocarCor(bool isNext)
	{
		if (isNext)
		{
			// Wraps both ways: with 5 colors, next from 4 gives 0 and previous from 0 gives 4.
			if (selectedColorID < StaticComponents.instance.others.colorProps.Length - 1)
			{
				selectedColorID++;
			}
			else
			{
				selectedColorID = 0;
			}
		}
		else
		{
			if (selectedColorID == 0)
			{
				selectedColorID = StaticComponents.instance.others.colorProps.Length-1;
			}
			else
			{
				selectedColorID--;
			}
		}
		SelecionarCor (selectedColorID);
	}

	public void SelecionarCor(int colorID)
	{
		//Send Color To UI
		colorText.color = StaticComponents.instance.others.colorProps [colorID].color;
		colorPrice.text = StaticComponents.instance.others.colorProps [colorID].colorPrice.ToString();
	}

	public void ComprarCor()
	{
		Dinheiro dinheiroInstance = StaticComponents.instance.dinheiroManager.GetDinheiro ("Diamante Azul");

		// Colors are paid in "Diamante Azul"; a purchase also makes the color the selected one and
		// saves all player properties.
		if (dinheiroInstance.dinheiroValue >= StaticComponents.instance.others.colorProps [selectedColorID].colorPrice)
		{
			dinheiroInstance.Pagar (StaticComponents.instance.others.colorProps [selectedColorID].colorPrice);
			StaticComponents.instance.playerAttributes.PlayerProperties.selectedColorID = selectedColorID;

			SaveCurrentCharacter ();
			print ("A");
		}
		else
		{
			print ("B");
			LojaComponents.instance.propagandaConfig.TelaDePropaganda (dinheiroInstance.dinheiroName);
		}
	}
	#endregion

	#region Sub Menus
	[Header("Sub Menus")]
	public SubMenuGroup[] subMenus;
	#endregion

	public void TrocarSubMenu(int menuID)
	{
		// Every group is reset and its canvas groups are hidden and made non-interactive before
		// the chosen group is shown, so only the chosen group's menus end up active.
		for (int i = 0; i < subMenus.Length; i++)
		{
			subMenus [i].Reset ();
			for (int j = 0; j < subMenus [i].menus.Count; j++)
			{
				subMenus [i].menus [j].gameObject.SetActive (false);
				subMenus [i].menus [j].blocksRaycasts = false; 
				subMenus [i].menus [j].interactable = false;
			}
		}

		subMenus [menuID].OnSelect ();
		for (int i = 0; i < subMenus [menuID].menus.Count; i++)
		{
			subMenus [menuID].menus [i].gameObject.SetActive (true);
			subMenus [menuID].menus [i].blocksRaycasts = true;
			subMenus [menuID].menus [i].interactable = true;
		}
	}

	/// <summary>
	/// Limpa os dados dos personagens na loja
	/// </summary>
	public void ClearStore ()
	{
		lojaSave.Clear ();
	}

	/// <summary>
	/// Atualiza info persona na loja LojaSave
	/// </summary>
	public void UpdateStore()
	{
		// Rebuilds lojaSave from the character configuration, with one entry per character and per
		// alternative. Only isDefault decides the initial unlock; prefs are not read here.
		StaticComponents sc = StaticComponents.FindObjectOfType<StaticComponents> ();
		ClearStore ();
		//Percorrer lista de personagens e adicionar os atributo para gerencia de liberar, transformação e upgrade
		for (int i = 0; i < sc.configuracaoLua.gameCharacterList [0].characterTree.Count; i++)
		{
			lojaSave.Add (new LojaSaveAlternative ());
			lojaSave [i].name = sc.configuracaoLua.gameCharacterList [0].characterTree [i].characterName;
			for (int j = 0; j < sc.configuracaoLua.gameCharacterList [0].characterTree [i].characterAlternatives.Count; j++)
			{
				lojaSave [i].saveList.Add (new LojaSave ());
				lojaSave [i].saveList [j].personagemName = sc.configuracaoLua.gameCharacterList [0].characterTree [i].characterAlternatives [j].characterName;
				lojaSave [i].saveList [j].personagemLiberado = sc.configuracaoLua.gameCharacterList [0].characterTree [i].GetFirstCharacter (j).isDefault;
			}
		}
	}
}

[System.Serializable]
public class LojaSaveAlternative
{
	/// <summary>
	/// A display name copied from the character tree by UpdateStore.
	/// </summary>
	public string name;
	/// <summary>
	/// The last alternative chosen for this character, restored by TrocarPersonagem.
	/// </summary>
	public int personagemAlternative;
	public List<LojaSave> saveList = new List<LojaSave>();
}

[System.Serializable]
public class LojaSave
{
	/// <summary>
	/// Short JSON keys for the serialized form; the values use the anti-cheat library's obscured
	/// types.
	/// </summary>
	[JsonProperty ("PN")]
	public string personagemName;
	[JsonProperty ("PL")]
	public ObscuredBool personagemLiberado;
	[JsonProperty ("PT")]
	public ObscuredInt personagemTransformacao;

	[Header("Power")]
	[JsonProperty ("UP")]
	public ObscuredInt upgradePower;
	[JsonProperty ("UD")]
	public ObscuredInt upgradeDefense;
	[JsonProperty ("UK")]
	public ObscuredInt upgradeKi;
	[JsonProperty ("UKB")]
	public ObscuredInt upgradeKiBlast;

	public LojaSave(string _personagemName, bool _personagemLiberado, int _personagemTransformacao, int _upgradePower, int _upgradeDefense, int _upgradeKi, int _upgradeKiBlast)
	{
		personagemName = _personagemName;
		personagemLiberado = _personagemLiberado;
		personagemTransformacao = _personagemTransformacao;
		upgradePower = _upgradePower;
		upgradeDefense = _upgradeDefense;
		upgradeKi = _upgradeKi;
		upgradeKiBlast = _upgradeKiBlast;
	}
	/// <summary>
	/// Used by UpdateStore, which fills the fields after construction.
	/// </summary>
	public LojaSave()
	{
	}
}

[System.Serializable]
public class SubMenuGroup
{
	public string name;
	public Button button;
	public Image buttonImage;
	public Sprite[] sprites;
	public List<CanvasGroup> menus;

	public void OnSelect()
	{
		// Sprite 1 and a disabled button mark the selected tab; Reset restores sprite 0 and
		// interactivity.
		buttonImage.sprite = sprites [1];
		button.interactable = false;
	}
	public void Reset()
	{
		buttonImage.sprite = sprites [0];
		button.interactable = true;
	}
}
