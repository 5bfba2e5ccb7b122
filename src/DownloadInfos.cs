/*
 * Runs the startup version check. It cycles the texts array in the info label every 0.2 s while a
 * web request fetches URL, then acts on the reply. A reply containing "com" is stored as gameURL
 * and shown as a redirect notice with the store button. A reply equal to currentVersion loads
 * scene 1. Any other nonempty reply shows the update notice. Notices come from the feedback lists,
 * picked by the Idioma index in PlayerPrefs, and DownloadInfoUI draws them.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class DownloadInfos : MonoBehaviour {
    public Text downloadInfo;

	public string[] texts;
	int count = 0;
    bool result = false;
	float speed = .2f;

    public int versionBackup;
	public int currentVersion;

	public string URL = string.Empty;

	public List<DownloadInfoFeedback> downloadInfoFeedback = new List<DownloadInfoFeedback>();
	public List<DownloadInfoFeedback> redirectFeedback = new List<DownloadInfoFeedback>();

	public Button botaoInformacao;
	public Button botaoVoltar;
	public Button botaoGooglePlay;
	public EasyTween animacaoInformacao;
	public DownloadInfoUI downloadInfoUI;

	public string gameURL;

	public void StartDowloadInfo()
    {
        StartCoroutine("updateInfo");

		DownloadVersion();
    }

    /// <summary>
    /// Each round waits, shows one text and starts a fresh round, so the loop runs until
    /// downloadVersion stops it by name. The wrap back to 0 happens at the start of the next round.
    /// </summary>
    IEnumerator updateInfo()
    {
		if (count >= texts.Length) {
			count = 0;
		}
        
        yield return new WaitForSeconds(speed);

        downloadInfo.text = texts[count];

        if (!result)
        {
            StartCoroutine("updateInfo");
        }


        count++;
    }

	void DownloadVersion()
    {
		StartCoroutine("downloadVersion");
    }

	IEnumerator downloadVersion()
	{
		WWW www = new WWW(URL);

		yield return www;

		// Stops the text cycle. On an empty reply nothing further happens, and the last text stays
		// on screen.
		StopCoroutine("updateInfo");

		// This local result holds the reply text and hides the field of the same name.
		string result = www.text;

		if(result != string.Empty)
		{
			if (result.Contains("com")) {
				gameURL = result;

				downloadInfo.text = string.Empty;

				animacaoInformacao.OpenCloseObjectAnimation ();

				ExibirInformacoes (redirectFeedback, false, true);

				botaoVoltar.interactable = false;

				yield break;
			}

			// Any other reply is read as a version number: a match loads scene 1, a mismatch or a
			// reply that is not a number shows the update notice.
			int version;
			if (int.TryParse (result, out version) && version == currentVersion)
            {
				UnityEngine.Application.LoadLevel(1);
			}else
			{
                // The Idioma preference indexes the feedback list, so the list needs an entry for
                // every language index that can be stored.
                downloadInfo.text = downloadInfoFeedback[PlayerPrefs.GetInt("Idioma")].titulo;
                ExibirInformacoes(downloadInfoFeedback, true, true);
            }
		}
	}

	public void ExibirInformacoesWithTween(List<DownloadInfoFeedback> infoFeedback, bool startChangeAnim, bool botaoGooglePlayActive)
	{
		animacaoInformacao.OpenCloseObjectAnimation ();

		ExibirInformacoes (infoFeedback, false, botaoGooglePlayActive);
	}

	public void ExibirInformacoes(List<DownloadInfoFeedback> infoFeedback, bool startChangeAnim, bool botaoGooglePlayActive)
	{
		downloadInfoUI.UpdateInfoUI(infoFeedback [PlayerPrefs.GetInt ("Idioma")]);

		if (startChangeAnim) {
			botaoInformacao.gameObject.SetActive (true);
		}

		botaoGooglePlay.gameObject.SetActive (botaoGooglePlayActive);
	}

    public void OpenGameURL()
    {
        print(gameURL);

        // Opens a market: URI with gameURL as the package id.
        Application.OpenURL("market://details?id=" + gameURL);
    }
}

[Serializable]
public class DownloadInfoUI
{
    public Text titulo;
    public Text descricao;

	/// <summary>
	/// Commas in the description become line breaks, so "a,b" shows as two lines.
	/// </summary>
	public void UpdateInfoUI(DownloadInfoFeedback downloadInfoFeedback)
    {
        titulo.text = downloadInfoFeedback.titulo;
        descricao.text = downloadInfoFeedback.descricao.Replace(",", "\n");
    }
}

[Serializable]
public class DownloadInfoFeedback
{
	public string titulo;
	public string descricao;
}
