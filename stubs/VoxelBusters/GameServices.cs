// Stand-in for the plug-in's GameServices, a sign-in, achievement and leaderboard service: it
// signs in at once and keeps achievements and scores in memory; its views only say on the log
// what they would show.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
    public class GameServices
    {
        public LocalUser LocalUser = new LocalUser();

        readonly Dictionary<string, double> achievements = new Dictionary<string, double>();
        readonly Dictionary<string, List<long>> leaderboards = new Dictionary<string, List<long>>();

        public bool IsAvailable()
        {
            return true;
        }

        public void ReportScoreWithGlobalID(string leaderboardGID, long score, Action<bool, string> onCompletion)
        {
            if (!leaderboards.ContainsKey(leaderboardGID))
            {
                leaderboards[leaderboardGID] = new List<long>();
            }
            // Every reported score is added to the list, while a real leaderboard keeps only the
            // player's best.
            leaderboards[leaderboardGID].Add(score);
            onCompletion(true, null);
        }

        public void ReportProgressWithGlobalID(string achievementGID, double progressPercentage, Action<bool, string> onCompletion)
        {
            achievements[achievementGID] = progressPercentage;
            onCompletion(true, null);
        }

        public void ReportProgress(string achievementID, int pointsScored, Action<bool, string> onCompletion)
        {
            // The points are stored as the percentage itself, while the plug-in turns points into
            // a percentage of the achievement's maximum.
            ReportProgressWithGlobalID(achievementID, pointsScored, onCompletion);
        }

        public void LoadAchievements(Action<Achievement[], string> onCompletion)
        {
            onCompletion(achievements.Select(a => new Achievement(a.Key, a.Value)).ToArray(), null);
        }

        public void ShowLeaderboardUIWithGlobalID(string leaderboardGID, eLeaderboardTimeScope timeScope, Action<string> onCompletion)
        {
            List<long> scores;
            Debug.Log("Leaderboard " + leaderboardGID + ": " + (leaderboards.TryGetValue(leaderboardGID, out scores) ? string.Join(", ", scores) : "no scores"));
            onCompletion(null);
        }

        public void ShowAchievementsUI(Action<string> onCompletion)
        {
            Debug.Log("Achievements: " + (achievements.Count > 0 ? string.Join(", ", achievements.Select(a => new Achievement(a.Key, a.Value))) : "none"));
            onCompletion(null);
        }
    }

    public class LocalUser
    {
        public bool IsAuthenticated { get; private set; }

        public void Authenticate(Action<bool, string> onCompletion)
        {
            IsAuthenticated = true;
            onCompletion(true, null);
        }

        public override string ToString()
        {
            return "Player";
        }
    }

    public class Achievement
    {
        readonly string identifier;
        readonly double percentageCompleted;

        public Achievement(string identifier, double percentageCompleted)
        {
            this.identifier = identifier;
            this.percentageCompleted = percentageCompleted;
        }

        public override string ToString()
        {
            return identifier + " " + percentageCompleted + "%";
        }
    }

    public enum eLeaderboardTimeScope
    {
        ALL_TIME,
    }
}
