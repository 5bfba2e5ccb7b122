using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;
using UnityEngine;

public class ArenaConfig : MonoBehaviour
{
    [Header("Configurações da Arena")]
    public int mapID;
    public string gameMode;
    public bool podeVoar;
    public Map map;

    [Header("Configuração da UI")]
    public Image background;
    public GameObject teamHUD;
    public int teamA;
    public int teamB;
    public Text teamAText;
    public Text teamBText;//score..
    public Text buttonPlayText;
    public Button PlayButton;

    [Header("Telas do menuInGame")]
    public MenuGroup[] telasIngame;
    public Button botaoAbandonarPartida;
    public Button botaoVoltar;
    bool abandonarPartida;
    bool isPaused;
    public EasyTween pauseTween;

    public float GetGravity()
    {
        return map.gravityScale;
    }
    public string GetGameType()
    {
        return gameMode;
    }

    public void SetArenaConfig(Map _map, string _gameMode, bool _podeVoar)
    {
        map = _map;
        background.sprite = map.background;

        // Places the map prefab at the map's own position with no rotation; each call adds another
        // copy.
        Instantiate(map.mapObject, _map.instantiateMapPos, Quaternion.identity);
        ArenaComponents.instance.playerCamera.SetCameraLimit(map.cameraLimite, map.cameraStartPos, map.cameraSize);

        // Runs on every call, after the map and camera limits are already set.
        StaticComponents.instance.networkClient.JoinPlayerGroup();

        podeVoar = _podeVoar;
        gameMode = _gameMode;

        /// Se a partida for um time vs time, altera o layout do painel da partida..
        if (gameMode == "Team Match") // FFA or time..
        {
            SetTeamMoode();
        }
    }

    public void SetTeamMoode()
    {
        teamHUD.SetActive(true);
    }

    public void SetTeamPoint(string team)
    {
        // Team names other than "team 1" and "team 2" change no score.
        if (team == "team 1")
        {
            teamA++;
            teamAText.text = teamA.ToString();
        }
        else if (team == "team 2")
        {
            teamB++;
            teamBText.text = teamB.ToString();
        }
    }

    /// <summary>
    /// Replaces the local totals, so later SetTeamPoint calls count up from these values.
    /// </summary>
    public void UpdateTeamScore(int teamAScore, int teamBScore)
    {
        teamA = teamAScore;
        teamB = teamBScore;
        teamAText.text = teamAScore.ToString();
        teamBText.text = teamBScore.ToString();
    }

    public void PlayerReadyToPlay()
    {
       buttonPlayText.text = "Tap to respaw..";
       PlayButton.interactable = true;
    }
    public void RespawPlayer()
    {
        PlayButton.interactable = false;
        Room.instance.Respaw();
        buttonPlayText.text = "Respawning..";
    }
    public void PlayerSpawned()
    {
        TrocarTela(1);
        StaticComponents.instance.propaganda.IsShowBanner(false);
    }
    public void PlayerDeath()
    {
        TrocarTela(0);
    }
    public void TrocarTela(int telaID)
    {
        // Hides and disables every menu of every screen first, then enables only the telaID
        // screen; telaID must index telasIngame.
        for (int i = 0; i < telasIngame.Length; i++)
        {
            for (int k = 0; k < telasIngame[i].menus.Count; k++)
            {
                telasIngame[i].menus[k].gameObject.SetActive(false);

                telasIngame[i].menus[k].blocksRaycasts = false;
                telasIngame[i].menus[k].interactable = false;
            }
        }
        for (int j = 0; j < telasIngame[telaID].menus.Count; j++)
        {
            telasIngame[telaID].menus[j].gameObject.SetActive(true);
            telasIngame[telaID].menus[j].blocksRaycasts = true;
            telasIngame[telaID].menus[j].interactable = true;
        }
    }
    ///============================// BOTÃO DE ABANDONAR PARTIDA..
    /// 

    public void AbandonarPartida()
    {
        // Buttons are disabled and the flag set before the network call, so the leave can't be
        // pressed again and Escape no longer pauses.
        botaoAbandonarPartida.interactable = false;
        botaoVoltar.interactable = false;
        abandonarPartida = true;

        ArenaComponents.instance.hud.ResetRecompensaExtra();// garante que a recompensa exra não estará presente.

        StaticComponents.instance.networkClient.AbandonarPartida();
    }

    private void Pausar()
    {
        isPaused = true;
        pauseTween.OpenCloseObjectAnimation();
    }
    public void PauseCallback()
    {
        // Clears the flag so Escape can open the pause menu again.
        isPaused = false;
    }
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Pauses only while not already paused and never after leaving the match.
            if(!isPaused && !abandonarPartida)
            Pausar();
        }
    }


}
