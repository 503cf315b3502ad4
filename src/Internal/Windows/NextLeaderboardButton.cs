/*
 * Picks the next installed, unlocked game after the given index, wrapping to the first such game
 * in the list if none follows, and hides the leaderboard window to the right.
 */
using System.Linq;

namespace H.Internal.Windows
{
    public class NextLeaderboardButton : ChangeLeaderboardButton
    {
        protected override Framework.Config.GameHubConfig.GameInfo GetElement(int index, System.Collections.Generic.List<Framework.Config.GameHubConfig.GameInfo> gamesList)
        {
            // The range covers the elements after index; when index is the last element the range
            // is empty, so the search wraps to the start.
            Framework.Config.GameHubConfig.GameInfo game = gamesList.GetRange(index + 1, gamesList.Count - (index + 1))
                .FirstOrDefault(q => IsInstalledAndUnlocked(q));
            if (game != null)
            {
                return game;
            }
            return gamesList.FirstOrDefault(q => IsInstalledAndUnlocked(q));
        }
        protected override void SetHideOptions(WindowLeaderboards window)
        {
            window.SetHideToRight();
        }
    }
}
