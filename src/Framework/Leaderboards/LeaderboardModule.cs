/*
 * Front for leaderboard operations that forwards every call to an ILeaderboardService created on
 * first use. Any member that touches LeaderboardService first runs InitializeModule. On the first
 * such access it adds a FirebaseLeaderboard component to the same GameObject and keeps it in
 * leaderboardService, so no setup call is needed before use. The two handler properties read and
 * write the service's own handlers directly. Only the GetLeaderboard overloads pass an error
 * callback, and that callback just logs the message.
 */
using UnityEngine;
using UnityEngine.Events;

namespace H.Framework.Leaderboards
{
    public class LeaderboardModule : MonoBehaviour
    {
        private ILeaderboardService leaderboardService;

        /// <summary>
        /// Every access goes through InitializeModule, so the service exists even when the first
        /// call is a handler assignment.
        /// </summary>
        private ILeaderboardService LeaderboardService
        {
            get
            {
                InitializeModule();
                return leaderboardService;
            }
        }

        public UnityAction<long> GetBestScoreHandler
        {
            get { return LeaderboardService.GetBestScoreHandler; }
            set { LeaderboardService.GetBestScoreHandler = value; }
        }

        public UnityAction<System.Collections.Generic.List<ScoreNode>, string> GetLeaderboardHandler
        {
            get { return LeaderboardService.GetLeaderboardHandler; }
            set { LeaderboardService.GetLeaderboardHandler = value; }
        }

        private void InitializeModule()
        {
            if (leaderboardService == null)
            {
                // Created only while the field is null, so repeated accesses reuse one component.
                leaderboardService = gameObject.AddComponent<FirebaseLeaderboard>();
            }
        }

        public void SetScore(string gameName, long score, string uid, string displayName, string avatarUrl, string mode, string leaderboard)
        {
            LeaderboardService.SetScore(gameName, score, uid, displayName, avatarUrl, mode, leaderboard);
        }

        public void RemoveScore(string gameName, string UId, string mode, string leaderboard)
        {
            LeaderboardService.RemoveScore(gameName, UId, mode, leaderboard);
        }

        public void GetBestScore(string gameName, string mode, string leaderboard, string uid)
        {
            LeaderboardService.GetBestScore(gameName, mode, leaderboard, uid);
        }

        public void GetLeaderboard(string gameName, string mode, string leaderboard, int entriesLimit)
        {
            LeaderboardService.GetLeaderboard(gameName, mode, leaderboard, entriesLimit, LeaderboardErrorHandler);
        }

        public void GetLeaderboard(string gameName, string mode, string leaderboard, long fromScore, int entriesLimit)
        {
            LeaderboardService.GetLeaderboard(gameName, mode, leaderboard, fromScore, entriesLimit, LeaderboardErrorHandler);
        }

        private void LeaderboardErrorHandler(string errorMessage)
        {
            Debug.LogErrorFormat("Leaderboards error {0}", errorMessage);
        }
    }
}
