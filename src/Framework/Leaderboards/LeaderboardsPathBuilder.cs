/*
 * Builds the slash-separated path root/game/mode/leaderboard for a leaderboard. An empty mode or
 * leaderboard is replaced with its LeaderboardConsts default; only an exact empty string is
 * replaced, never null.
 */
using UnityEngine;
using UnityEngine.Events;

namespace H.Framework.Leaderboards
{
    public static class LeaderboardsPathBuilder
    {
        public static string BuildPath(string gameName, string gameMode, string leaderboard)
        {
            if (gameMode == string.Empty)
            {
                gameMode = LeaderboardConsts.DEFAULT_MODE;
            }

            if (leaderboard == string.Empty)
            {
                leaderboard = LeaderboardConsts.DEFAULT_LEADERBOARD;
            }

            return string.Format("{0}/{1}/{2}/{3}",
                LeaderboardConsts.LEADERBOARD_ROOT_NODE,
                gameName,
                gameMode,
                leaderboard);
        }
    }
}
