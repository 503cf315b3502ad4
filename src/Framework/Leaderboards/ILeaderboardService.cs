/*
 * Leaderboard service contract and shared leaderboard constants for node names and default query
 * values.
 */
using System.Collections.Generic;
using H.Framework.Leaderboards;
using UnityEngine.Events;

namespace H.Framework.Leaderboards
{
    interface ILeaderboardService
    {
        /// <summary>
        /// Results arrive through these handler properties rather than as return values, so set
        /// them before calling the Get methods.
        /// </summary>
        UnityAction<long> GetBestScoreHandler { get; set; }
        UnityAction<List<ScoreNode>, string> GetLeaderboardHandler { get; set; }

        void GetBestScore(string gameName, string mode, string leaderboard, string uid);
        void SetScore(string gameName, long score, string uid, string displayName, string avatarUrl, string gameMode, string leaderboard);
        void RemoveScore(string gameName, string UId, string mode, string leaderboard);
        /// <summary>
        /// This overload has no start score, while the next one starts at fromScore, and both cap
        /// results at entriesLimit.
        /// </summary>
        void GetLeaderboard(string gameName, string mode, string leaderboard, int entriesLimit, UnityAction<string> errorHandler);
        void GetLeaderboard(string gameName, string mode, string leaderboard, long fromScore, int entriesLimit, UnityAction<string> errorHandler);
    }
}

namespace H.Framework.Leaderboards
{
    /// <summary>
    /// Holds default leaderboard and mode names, database node keys, and query limits.
    /// </summary>
    public static class LeaderboardConsts
    {
        public const string DEFAULT_LEADERBOARD = "global";
        public const string DEFAULT_MODE = "normal";
        /// <summary>
        /// These strings are node keys under the leaderboard root, so they must match the stored
        /// data layout.
        /// </summary>
        public const string LEADERBOARD_ROOT_NODE = "leaderboards";
        public const string SCORE_NODE = "score";
        public const string TIMESTAMP_NODE = "timestamp";
        public const string DISPLAY_NODE = "displayName";
        public const string AVATAR_NODE = "avatarUrl";

        /// <summary>
        /// Default page sizes are 100 entries per query and a range from 0 to 5.
        /// </summary>
        public const int DEFAULT_ENTRIES_LIMIT = 100;
        public const int DEFAULT_ENTRIES_START = 0;
        public const int DEFAULT_ENTRIES_END = 5;
    }
}
