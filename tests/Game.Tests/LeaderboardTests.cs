/*
 * Sets a score under a renamed profile and checks that both the leaderboard fetch and the
 * best-score fetch return it. Event handlers capture the fetched results into the two fields.
 */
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
        /// <summary>
        /// -1 marks that no best score has been fetched yet.
        /// </summary>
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
            // A tenth of a second lets both fetch events arrive.
            Engine.Wait(0.1f);

            Assert.Equal(42, this.best);
            ScoreNode entry = Assert.Single(this.board);
            Assert.Equal(42, entry.score);
            // The name was saved as Ann and is listed in capitals.
            Assert.Equal("ANN", entry.displayName);
            Assert.Equal(HFramework.Auth.CurrentUser.UId, entry.UID);
        }
    }
}
