using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {

    public string gameType; //Mode Invasao/Arena etc...
    public List<GameConfig> gameList = new List<GameConfig>(); //Possiveis jogos que o PhotonPlayerCanJoin

    [Header("Componentes da UI")]
    public Sprite menuBackground;
    public Image background;
    int currentGameID;
    public Button buttonPlay;

    [Header("Telas do menuInGame")]
    public MenuGroup[] telasIngame;

    public EasyTween pauseTween;

    bool abandonar;

    public void SetGameType(string type)
    {
        gameType = type;
    }

    public string GetGameType()
    {
        return gameType;
    }

    /// <summary>
    /// currentGameID is kept so ResetGame hides this same level later.
    /// </summary>
    public void SetGame(int gameID)
    {
        currentGameID = gameID;
        background.sprite = gameList[gameID].background;
        gameList[gameID].fase.SetActive(true);
        StaticComponents.instance.networkClient.JoinPlayerGroup();
    }

    /// <summary>
    /// Restores the menu background, hides the active level and returns to screen 0.
    /// </summary>
    public void ResetGame()
    {
        background.sprite = menuBackground;
        gameList[currentGameID].fase.SetActive(false);
        TrocarTela(0);
    }

    void BackGame()
    {
        ResetGame();
        StaticComponents.instance.networkClient.AbandonarPartida();
    }

    public void DisconnectInGame()
    {
        ResetGame();
        GameComponents.instance.configuracaoMenu.Desconectado();
    }

    public void PlayerReadyToPlayer()
    {
        TrocarTela(1);
    }

    /// <summary>
    /// Play stays disabled until PlayerSpawned enables it again.
    /// </summary>
    public void RespawPlayer()
    {
        Room.instance.Respaw();
        buttonPlay.interactable = false;
    }

    public void PlayerSpawned()
    {
        buttonPlay.interactable = true;
        TrocarTela(2);
    }

    public void PlayerDeath()
    {
        TrocarTela(3);
    }

    /// <summary>
    /// Hides every group first, then enables only telaID, so a CanvasGroup shared by several groups
    /// ends up shown. Callers use 0 reset, 1 ready, 2 alive, 3 dead.
    /// </summary>
    public void TrocarTela(int telaID)
    {

        for (int i = 0; i < telasIngame.Length; i++)
        {
            for (int j = 0; j < telasIngame[i].menus.Count; j++)
            {
                telasIngame[i].menus[j].gameObject.SetActive(false);
                telasIngame[i].menus[j].blocksRaycasts = false;
                telasIngame[i].menus[j].interactable = false;
            }
        }

        for (int i = 0; i < telasIngame[telaID].menus.Count; i++)
        {
            telasIngame[telaID].menus[i].gameObject.SetActive(true);
            telasIngame[telaID].menus[i].blocksRaycasts = true;
            telasIngame[telaID].menus[i].interactable = true;
        }
    }

    public void Pausar()
    {
        pauseTween.OpenCloseObjectAnimation();
    }

    /// <summary>
    /// Only sets the flag and plays the pause tween. The match is left when AbandonarCallback runs
    /// afterwards.
    /// </summary>
    public void AbandonarPartida()
    {
        abandonar = true;
        Pausar();
    }

    public void AbandonarCallback()
    {
        if (abandonar)
        {
            // The flag is cleared after BackGame, so a plain pause toggle never leaves the match.
            BackGame();
            abandonar = false;
        }
    }

    public void OpenFacebook()
    {
        Application.OpenURL("https://www.facebook.com/examplepage/?fref=ts");
    }
}

[System.Serializable]
public class GameConfig
{
    public string faseName; //Nome na cena
    public Sprite background; //Background da fase
    public GameObject fase; //Referencia que sera ativada pra começar o jogo
    public float cameraLimit = 4.5f; //Limite que a camera pode fixar
    public Vector3 cameraStartPos = new Vector3(0, 0, -10); //Ponto de inicio da câmera
}
