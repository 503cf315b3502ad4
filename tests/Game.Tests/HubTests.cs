/*
 * Checks the hub windows: the leaderboard list sorted by score, the Next and Previous slide
 * animations, and the currency ad reward counting up on the result screen. The helpers read each
 * row's texts and follow a window's x position frame by frame until the window is destroyed.
 */
using System.Collections.Generic;
using System.Linq;
using H.Common;
using H.Framework.Leaderboards;
using H.Internal.Windows;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class HubTests : World
    {
        [Fact]
        public void LeaderboardsWindowListsTheStoredScoresBestFirst()
        {
            if (this.Isolated()) return;
            Start.Game.Boot();
            // Other players' scores, as their devices store them.
            FirebaseLeaderboard board = Object.FindObjectOfType<FirebaseLeaderboard>();
            // Scores are stored out of order, so the row order shows they are sorted best first by
            // the time they reach the window.
            board.SetScore("Bouncy", 12, "u2", "BOB", "", "normal", "global");
            board.SetScore("Bouncy", 30, "u1", "ANNA", "", "normal", "global");
            board.SetScore("Bouncy", 7, "u3", "CID", "", "normal", "global");

            Start.Game.Run("tap Leaderboards");
            Start.Game.Run("wait 1");

            // Each row joins its texts with spaces: rank, name and score.
            Assert.Equal(new[] { "1st ANNA 30", "2nd BOB 12", "3rd CID 7" }, Rows());
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void NextSlidesTheLeaderboardOutRightAndPreviousLeft()
        {
            if (this.Isolated()) return;
            Start.Game.Boot();
            Start.Game.Run("tap Leaderboards");
            Start.Game.Run("wait 1");

            // Next slides the old window out past +50 to the right, and Previous past -50 to the
            // left; a leaderboard window still exists afterwards.
            Assert.True(LastPositionAfterTap("Next") > 50f);
            Start.Game.Run("wait 1");
            Assert.True(LastPositionAfterTap("Previous") < -50f);
            Assert.NotNull(Object.FindObjectOfType<WindowLeaderboards>());
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void CurrencyAdRewardCountsFromTheWalletToItsSumThenGoes()
        {
            if (this.Isolated()) return;
            Start.Game.Boot();
            // Starting from 5 coins makes 5 the count's first value.
            HCommon.Shop.TryAddSoftCurrency(5);
            // The round is the second game: the currency ad comes after even ones.
            HCommon.Save.GetLocalGameSave<GameSaveData>().SetGamesPlayed(1);
            foreach (string line in new[] { "tap Play", "tap Screen", "wait 1.2", "hit Ball Top", "hit Ball Bottom", "wait 9", "tap Skip", "wait 1", "tap CurrencyAd" })
            {
                Start.Game.Run(line);
            }

            // The counter's values while the reward plays, after the ad.
            List<string> counted = new List<string>();
            // Runs up to 1200 frames, stopping once a value has been recorded and the Reward
            // object is gone, and records each change of the counter text.
            for (int frame = 0; frame < 1200 && (counted.Count == 0 || Engine.FindActive("Reward") != null); frame++)
            {
                GameObject counter = Engine.FindActive("Counter");
                if (counter != null && counted.LastOrDefault() != counter.GetComponent<Text>().text)
                {
                    counted.Add(counter.GetComponent<Text>().text);
                }

                Engine.Frame();
            }

            // The count runs from 5 to 25 with values in between, so the reward adds 20, and
            // afterwards the ad button is gone.
            Assert.Equal("5", counted.First());
            Assert.Equal("25", counted.Last());
            Assert.True(counted.Count > 2);
            Assert.Equal(25, HCommon.Shop.GetSoftCurrency());
            Assert.Null(Engine.FindActive("Reward"));
            Assert.DoesNotContain("CurrencyAd", Start.Game.Show());
            Assert.Empty(Engine.Exceptions);
        }

        /// <summary>Where the swapped-out window was last seen before it was destroyed.</summary>
        private static float LastPositionAfterTap(string button)
        {
            // The window is looked up before the tap, because the tap swaps it out.
            RectTransform window = Object.FindObjectOfType<WindowLeaderboards>().GetComponent<RectTransform>();
            float x = 0f;
            Engine.Tap(button);
            // Stops after 300 frames or once the window is destroyed; x keeps the last position
            // read while the window lived.
            for (int frame = 0; frame < 300 && window != null; frame++)
            {
                x = window.anchoredPosition.x;
                Engine.Frame();
            }

            return x;
        }

        private static IEnumerable<string> Rows()
        {
            // Only active objects named as clones of the row prefab count, taken in Engine.Objects
            // order.
            return Engine.Objects.Where(o => o.activeInHierarchy && o.name == "Row(Clone)")
                .Select(r => string.Join(" ", r.GetComponentsInChildren<Text>().Select(t => t.text)));
        }
    }
}
