using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The scene's reactions to the play, and the leaderboard swipe, as typed into the start.</summary>
    public class SceneTests : World
    {
        /// <summary>
        /// Shots shake the court and play the point animation and the particles; the fire shot
        /// plays the wave; a best of 10 shows the highscore text; the reset trigger brings the
        /// ball back to the middle; the stars button takes its tap.
        /// </summary>
        [Fact]
        public void ShotsSetTheEffectsGoingAndTheResetTriggerBringsTheBallBack()
        {
            if (this.Isolated()) return;
            Start.Game.Boot();
            Run("tap Play");
            for (int shot = 0; shot < 4; shot++)
            {
                Run("tap Screen", "wait 1.2", "hit Ball Top", "hit Ball Bottom");
            }

            string screen = Start.Game.Show();
            foreach (string effect in new[] { "Game(tween)", "GetPoint(point)", "ShockWave(particles)", "Traits(particles)", "HighscoreText(highscore)", "BallParticle(particles)", "LeftBasketParticle(particles)", "RightBasketParticle(particles)" })
            {
                Assert.Contains(" " + effect, screen);
            }

            Transform ball = Engine.FindActive("Ball").transform;
            Assert.True(Mathf.Abs(ball.position.x) > 1f);
            Run("hit Ball ResetTrigger");
            Assert.True(Mathf.Abs(ball.position.x) < 0.5f);
            Run("tap GetStars");

            Assert.Empty(Engine.Exceptions);
        }

        /// <summary>
        /// A short swipe drags the board, which goes back to its place; one past the threshold
        /// turns to the next game's board, here the same game's again.
        /// </summary>
        [Fact]
        public void SwipeTurnsTheBoardPastTheThresholdAndElseMovesItBack()
        {
            if (this.Isolated()) return;
            Start.Game.Boot();
            Run("tap Leaderboards", "wait 1", "swipe 200");
            RectTransform board = Engine.FindActive("Leaderboards").GetComponent<RectTransform>();
            Assert.True(board.anchoredPosition.x > 0f);
            Assert.Contains(" Leaderboards(tween)", Start.Game.Show());
            Run("wait 0.2");
            Assert.Equal(Vector2.zero, board.anchoredPosition);
            Assert.Contains("windows: Start Leaderboards\n", Start.Game.Show());
            Run("swipe 400");

            Assert.Contains("windows: Start Leaderboards Leaderboards\n", Start.Game.Show());
            Assert.Empty(Engine.Exceptions);
        }

        /// <summary>
        /// Near the floor the shadow keeps its capped size from frame to frame; the point text
        /// rises by its distance from the ball on a canvas away from the world's origin.
        /// </summary>
        [Fact]
        public void ShadowKeepsItsSizeNearTheFloorAndPointTextRisesFromTheBall()
        {
            if (this.Isolated()) return;
            Start.Game.Boot();
            Transform ball = Engine.FindActive("Ball").transform;
            Transform shadow = Engine.FindActive("Shadow").transform;
            ball.position = new Vector3(0f, -8.2f, 0f);
            for (int frame = 0; frame < 3; frame++)
            {
                Run("wait 0");
                Assert.Equal(2f, shadow.localScale.x);
            }

            Engine.FindActive("UI").transform.position = new Vector3(0f, 3f, 0f);
            Run("tap Play", "tap Screen", "wait 1.2", "hit Ball Top");
            float scoredAt = ball.position.y;
            Run("hit Ball Bottom", "wait 1");

            // The ball falls for a frame before the hit is taken.
            Assert.InRange(Engine.FindActive("PointText").transform.position.y - scoredAt, 0.8f, 1f);
            Assert.Empty(Engine.Exceptions);
        }

        private static void Run(params string[] lines)
        {
            foreach (string line in lines)
            {
                Start.Game.Run(line);
            }
        }
    }
}
