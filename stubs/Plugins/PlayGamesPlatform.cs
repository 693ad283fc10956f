// Stand-in of the Google Play Games plugin (not the real one): sign-in, scores and achievement progress kept in memory, UI calls recorded.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        // Settings for the host and tests.
        public static bool AuthenticateSucceeds = true;
        public static bool ReportsSucceed = true;
        public static string PlayerName = "Player";
        public static bool DebugLogEnabled;

        // What the service has received: scores per leaderboard id, progress per achievement id, UI shown.
        public static readonly Dictionary<string, List<long>> ReportedScores = new Dictionary<string, List<long>>();
        public static readonly Dictionary<string, double> AchievementProgress = new Dictionary<string, double>();
        public static readonly List<string> ShownUI = new List<string>();
        public static int AuthenticateCalls;

        static PlayGamesPlatform instance;

        readonly User user = new User();

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (instance == null) instance = new PlayGamesPlatform();
                return instance;
            }
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser { get { return user; } }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            bool ok = ReportsSucceed && user.authenticated && !string.IsNullOrEmpty(board);
            if (ok)
            {
                List<long> list;
                if (!ReportedScores.TryGetValue(board, out list))
                {
                    list = new List<long>();
                    ReportedScores[board] = list;
                }
                list.Add(score);
            }
            Log("ReportScore " + board + " " + score + ": " + ok);
            if (callback != null) callback(ok);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            bool ok = ReportsSucceed && user.authenticated && !string.IsNullOrEmpty(achievementID);
            if (ok)
            {
                double old;
                if (!AchievementProgress.TryGetValue(achievementID, out old) || progress > old)
                    AchievementProgress[achievementID] = progress;
            }
            Log("ReportProgress " + achievementID + " " + progress + ": " + ok);
            if (callback != null) callback(ok);
        }

        public void ShowAchievementsUI()
        {
            // This stub only adds "achievements" to ShownUI, while the real plugin opens the Play
            // Games achievements screen.
            ShownUI.Add("achievements");
        }

        public void ShowLeaderboardUI()
        {
            ShownUI.Add("leaderboards");
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            ShownUI.Add("leaderboard:" + leaderboardId);
        }

        static void Log(string text)
        {
            if (DebugLogEnabled) Debug.Log("PlayGames: " + text);
        }

        class User : ILocalUser
        {
            bool signedIn;

            public bool authenticated { get { return signedIn; } }
            public string userName { get { return signedIn ? PlayerName : string.Empty; } }

            public void Authenticate(Action<bool> callback)
            {
                // Sign-in here calls back at once, inside the call, with the result set by
                // AuthenticateSucceeds. The real plugin contacts the Play Games service and calls
                // back later.
                AuthenticateCalls++;
                if (!signedIn) signedIn = AuthenticateSucceeds;
                Log("Authenticate: " + signedIn);
                if (callback != null) callback(signedIn);
            }
        }
    }
}
