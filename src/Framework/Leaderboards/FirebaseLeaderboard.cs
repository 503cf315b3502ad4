using System.Collections.Generic;
using H.Framework.Database;
using UnityEngine;
using UnityEngine.Events;

namespace H.Framework.Leaderboards
{
    /// <summary>
    /// Keeps one ScoreNode per player under the board's path, keyed by uid, in the game server's
    /// database, so a new score replaces the player's old entry instead of adding another.
    /// </summary>
    public class FirebaseLeaderboard : MonoBehaviour, ILeaderboardService
    {
        public UnityAction<long> GetBestScoreHandler { get; set; }
        public UnityAction<List<ScoreNode>, string> GetLeaderboardHandler { get; set; }

        /// <summary>
        /// A player with no entry gets 0, as for no score yet.
        /// </summary>
        public void GetBestScore(string gameName, string mode, string leaderboard, string uid)
        {
            HFramework.Database.Service.Get(ScorePath(gameName, mode, leaderboard, uid), json =>
            {
                long best = json == null ? 0 : Read(json).score;
                if (GetBestScoreHandler != null)
                {
                    GetBestScoreHandler(best);
                }
            }, LogError);
        }

        public void SetScore(string gameName, long score, string uid, string displayName, string avatarUrl, string gameMode, string leaderboard)
        {
            ScoreNode node = new ScoreNode(score, displayName, avatarUrl, uid);
            HFramework.Database.Service.Set(ScorePath(gameName, gameMode, leaderboard, uid), JsonUtility.ToJson(node, false), null, LogError);
        }

        public void RemoveScore(string gameName, string UId, string mode, string leaderboard)
        {
            HFramework.Database.Service.Set(ScorePath(gameName, mode, leaderboard, UId), null, null, LogError);
        }

        public void GetLeaderboard(string gameName, string mode, string leaderboard, int entriesLimit, UnityAction<string> errorHandler)
        {
            QueryLeaderboard(gameName, mode, leaderboard, null, entriesLimit, errorHandler);
        }

        public void GetLeaderboard(string gameName, string mode, string leaderboard, long fromScore, int entriesLimit, UnityAction<string> errorHandler)
        {
            QueryLeaderboard(gameName, mode, leaderboard, fromScore, entriesLimit, errorHandler);
        }

        /// <summary>
        /// The server answers lowest first; the list is turned round so the best score comes first,
        /// and each node gets its uid back from its key, since the uid is not serialized.
        /// </summary>
        private void QueryLeaderboard(string gameName, string mode, string leaderboard, long? fromScore, int entriesLimit, UnityAction<string> errorHandler)
        {
            string path = LeaderboardsPathBuilder.BuildPath(gameName, mode, leaderboard);
            HFramework.Database.Service.Query(path, LeaderboardConsts.SCORE_NODE, fromScore, entriesLimit, entries =>
            {
                List<ScoreNode> scores = new List<ScoreNode>();
                for (int i = entries.Count - 1; i >= 0; i--)
                {
                    ScoreNode stored = Read(entries[i].Value);
                    scores.Add(new ScoreNode(stored.score, stored.displayName, stored.avatarUrl, stored.timestamp, entries[i].Key));
                }

                if (GetLeaderboardHandler != null)
                {
                    GetLeaderboardHandler(scores, leaderboard);
                }
            }, errorHandler);
        }

        private static string ScorePath(string gameName, string mode, string leaderboard, string uid)
        {
            return LeaderboardsPathBuilder.BuildPath(gameName, mode, leaderboard) + "/" + uid;
        }

        private static ScoreNode Read(string json)
        {
            ScoreNode node = new ScoreNode();
            JsonUtility.FromJsonOverwrite(json, node);
            return node;
        }

        private static void LogError(string error)
        {
            Debug.LogWarningFormat("Leaderboards error {0}", error);
        }
    }
}
