using UnityEngine;
using UnityEngine.UI;
using System;
using GooglePlayGames.BasicApi.Multiplayer;

public class GooglePlayManager : MonoBehaviour
{

    public Text loginFeedback;
    bool mWaitingForAuth = false;
    static Action<bool> fx;

    void Start()
    {
        // Activate must run before Authenticate so Social calls go to Play Games.
        GooglePlayGames.PlayGamesPlatform.Activate();
        Loggin();
    }

    public void Loggin()
    {
        // The result is only printed. Success logs the player id.
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                print(Social.localUser.id);
            }
            else
            {
               print("Authentication failed.");
            }
        });
    }

    public void OpenRanking()
    {
        Social.ShowLeaderboardUI();
    }

    public static void SetGooglePlayScore(string leaderboardID, int score)
    {
        Social.ReportScore(score, leaderboardID, (bool success) =>
        {
            print(success ? "Score reported: " + score : "Score not reported");
        });
    }
}
