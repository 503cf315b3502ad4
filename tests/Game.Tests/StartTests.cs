using H.Common;
using H.Games.Bouncy;
using H.Internal.Windows;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The jobs, run as a user runs them: typed lines into the start's scenes.</summary>
    public class StartTests : World
    {
        [Fact]
        public void BootOpensTheStartWindow()
        {
            if (this.Isolated())
            {
                return;
            }

            Start.Game.Boot();

            Assert.NotNull(Object.FindObjectOfType<WindowStart>());
            Assert.Contains("windows: Start", Start.Game.Show());
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void PlayStartsTheRoundAndTapsJump()
        {
            if (this.Isolated())
            {
                return;
            }

            Start.Game.Boot();
            Run("tap Play", "wait 1");
            Assert.Null(Object.FindObjectOfType<WindowStart>());
            Assert.True(Ball().velocity.y < 0f);
            Run("tap Screen");

            Assert.True(Ball().velocity.y > 5f);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void BallThroughTheBasketScoresWithItsMessage()
        {
            if (this.Isolated())
            {
                return;
            }

            Start.Game.Boot();
            Score();

            Assert.Equal("CLEAR SHOT!", Text("ShotMessage"));
            Assert.Equal("+1", Text("PointText"));
            Assert.Equal("1", Text("Score"));
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void TimeOutOffersContinueThenShowsTheResult()
        {
            if (this.Isolated())
            {
                return;
            }

            Start.Game.Boot();
            Score();
            Run("wait 9");
            Assert.NotNull(Object.FindObjectOfType<WindowContinue>());
            Run("tap Skip", "wait 1");

            Assert.Null(Object.FindObjectOfType<WindowContinue>());
            Assert.Contains("windows: InGameResult\n", Start.Game.Show());
            Assert.Equal("1", Text("Score"));
            Assert.Equal("1", Text("BestScore"));
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void ContinueAndRestartPlayAgain()
        {
            if (this.Isolated())
            {
                return;
            }

            Start.Game.Boot();
            Score();
            Run("wait 9", "tap Continue", "wait 1");
            Assert.Equal(1f, Time.timeScale);
            Score();
            Assert.Equal("2", Text("Score"));
            Run("wait 9", "tap Restart", "wait 1");
            Assert.NotNull(Object.FindObjectOfType<WindowStart>());
            Score();

            Assert.Equal("1", Text("Score"));
            Assert.Equal("2", Text("BestScore"));
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void PauseStopsTimeAndResumeGoesOn()
        {
            if (this.Isolated())
            {
                return;
            }

            Start.Game.Boot();
            Run("tap Play", "tap Pause", "wait 0.5");
            Assert.NotNull(Object.FindObjectOfType<WindowPause>());
            Assert.Equal(0f, Time.timeScale);
            Run("tap Resume", "wait 0.5");

            Assert.Null(Object.FindObjectOfType<WindowPause>());
            Assert.Equal(1f, Time.timeScale);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void EscapeClosesTheTopWindowElseAsksToQuit()
        {
            if (this.Isolated())
            {
                return;
            }

            Start.Game.Boot();
            Run("tap Settings", "wait 1", "key escape", "wait 1");
            Assert.Contains("windows: Start\n", Start.Game.Show());
            Run("key escape", "wait 1");
            Assert.Equal("QUIT", Text("Title"));
            Run("tap Ok", "wait 1");

            Assert.True(Engine.QuitRequested);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void CollectedCoinsBuyAndPickABallSkin()
        {
            if (this.Isolated())
            {
                return;
            }

            Start.Game.Boot();
            Score();
            Run("wait 5.2", "hit Ball Coin");
            Assert.Equal(1, HCommon.Shop.GetSoftCurrency());
            Assert.Null(Engine.FindActive("Coin"));
            Run("tap Pause", "tap Restart", "wait 1", "tap Customize", "wait 1", "tap Item 2");

            Assert.Equal(0, HCommon.Shop.GetSoftCurrency());
            Assert.Equal("Ball2(Clone)", Object.FindObjectOfType<BallSkinController>().GetCurrentBall().name);
            Assert.Equal(2, HCommon.Save.GetGameSave<BasketSaveData>().GetSelectedBallId);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void SettingsTogglesMuteAndStaySoAfterARestart()
        {
            if (this.Isolated())
            {
                return;
            }

            Start.Game.Boot();
            Run("tap Settings", "wait 1", "tap Sound", "tap Music");
            Assert.False(HCommon.Audio.GetSFXEnabled());
            Assert.False(HCommon.Audio.GetMusicEnabled());
            this.Restart(nameof(this.SettingsAfterRestart));
        }

        private void SettingsAfterRestart()
        {
            Start.Game.Boot();
            Run("tap Settings", "wait 1");

            Assert.False(HCommon.Audio.GetSFXEnabled());
            Assert.False(HCommon.Audio.GetMusicEnabled());
            Assert.Contains("Sound(off) Music(off)", Start.Game.Show());
            Assert.Empty(Engine.Exceptions);
        }

        /// <summary>Play if not playing, a jump, and the ball through the basket as it falls.</summary>
        private static void Score()
        {
            Run("tap Play", "tap Screen", "wait 1.2", "hit Ball Top", "hit Ball Bottom");
        }

        private static void Run(params string[] lines)
        {
            foreach (string line in lines)
            {
                Start.Game.Run(line);
            }
        }

        private static string Text(string name)
        {
            return Engine.FindActive(name).GetComponent<Text>().text;
        }

        private static Rigidbody2D Ball()
        {
            return Engine.FindActive("Ball").GetComponent<Rigidbody2D>();
        }
    }
}
