/*
 * Runs the fight HUD. Each defeat advances a streak counter that picks a message, money amount and
 * sound from killProps, and credits that money to the "Diamante Amarelo" balance. The streak
 * resets after inimigoMax defeats. Other methods set the HP, KI and ST sliders, the face sprite
 * and the two transform buttons, and Resetar returns all of them to their start values.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class HUD : MonoBehaviour
{
	public KillProps[] killProps;
	public Text derrotouMessage;
	public Text derrotouMoney;
	public EasyTween derrotouTween;

	public ObscuredInt totalKillCount;
	/// <summary>
	/// Defeats in the current streak; it runs from 1 to inimigoMax right after DerrotouInimigo
	/// increments it and drops back to 0 when the streak ends.
	/// </summary>
	private int inimigoCount;
	private int inimigoMax = 4;
	public int recompensaExtra;

	public Image characterFace;
	public Button botaoTransformar;
	public Button botaoDestransformar;

	public Slider characterHP;
	public Slider characterKI;
	public Slider characterST;

	public void DerrotouInimigo()
	{
		print("Derrou Inimigo");
		totalKillCount = totalKillCount + 1;
		// Incremented before UpdateAndSound reads killProps[inimigoCount-1], so killProps needs at
		// least inimigoMax entries.
		inimigoCount++;
		PlayDerrotouTween("FadeIn");
		UpdateAndSound();
		// The fourth defeat still pays from killProps[3] before the count returns to 0 and the
		// bonus is cleared.
		if (inimigoCount >= inimigoMax)
		{
			ResetarDerrotou();
		}
	}

	public void RecompensaExtra()
	{
		recompensaExtra = 2;
	}

	public void ResetRecompensaExtra()
	{
		recompensaExtra = 0;
	}

	public void UpdateAndSound()
	{
		print("Valled");
		// Example: killMoney 10, recompensaExtra 2 and coinRate 5 give 10 + 2*5 = 20; without the
		// bonus it is just killMoney.
		int amountToAdd = killProps[inimigoCount-1].killMoney + (recompensaExtra * StaticComponents.instance.configuracaoBase.coinRate);
		derrotouMoney.text = amountToAdd.ToString ();
		derrotouMessage.text = killProps [inimigoCount - 1].killMessage;
		GameComponents.instance.SoundManagerAcess().PlaySound(killProps[inimigoCount-1].killSound);
		GameComponents.instance.staticComponents.dinheiroManager.GetDinheiro("Diamante Amarelo").AdicionarDinheiroAcumulado(amountToAdd);
	}

	public void ResetarDerrotou()
	{
		ResetRecompensaExtra();
		inimigoCount = 0;
	}

	public void PlayDerrotouTween(string arg)
	{
		if (arg == "FadeIn")
		{
			derrotouTween.OpenCloseObjectAnimation ();
		}
		else if (arg == "FadeOut")
		{
			// "FadeOut" only delays the same animation by 0.3 seconds; any other string does
			// nothing.
			StartCoroutine (playDerrotouTween ());
		}
	}

	IEnumerator playDerrotouTween()
	{
		yield return new WaitForSeconds (0.3f);
		PlayDerrotouTween ("FadeIn");
	}

	public void SetCharacterFace(Sprite characterFaceSpr)
	{
		characterFace.sprite = characterFaceSpr;
	}

	public void AtivarBotaoTransformar(bool arg)
	{
		botaoTransformar.interactable = arg;
	}

	public void AtivarBotaoDestransformar(bool arg)
	{
		botaoDestransformar.interactable = arg;
	}

	public void ResetBotoesTransformar()
	{
		botaoTransformar.interactable = false;
		botaoDestransformar.interactable = false;
	}

	public void AtualizarHP(float value)
	{
		characterHP.value = value;
	}

	public void ResetarHP()
	{
		// HP is shown as a fraction where 1 is full, while KI and ST start empty at 0.
		characterHP.value = 1;
		print("Hp Resetado");
	}

	public void AtualizarKI(float value)
	{
		characterKI.value = value;
	}

	public void ResetarKI()
	{
		characterKI.value = 0;
	}

	public void AtualizarST(float value)
	{
		characterST.value = value;
	}

	public void ResetarST()
	{
		characterST.value = 0;
	}

	public void AtualizarKIeST(float valueST, float valueKI)
	{
		AtualizarKI (valueKI);
		AtualizarST (valueST);
	}

	public void Resetar()
	{
		characterFace.sprite = null;
		ResetarHP ();
		ResetarKI ();
		ResetarST ();
		// totalKillCount is kept; only the streak and bonus are cleared.
		ResetarDerrotou ();
		ResetBotoesTransformar ();
	}

}
