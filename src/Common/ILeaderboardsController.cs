/*
 * Updates leaderboard data from a player's saved profile record.
 */
using H.Framework.PlayerSave;

namespace H.Common
{
    public interface ILeaderboardsController
    {
        void UpdateLeaderboardInfo(PlayerProfileSave playerInfo);
    }
}
