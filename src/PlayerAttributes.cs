/*
 * Loads the player's saved properties from ObscuredPrefs JSON on Awake and offers helpers built on
 * them. If nothing is saved, the inspector-set properties are saved first and then read back. The
 * character checks pass the selected ids to the first entry of the configured character list.
 * SetAttributes stores a bonus value and shows base plus bonus in the shop's upgrade texts.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class PlayerAttributes : MonoBehaviour {
	public PlayerProperties PlayerProperties;

	void Awake(){
		string playerProperties = ObscuredPrefs.GetString("PlayerProperties");
		
		// With no saved string, the current properties are written and Awake is called again to
		// load what was just written.
		if(playerProperties == string.Empty){
			SaveProperties();
			Awake();
		}
		else{
			// This replaces the inspector instance, matching fields by the short JSON names
			// declared in PlayerProperties.
			PlayerProperties = Newtonsoft.Json.JsonConvert.DeserializeObject<PlayerProperties>(playerProperties);
		}
	}

	/// <summary>
	/// Changes made through SetAttributes persist only once this is called.
	/// </summary>
	public void SaveProperties(){
		ObscuredPrefs.SetString("PlayerProperties", Newtonsoft.Json.JsonConvert.SerializeObject(PlayerProperties));
	}

	public bool IsCharacterGod(){//Retorna se o character eh Deus
		// All three checks use entry 0 of gameCharacterList, whatever character is selected.
		return StaticComponents.instance.configuracaoLua.gameCharacterList[0].IsCharacterGod(PlayerProperties.selectedCharacterID, PlayerProperties.selectedAlternative, PlayerProperties.selectedCharacterTransformations);
	}

	public bool IsCharacterVilao(){//Retorna se o character eh um dos Vilões
		return StaticComponents.instance.configuracaoLua.gameCharacterList[0].IsCharacterVilao(PlayerProperties.selectedCharacterID, PlayerProperties.selectedAlternative, PlayerProperties.selectedCharacterTransformations);
	}

	public bool IsCharacterIniciante(){//Retorna se o character eh Iniciante
		// Unlike the other two checks, this one does not pass the transformation level.
		return StaticComponents.instance.configuracaoLua.gameCharacterList[0].IsCharacterIniciante(PlayerProperties.selectedCharacterID, PlayerProperties.selectedAlternative);
	}

	/// <summary>
	/// arg must exactly match one of four names, and any other string changes nothing. For example,
	/// "Power" with value 0.5 on a character with damage 1 shows 1.5. "Ki Blast" is stored without
	/// updating any text, and values are not capped here.
	/// </summary>
	public void SetAttributes(string arg, float value){
		if(arg == "Power"){
			PlayerProperties.attributesAdicional.adicionalDamage = value;
			LojaComponents.instance.informacoesUpgrade.upgradePower.text = (LojaComponents.instance.loja.GetCharacter().characterDamage + value).ToString();
		}else if(arg == "Defense"){
			PlayerProperties.attributesAdicional.adicionalDefense = value;
			LojaComponents.instance.informacoesUpgrade.upgradeDefense.text = (LojaComponents.instance.loja.GetCharacter().characterDefesa + value).ToString();
		}else if(arg == "Ki"){
			PlayerProperties.attributesAdicional.adicionalKi = value;
			LojaComponents.instance.informacoesUpgrade.upgradeKi.text = (LojaComponents.instance.loja.GetCharacter().energyRate + value).ToString();
		}else if(arg == "Ki Blast"){
			PlayerProperties.attributesAdicional.adicionalKiBlast = value;
		}
	}
}
