/*
 * On Start, counts how many stored anti-cheat flags are set; with more than two and no earlier
 * reset, it relocks characters and transformations and replaces the saved money with a reduced
 * refund, otherwise it starts the normal info download.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
public class Reset : MonoBehaviour {

	
	public DownloadInfos downloadInfo;
	public CharacterList characterList;
	public List<ObscuredString> possibleCodes = new List<ObscuredString>();
	public ObscuredInt moneyRate = 10000;
	public List<DownloadInfoFeedback> cheatFeedback = new List<DownloadInfoFeedback>();
	void CheckReset()
	{
		ObscuredInt cheatCount = 0;
		for (int i = 0; i < possibleCodes.Count; i++) {
			if (ObscuredPrefs.GetBool (possibleCodes[i])) {
				cheatCount++;
			}
		}

		// The RK flag limits the reset to once.
		if (cheatCount > 2 && !ObscuredPrefs.GetBool ("RK")) {
			ApplyReset(cheatCount);
			return;
		} else {
			downloadInfo.StartDowloadInfo ();
		}
	}

	void Start () {
		CheckReset ();
	}

	void ApplyReset(ObscuredInt cheatCount)
	{
		ObscuredInt dinheiro = ObscuredPrefs.GetInt ("@$Q$@");
		ObscuredInt dinheiroGasto = cheatCount * moneyRate;
		ObscuredInt gastoPorChar = 0;
		for (int i = 0; i < characterList.characterTree.Count; i++) {
			for (int j = 0; j < characterList.characterTree [i].characterAlternatives.Count; j++) {
				

				// True for characters that were unlocked or are default; both are relocked below,
				// but only non-default base prices are counted.
				ObscuredBool personagemLockado = ObscuredPrefs.GetBool ("PersonagemLiberado" + i + j) || characterList.characterTree [i].characterAlternatives [j].character [0].isDefault;
				ObscuredInt transformacaoAtual = ObscuredPrefs.GetInt ("Transformacao" + i + j);
				if (personagemLockado) {

					ObscuredPrefs.SetBool ("PersonagemLiberado" + i + j, false);
					if (!characterList.characterTree [i].characterAlternatives [j].character [0].isDefault) {
						gastoPorChar += characterList.characterTree [i].characterAlternatives [j].character [0].characterPrice;
					}
					ObscuredPrefs.SetInt ("Transformacao" + i + j, 0);
					// Each transformation stage up to the saved level adds its price, e.g. level 2
					// adds stages 1 and 2.
					for (int k = 1; k <= transformacaoAtual; k++) {
						gastoPorChar += characterList.characterTree [i].characterAlternatives [j].character [k].characterPrice;
					}

				}

			}
		}
		print ("Dinheiro gasto:"+gastoPorChar);
		print ("Dinheiro disponível:"+dinheiro);
		// Example: 50000 saved plus 20000 refunded, minus 3 flags at rate 10000, gives 40000;
		// dividing by 1.6 stores 25000.
		int result = (dinheiro + gastoPorChar) - dinheiroGasto;

		if (result < 0) {
			result = 0;
		}
		print ("Sobrou: " + result);

		ObscuredInt novoDinheiro = (int)(result  / 1.6f);
		print ("Sobrou com tributos: " + novoDinheiro);

		ObscuredPrefs.SetInt ("@$Q$@", novoDinheiro);
		ObscuredPrefs.SetBool ("RK", true);
		downloadInfo.ExibirInformacoesWithTween (cheatFeedback, false, false);
		// After the feedback screen, the back button starts the normal download.
		downloadInfo.botaoVoltar.onClick.AddListener (() => {
			downloadInfo.StartDowloadInfo ();
		});
	}
}
