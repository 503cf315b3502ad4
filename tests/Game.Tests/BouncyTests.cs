/*
 * Covers Bouncy game tests that boot the game and drive it with typed lines, each returning at
 * once when Isolated() is true. One test saves a best score and a ball choice, then passes a
 * method name to Restart; that method checks the values are read back after the relaunch. The
 * other follows the baskets through scoring, the fire shot, game over and a continue. Score()
 * plays one full scoring shot.
 */
using H.Common;
using H.Games.Bouncy;
using H.Internal;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class BouncyTests : World
    {
        [Fact]
        public void BestScoreAndChosenBallSurviveARestart()
        {
            if (this.Isolated()) return;
            Start.Game.Boot();
            PlayerSaveController.Instance.TrySetBestScore(42);
            // Ball 3 is chosen through the same click event the vanity item buttons send, with
            // category "Ball" and id "3".
            HInternal.Windows.SendOnVanityItemButtonClickEvent("Ball", "3");
            Start.Game.Run("wait 1");
            this.Restart(nameof(this.SavedAfterRestart));
        }

        private void SavedAfterRestart()
        {
            Start.Game.Boot();
            BasketSaveData save = HCommon.Save.GetGameSave<BasketSaveData>();

            Assert.Equal(42, save.GetBestScore());
            Assert.Equal(3, save.GetSelectedBallId);
            // The current ball is the prefab instantiated for id 3, so its name carries Unity's
            // "(Clone)" suffix.
            Assert.Equal("Ball3(Clone)", Object.FindObjectOfType<BallSkinController>().GetCurrentBall().name);
            Assert.Empty(Engine.Exceptions);
        }

        /// <summary>
        /// The scored basket shrinks away while the other side's shows; a shot on fire leaves a
        /// burst; game over destroys the shown basket and a continue shows one again.
        /// </summary>
        [Fact]
        public void BasketsHideOnScoreBurstOnFireAndGoAtGameOver()
        {
            if (this.Isolated()) return;
            Start.Game.Boot();
            GameObject first = Engine.FindActive("Basket");
            Score();
            // Right after scoring, the old basket is still active while it shrinks; half a second
            // later it is inactive, and the basket now active is at full scale.
            Assert.True(first.activeSelf);
            Start.Game.Run("wait 0.5");
            Assert.False(first.activeSelf);
            Assert.Equal(Vector3.one, Engine.FindActive("Basket").transform.localScale);
            Score();
            Score();
            // By the third score the shot is on fire, so a Burst object is active.
            Assert.NotNull(Engine.FindActive("Burst"));

            // Nine seconds without a shot end the round, and game over leaves no active basket
            // until Continue and three seconds bring one back.
            Start.Game.Run("wait 9");
            Assert.Null(Engine.FindActive("Basket"));
            Start.Game.Run("tap Continue");
            Start.Game.Run("wait 3");
            Assert.NotNull(Engine.FindActive("Basket"));
            Assert.Empty(Engine.Exceptions);
        }

        private static void Score()
        {
            // The sequence is a jump, 1.2 s of flight, then the ball through the top and bottom
            // sensors in the order that scores.
            foreach (string line in new[] { "tap Play", "tap Screen", "wait 1.2", "hit Ball Top", "hit Ball Bottom" })
            {
                Start.Game.Run(line);
            }
        }
    }
}
