using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Dinheiro {

    public string dinheiroName; //Nome da moeda atual
    public ObscuredInt dinheiroValue; //Valor atual da moeda atual
    public ObscuredInt dinheiroAcumulado; //Valor que vai ser dado ao jogador no fim da partida
    public string saveName; //Referencia de quando dar o getInt para obter o valor
    public Text dinheiroText; //Referencia do Text da UI, para mostrar o valor
    public string moneyBackup; //Backup do dinheiro, para anti-cheat

    [Header("Configuração da UI")]
    public Color dinheiroColor; //Cor referente a moeda
    public Sprite dinheiroButtonSprite; //Sprite referente a moeda (Na UI serve mais pra identificar que projeto somente no CoinButton)
    public Sprite dinheiroDiamondSprite; //Sprite referente a moeda (Na UI serve mais pra identificar que projeto somente no DiamondButton)

    public void Pagar(int value)
    {
        // A negative payment counts as tampering: all PlayerPrefs are wiped and the app quits. A
        // value of 0 passes.
        if(value < 0)
        {
            Debug.Log("Cheat detected");
            PlayerPrefs.DeleteAll();
            Application.Quit();
            return;
        }
        dinheiroValue -= value;
        // Save and backup are written together so MoneyHackCheck keeps matching.
        ObscuredPrefs.SetInt(saveName, dinheiroValue);
        SetDinheiroBackup(dinheiroValue);
        UpdateDinheiroHUD();
    }

    /// <summary>
    /// Unlike Pagar, the sign of value is not checked here.
    /// </summary>
    public void Adicionar(int value, bool updateHUD)
    {

        dinheiroValue += value;
        ObscuredPrefs.SetInt(saveName, dinheiroValue);
        SetDinheiroBackup(dinheiroValue);

        if (updateHUD)
        {
            UpdateDinheiroHUD();
        }
    }

    public void GetDinheiro()
    {
        // Yields 0 when the key was never saved.
        dinheiroValue = ObscuredPrefs.GetInt(saveName);
        SetDinheiroBackup(dinheiroValue);
    }

    public int GetDinheiroHUD()
    {
        return dinheiroValue;
    }

    public void UpdateDinheiroHUD()
    {
        dinheiroText.text = dinheiroValue.ToString();
    }

    /// <summary>
    /// Utilize esse metodo para sobrescrever o "dinheiroText" da HUD.
    /// E Atualizar imediatamente a HUD com o valor da moeda
    /// </summary>
    /// <param name="_dinheiroText"></param>
    public void UpdateDinheiroHUD(Text _dinheiroText)
    {
        dinheiroText = _dinheiroText;
        UpdateDinheiroHUD();
    }

    public void AdicionarDinheiroAcumulado(int value)
    {
        dinheiroAcumulado += value;
    }

    /// <summary>
    /// Credits the match total without refreshing the HUD, then clears it.
    /// </summary>
    public void PagarDinheiroAcumulado()
    {
        Adicionar(dinheiroAcumulado, false);
        dinheiroAcumulado = 0;
    }

    public void SetDinheiroBackup(int value)
    {
        // The backup holds the balance times 7 as text, e.g. 150 becomes "1050". Balances above
        // 306783378 overflow the multiplication.
        moneyBackup = (value*7).ToString();
    }

    public ObscuredInt GetDinheiroBackup()
    {
        // int.Parse throws when moneyBackup does not hold a number.
        return int.Parse(moneyBackup) / 7;
    }

    /// <summary>
    /// Compara o backup com o valor atual do dinheiro.
    /// </summary>
    /// <returns>True = Valores conferem, False = PlayerPrefs Editado</returns>
    public bool MoneyHackCheck()
    {
        return GetDinheiroBackup() == dinheiroValue;
    }
}
