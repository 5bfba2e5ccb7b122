using UnityEngine;

[System.Serializable]
public class ErrorFeedback
{
    public string errorRef;
    public string[] errorFeedbackIdioma;
    public string errorName;

    /// <summary>
    /// Picks the entry at the saved "Idioma" index, which is 0 when unset, so entries must follow
    /// that language order.
    /// </summary>
    public string ErrorMessage()
    {        
        return errorFeedbackIdioma[PlayerPrefs.GetInt("Idioma")];
    }
}
