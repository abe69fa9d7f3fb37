// Stand-in for Google Play Games (GooglePlayGames), a sign-in and leaderboard service that cannot be reached
// here: sign-in succeeds, reported scores are kept, and the leaderboard UI lists them.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        static PlayGamesPlatform instance;
        readonly List<(string board, long score)> scores = new List<(string, long)>();

        public static void InitializeInstance(BasicApi.PlayGamesClientConfiguration configuration) => instance = new PlayGamesPlatform();
        public static void Activate() => Social.Active = instance;

        public ILocalUser localUser => this;
        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            scores.Add((board, score));
            callback(true);
        }

        public void ShowLeaderboardUI()
        {
            Debug.Log("Leaderboard:");
            foreach (var entry in scores)
                Debug.Log("  " + entry.board + "\t" + entry.score);
        }
    }
}
