using UnityEngine;
using LitJson;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections;
using System.Collections.Generic;

public class PHP : MonoBehaviour {
	public Codes codeAcess;
	public string codeURL = "http://203.0.113.10/JogoDBZ/redeemCode.php?"; // string for ip to web site
	public string codePersonagemURL = "http://203.0.113.10/JogoDBZ/redeemPersonagem.php?";
	string codeType = string.Empty;

	/// <summary>
	/// The first letter picks the route: A, B or C claim currency, P unlocks a character, and
	/// anything else is rejected.
	/// </summary>
	public void InsertCode(string code){
		if(string.IsNullOrEmpty(code)){
			codeAcess.SetCodeFeedback("Code Invalid");
			return;
		}
		if(code[0].ToString() == "A" || code[0].ToString() == "B" || code[0].ToString() == "C"){
			codeType = code[0].ToString();
			StartCoroutine(insertCodeMoney(code));
		}
		else if(code[0].ToString() == "P"){
			codeType = code[0].ToString();
			StartCoroutine(insertCodePersonagem(code));
		}
		else{
			codeAcess.SetCodeFeedback("Code Invalid");
		}
	}

	IEnumerator insertCodePersonagem(string code){
		WWWForm form = new WWWForm(); // here you create a new form connection
		form.AddField("code",code); // add your data
		
		WWW www = new WWW(codePersonagemURL,form); // here we create a new WWW conection sending the form that we create before
		yield return www; // wait until the conection is finished
		
		string result = www.text; // here we transform the data we got to a readable string
		print(result);
		// A plain "error" reply means the character was already claimed, so no unlock is stored.
		if(result == "error"){//Personagem ja foi resgatado
			print ("Problema");
			yield break;
		}
		
		JsonData data = JsonMapper.ToObject(result);
		// The reply is a JSON array; only the first entry's pID and pAID are used.
		int personagemID = (int)data[0]["pID"];
		int personagemAlternativeID = (int)data[0]["pAID"];

		// Both IDs are joined with no separator: IDs 1 and 23 give PersonagemLiberado123.
		ObscuredPrefs.SetBool("PersonagemLiberado" + personagemID + personagemAlternativeID, true);
		print ("Done");
	}

	IEnumerator insertCodeMoney(string code){
		string type = codeType; // kept, as a second code may change codeType before this reply comes
		WWWForm form = new WWWForm(); // here you create a new form connection
		form.AddField("code",code); // add your data
		
		WWW www = new WWW(codeURL,form); // here we create a new WWW conection sending the form that we create before
		yield return www; // wait until the conection is finished
		
		string result = www.text; // here we transform the data we got to a readable string
		print(result);
		// A reply that is not an amount (a used code, a server error) gives no reward.
		int reward;
		if(!int.TryParse(result, out reward)){//Code ja foi resgatado
			print ("Error");
			codeAcess.SetCodeFeedback("Code Invalid");
			yield break;
		}
		
		// A gives yellow, B gives red, and any other type gives blue.
		string codeReward = type == "A" ? "Diamante Amarelo" : type == "B" ? "Diamante Vermelho" : "Diamante Azul";
		GameComponents.instance.staticComponents.dinheiroManager.GetDinheiro(codeReward).Adicionar(reward, false);
		// The amount shown is the server's raw reply text.
		codeAcess.SetCodeFeedback("Nice! You got + " + result + " " + codeReward);
	}
}
