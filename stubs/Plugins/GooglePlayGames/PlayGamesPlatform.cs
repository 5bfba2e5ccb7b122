// Replacement of the Google Play Games plug-in: a sign-in stand-in whose local user always signs in, and a
// leaderboard kept in memory (best score per board).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesUserProfile
    {
        public string userName { get; private set; }
        public string id { get; private set; }

        internal PlayGamesUserProfile(string displayName, string playerId, string avatarUrl)
        {
            userName = displayName;
            id = playerId;
        }
    }

    public class PlayGamesLocalUser : PlayGamesUserProfile, ILocalUser
    {
        public bool authenticated { get; private set; }

        internal PlayGamesLocalUser() : base(Environment.UserName, "local-" + Environment.UserName, string.Empty) { }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback?.Invoke(true);
        }
    }

    public class PlayGamesPlatform : ISocialPlatform
    {
        public static PlayGamesPlatform Instance { get; private set; }
        readonly PlayGamesLocalUser user = new PlayGamesLocalUser();
        public readonly Dictionary<string, long> scores = new Dictionary<string, long>();

        public static PlayGamesPlatform Activate()
        {
            if (Instance == null) Instance = new PlayGamesPlatform();
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser { get { return user; } }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!user.authenticated)
            {
                callback?.Invoke(false);
                return;
            }
            if (!scores.TryGetValue(board, out long best) || score > best) scores[board] = score;
            callback?.Invoke(true);
        }

        public void ShowLeaderboardUI()
        {
            foreach (var entry in scores) Debug.Log("Leaderboard " + entry.Key + ": " + user.userName + " " + entry.Value);
            if (scores.Count == 0) Debug.Log("Leaderboard: no scores yet");
        }
    }
}
