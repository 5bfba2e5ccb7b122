/*
 * Shows each currency amount in the shop, pairing text field i with the money entry at index i.
 */
using UnityEngine;
using UnityEngine.UI;

public class LojaHUD : MonoBehaviour {
	public Text[] diamanteText;

	public void UpdateGUI(){
		// The loop is bounded by the text array, so the money manager must hold at least as many
		// entries as there are fields.
		for(int i = 0; i < diamanteText.Length; i++){
			StaticComponents.instance.dinheiroManager.GetDinheiro(i).UpdateDinheiroHUD(diamanteText[i]);
		}
	}
}
