using System.Collections.Generic;
using H.Common;
using H.Framework;
using H.Framework.Leaderboards;
using H.Framework.PlayerSave;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class LeaderboardTests : World
    {
        private List<ScoreNode> board;
        private long best = -1;

        [Fact]
        public void ScoreSetIsInTheLeaderboardAndIsTheBestScore()
        {
            if (this.Isolated())
            {
                return;
            }

            Start.Game.Boot();
            PlayerProfileSave profile = HCommon.Save.GetProfile();
            profile.ChangeName("Ann");
            profile.ChangeAvatarUrl("2");
            HCommon.Save.SaveProfile(profile);
            HCommon.Leaderboards.OnLeaderboardFetched += (scores, leaderboard) => this.board = scores;
            HCommon.Leaderboards.OnBestScoreFetched += score => this.best = score;

            HCommon.Leaderboards.SetScoreDefault(42);
            HCommon.Leaderboards.FetchLeaderboards();
            HCommon.Leaderboards.FetchBestScore();
            Engine.Wait(0.1f);

            Assert.Equal(42, this.best);
            ScoreNode entry = Assert.Single(this.board);
            Assert.Equal(42, entry.score);
            Assert.Equal("ANN", entry.displayName);
            Assert.Equal(HFramework.Auth.CurrentUser.UId, entry.UID);
        }

        /// <summary>
        /// The board lists the highest scores first, up to the limit or down to a score; a removed
        /// player, like one who never scored, has 0 as best; a failed fetch is only logged.
        /// </summary>
        [Fact]
        public void BoardRanksLimitsAndForgetsRemovedPlayers()
        {
            if (this.Isolated())
            {
                return;
            }

            Start.Game.Boot();
            LeaderboardModule module = Object.FindObjectOfType<LeaderboardModule>();
            HFramework.Leaderboards.GetLeaderboardHandler += (scores, leaderboard) => this.board = scores;
            HFramework.Leaderboards.GetBestScoreHandler += score => this.best = score;
            module.SetScore("Bouncy", 5, "a", "A", "1", "normal", "global");
            module.SetScore("Bouncy", 9, "b", "B", "1", "normal", "global");
            module.SetScore("Bouncy", 7, "c", "C", "1", "normal", "global");
            module.SetScore("Bouncy", 3, "d", "D", "1", "normal", "global");

            Assert.Equal(new[] { "b", "c" }, this.Fetch(() => HFramework.Leaderboards.GetLeaderboard("Bouncy", "normal", "global", 2)));
            Assert.Equal(new[] { "b", "c", "a" }, this.Fetch(() => HFramework.Leaderboards.GetLeaderboard("Bouncy", "normal", "global", 5L, 10)));
            HFramework.Leaderboards.RemoveScore("Bouncy", "c", "normal", "global");
            HFramework.Leaderboards.GetBestScore("Bouncy", "normal", "global", "c");
            Assert.Equal(new[] { "b", "a" }, this.Fetch(() => HFramework.Leaderboards.GetLeaderboard("Bouncy", "normal", "global", 2)));
            Assert.Equal(0, this.best);

            GameServer.Database.Offline = true;
            Assert.Null(this.Fetch(() => HFramework.Leaderboards.GetLeaderboard("Bouncy", "normal", "global", 2)));
            Assert.Contains(Engine.LogLines, line => line.Contains("Leaderboards error"));
        }

        private List<string> Fetch(System.Action fetch)
        {
            this.board = null;
            fetch();
            Engine.Frame();
            return this.board == null ? null : this.board.ConvertAll(node => node.UID);
        }
    }
}
