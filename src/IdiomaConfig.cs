using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Idioma do aplicativo
/// </summary>
public class IdiomaConfig : MonoBehaviour
{
	public List<Traducao> traducao;

	/// <summary>
	/// Traduzir os atributos
	/// </summary>
	/// <param name="idiomaID"></param>
	public void Traduzir(int idiomaID)
	{
		for (int i = 0; i < traducao.Count; i++)
		{
			traducao [i].Traduzir (idiomaID);
		}
		//salva o idioma para posterior troca devido ao app reiniciar aps troca
		PlayerPrefs.SetInt ("Idioma", idiomaID);
	}

	void Start ()
	{
		//utilizado para trocar o idioma, usa-se o set int para saber o idioma apos reiniciar
		Traduzir(PlayerPrefs.GetInt("Idioma"));
	}
}

[System.Serializable]
public class Traducao
{
	public string traducaoRef;
	public List<Text> traducaoText;

	public List<string> traducoes;

	public void Traduzir(int idiomaID)
	{
		for (int i = 0; i < traducaoText.Count; i++)
		{
			// idiomaID indexes traducoes, so every entry needs a string for each language index in
			// use.
			traducaoText [i].text = traducoes [idiomaID];
		}
	}
}
