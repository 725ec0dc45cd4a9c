// Stand-in for Google Play Games services (GooglePlayGames). Not that service: it signs a local
// player in, records the achievements unlocked and the scores reported, and prints what its
// achievement and leaderboard screens would show.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        static PlayGamesPlatform sInstance;
        readonly List<string> mAchievements = new List<string>();
        readonly Dictionary<string, long> mScores = new Dictionary<string, long>();
        bool mIsSignedIn;

        public static PlayGamesPlatform Instance => sInstance ?? (sInstance = new PlayGamesPlatform());

        /// <summary>
        /// Sign-in here succeeds at once and always calls back true; the real Authenticate can fail
        /// and report false.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            mIsSignedIn = true;
            Debug.Log("[play games] signed in as LocalPlayer");
            callback(true);
        }

        public void SignOut()
        {
            mIsSignedIn = false;
            Debug.Log("[play games] signed out");
        }

        public void ReportProgress(string achievementId, double progress, Action<bool> callback)
        {
            if (mIsSignedIn && progress >= 100.0 && !mAchievements.Contains(achievementId))
            {
                mAchievements.Add(achievementId);
                Debug.Log("[play games] achievement unlocked: " + achievementId);
            }
            callback?.Invoke(mIsSignedIn);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (mIsSignedIn)
            {
                mScores[board] = Math.Max(score, mScores.TryGetValue(board, out long tBest) ? tBest : 0);
                Debug.Log("[play games] score " + score + " reported to " + board);
            }
            callback?.Invoke(mIsSignedIn);
        }

        public void ShowAchievementsUI()
        {
            Debug.Log("[play games] achievements: " + (mAchievements.Count == 0 ? "none" : string.Join(", ", mAchievements)));
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            Debug.Log("[play games] leaderboard " + leaderboardId + ": LocalPlayer " + (mScores.TryGetValue(leaderboardId, out long tScore) ? tScore.ToString() : "no score"));
        }
    }
}
