/*
 * Redeems text codes entered by the player. ApplyCodeFacebook first checks the bundle ID, then
 * handles a built-in reward code tracked by an ObscuredPrefs flag and a code that opens an admin
 * panel. Every other code is recorded locally in upper case and sent to the PHP component. Results
 * appear in codeText, which other components can set through SetCodeFeedback.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.Analytics;

public class Codes : MonoBehaviour {

    public EasyTween admTween;
    public InputField code;
    public Text codeText;

    [SerializeField]
    private Button applyCodeButton;
    public PHP php;

    private string currentCode = string.Empty;


    public void PodeAplicarCodigo()
    {
        // The apply button needs at least 4 characters.
        applyCodeButton.interactable = code.text.Length >= 4;
    }

    public void ApplyCodeFacebook()
    {
        // A failed check shows a message and calls CheatDetected, which deletes PlayerPrefs and
        // quits.
        if( StaticComponents.instance.configuracaoBase.AntiCheatBundleID()== false)
        {
            codeText.text = "Cheat Detected";
            StaticComponents.instance.configuracaoBase.CheatDetected();
            return;
        }

        if (code.text == "aaaaSTARTFACE")
        {
            
            // The STARTFACE flag makes the 3000-coin reward one-time for the stored prefs.
            if(ObscuredPrefs.GetInt("STARTFACE") == 1)
            {
                codeText.text = "Invalid Code";
            }
            else
            {
                ObscuredPrefs.SetInt("STARTFACE", 1);
                GameComponents.instance.staticComponents.dinheiroManager.GetDinheiro("Diamante Amarelo").Adicionar(3000, false);
                codeText.text = "You got 3000 coins!";
            }
        }
        else if (code.text == "ADMIN_CODE_PLACEHOLDER")
        {
            admTween.OpenCloseObjectAnimation();
        }
        else
        {
            if(currentCode == "A03b878")
            {
                codeText.text = "Code used!";
                return;

            }

            // currentCode holds the last submitted code in upper case and is compared with the raw
            // input.
            if (currentCode != code.text)
            {
                // The upper-cased code is the prefs key, so "abc1" and "ABC1" count as the same
                // code; it is marked used before the server call.
                ObscuredString upperCode = code.text.ToUpper();

                if (ObscuredPrefs.GetBool(upperCode) == false)
                {
                    ObscuredPrefs.SetBool(upperCode, true);
                }
                else
                {
                    codeText.text = "Code used!";
                    return;
                }

                currentCode = upperCode;
                php.InsertCode(currentCode);
            }
            else
            {
                codeText.text = "Code Invalid";
            }
        }
    }

    public void SetCodeFeedback(string message)
    {
        codeText.text = message;
    }

    public void ClearCode()
    {
        SetCodeFeedback(string.Empty);
    }

}
