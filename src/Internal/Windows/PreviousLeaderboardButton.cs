/*
 * Picks the nearest installed, unlocked game before the given index, searching backward, and wraps
 * to the last such game in the whole list if none; the leaderboard window then hides to the left.
 */
using System.Linq;

namespace H.Internal.Windows
{
    public class PreviousLeaderboardButton : ChangeLeaderboardButton
    {
        protected override Framework.Config.GameHubConfig.GameInfo GetElement(int index, System.Collections.Generic.List<Framework.Config.GameHubConfig.GameInfo> gamesList)
        {
            // GetRange(0, index) holds elements 0 to index - 1; index 0 gives an empty range and
            // goes straight to the wrap.
            Framework.Config.GameHubConfig.GameInfo game = gamesList.GetRange(0, index)
                .LastOrDefault(q => IsInstalledAndUnlocked(q));
            if (game != null)
            {
                return game;
            }
            return gamesList.LastOrDefault(q => IsInstalledAndUnlocked(q));
        }

        protected override void SetHideOptions(WindowLeaderboards window)
        {
            window.SetHideToLeft();
        }
    }
}
