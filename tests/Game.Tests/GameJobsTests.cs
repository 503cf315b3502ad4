/*
 * Runs the game's features end to end by feeding typed lines (tap, wait, hit, key) to
 * Start.Game.Run, then checks the log lines, the window list from Start.Game.Show and the scene
 * objects. The helpers build on each other. Shot jumps and sends the ball through the top then the
 * bottom sensor. Round taps Play, makes one Shot, waits out the round and skips to the result. Run
 * feeds its lines in order. Tests that need a result screen call Round after boot.
 */
using System.Linq;
using H.Common;
using H.Games.Bouncy;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The game's other jobs, run as a user runs them: typed lines into the start's scenes.</summary>
    public class GameJobsTests : World
    {
        [Fact]
        public void RoundEventsReachTheirTargetsSignedInAndTenjinConnectsWithTheKey()
        {
            if (this.Isolated()) return;
            Start.Game.Boot();
            Round();
            // Restart begins a second game; escape and then Ok answer the quit prompt, which is
            // what logs game_exit_yes.
            Run("tap Restart", "wait 1", "key escape", "wait 1", "tap Ok", "wait 1");

            Assert.Contains("Tenjin: Connect (apiKey: BOUNCYTENJINKEY)", Engine.LogLines);
            Assert.Contains("Tenjin: SendEvent(launch_opened)", Engine.LogLines);
            // Each event is logged once per analytics target, in the order HBI, Firebase
            // Analytics, AppsFlyer, with the target read as the text before the first colon; every
            // such line carries id_type online.
            foreach (string name in new[] { "launch", "game_started", "game_finished", "game_exit_yes" })
            {
                string[] lines = Engine.LogLines.Where(l => l.Contains(": " + name + " ")).ToArray();
                Assert.Equal(new[] { "HBI", "Firebase Analytics", "AppsFlyer" }, lines.Select(l => l.Substring(0, l.IndexOf(':'))));
                Assert.All(lines, l => Assert.Contains("id_type: online", l));
            }
        }

        [Fact]
        public void ShareOnTheResultHandsTheScoreToTheShareSheet()
        {
            if (this.Isolated()) return;
            Start.Game.Boot();
            Round();
            Run("tap Share", "wait 0.5");

            // Round scores once, so the share text carries 1; only the start of the last log line
            // is checked.
            Assert.StartsWith("NativeShare: Share(text: Check this out! I can't believe I just scored 1.", Engine.LogLines.Last());
        }

        [Fact]
        public void CrossPromoButtonsOpenThePromotedGame()
        {
            if (this.Isolated()) return;
            Start.Game.Boot();
            Run("tap CrossPromo");
            Assert.Contains(PromoUrl, Engine.LogLines);
            Round();
            Run("tap PromoResult");

            // One opening from the start screen and one from PromoResult on the result screen make
            // two, and the HBI click event names the result as its place.
            Assert.Equal(2, Engine.LogLines.Count(l => l == PromoUrl));
            Assert.Contains(Engine.LogLines, l => l.StartsWith("HBI: cross_promo_click") && l.Contains("st3: cross_promo_result"));
        }

        [Fact]
        public void AboutAndTheQuitInfoOpenAndClose()
        {
            if (this.Isolated()) return;
            Start.Game.Boot();
            Run("tap Settings", "wait 1", "tap About", "wait 1");
            Assert.Contains("windows: Start Settings About\n", Start.Game.Show());
            Run("tap Close", "wait 1", "tap Close", "wait 1", "key escape", "wait 1.5", "tap Cancel", "wait 1");

            Assert.Contains("windows: Start\n", Start.Game.Show());
            Assert.Contains(Engine.LogLines, l => l.StartsWith("HBI: about_closed"));
            Assert.Contains(Engine.LogLines, l => l.StartsWith("HBI: game_exit_no"));
        }

        /// <summary>
        /// The currency ad comes after the even games only. The URL buttons' place opens from the
        /// second game on, where their image is first loaded, so the buttons show from the third.
        /// </summary>
        [Fact]
        public void ResultsCurrencyAdAndUrlButtonsFollowTheGamesPlayedAndTheButtonOpensItsUrl()
        {
            if (this.Isolated()) return;
            Start.Game.Boot();
            string[] results = new string[5];
            // There are five games in a row; the last taps Link instead of Restart, so the
            // button's URL opening is logged.
            for (int game = 0; game < 5; game++)
            {
                Round();
                results[game] = Start.Game.Show();
                Run(game < 4 ? "tap Restart" : "tap Link", "wait 1");
            }

            // Games 2 and 4 (indexes 1 and 3) are even, so only their results list CurrencyAd.
            Assert.Equal(new[] { false, true, false, true, false }, results.Select(r => r.Contains(" CurrencyAd")));
            // Index 2 is the third game, the first result that lists Link.
            Assert.Equal(new[] { false, false, true, true, true }, results.Select(r => r.Contains(" Link")));
            Assert.Contains(PromoUrl, Engine.LogLines);
            Assert.Contains(Engine.LogLines, l => l.StartsWith("HBI: redirect_button_clicked"));
        }

        [Fact]
        public void TutorialShowsAtTheBallUntilTheFirstJump()
        {
            if (this.Isolated()) return;
            Start.Game.Boot();
            GameObject tutorial = Engine.FindActive("Tutorial");
            Assert.True(tutorial.GetComponent<Animator>().IsTriggerSet("show"));
            // The tutorial sits at the ball's world position, converted to screen space by the
            // main camera.
            Assert.Equal(Camera.main.WorldToScreenPoint(Engine.FindActive("Ball").transform.position), tutorial.transform.position);
            Run("tap Play");

            // Tapping Play destroys the tutorial, and Unity's == then reports it as null.
            Assert.True(tutorial == null);
        }

        [Fact]
        public void FireComboLightsTheBallTheStadiumAndTheFireworks()
        {
            if (this.Isolated()) return;
            Start.Game.Boot();
            Run("tap Play");
            // The first shot lights the stadium's combo, the second adds the aura, and the third,
            // after a second, sets the fire look checked below.
            Shot();
            Assert.True(Engine.FindActive("StadiumLights").GetComponent<Animator>().GetBool("light_combo"));
            Shot();
            Assert.True(Engine.FindActive("Aura") != null);
            Shot();
            Run("wait 1");
            Assert.Equal("Ball1Fire", Object.FindObjectOfType<Ball>().GetComponent<SpriteRenderer>().sprite.name);
            Assert.True(Engine.FindActive("Fire") != null && Engine.FindActive("Aura") == null);
            Assert.True(Engine.FindActive("Dark").GetComponent<SpriteRenderer>().enabled);
            Assert.Equal(0.5f, Engine.FindActive("Stadium").GetComponent<SpriteRenderer>().color.r, 3);
            Assert.All(Object.FindObjectsOfType<Animator>().Where(a => a.name == "Fan"), fan => Assert.True(fan.IsTriggerSet("jump")));
            Assert.Equal(15f, Engine.FindActive("LeftFlash").GetComponent<ParticleSystem>().emission.rateOverTime.constant);
            // A fourth shot while on fire plays each firework exactly once.
            Shot();

            Assert.All(Object.FindObjectsOfType<ParticleSystem>().Where(p => p.name == "Firework"), firework => Assert.Equal(1, firework.playCount));
            Assert.Empty(Engine.Exceptions);
        }

        /// <summary>
        /// A shot off the floor less than a second into the fire brings the background back as it was.
        /// </summary>
        [Fact]
        public void ComboResetJustAfterFireStartsRestoresTheBackground()
        {
            if (this.Isolated()) return;
            Start.Game.Boot();
            Run("tap Play");
            Shot();
            Shot();
            Shot();
            // The floor hit 0.2 s into the fire resets the combo; two seconds later the stadium's
            // red is back at 1.
            Run("wait 0.2", "hit Ball Floor", "hit Ball Top", "hit Ball Bottom", "wait 2");

            Assert.Equal(1f, Engine.FindActive("Stadium").GetComponent<SpriteRenderer>().color.r, 3);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void FireComboBringsNightLampsRainAndTheCrowdToTheCity()
        {
            if (this.Isolated()) return;
            Start.Game.Boot();
            // These 15 coins pay for Item 5, which brings in the city whose crowd, buildings, sky,
            // rain and lamps are checked below.
            HCommon.Shop.TryAddSoftCurrency(15);
            Run("tap Customize", "wait 1", "tap Item 5", "tap Close", "wait 1", "tap Play");
            Shot();
            Animator crowd = Engine.FindActive("CityCrowd").GetComponent<Animator>();
            Assert.True(crowd.GetBool("combo"));
            Shot();
            Shot();
            Run("wait 1");
            Assert.True(crowd.GetBool("superCombo"));
            Assert.Equal(0.5f, Engine.FindActive("Buildings").GetComponent<MeshRenderer>().sharedMaterial.GetColor("_Color").g, 3);
            Assert.Equal(0.2f, Engine.FindActive("Sky").GetComponent<MeshRenderer>().sharedMaterial.GetColor("_Color1").r, 3);
            Assert.Equal(0.2f, Camera.main.backgroundColor.b, 3);
            Shot();
            Assert.True(Engine.FindActive("RainDrops").GetComponent<ParticleSystem>().isPlaying);
            Run("wait 4");

            // Four seconds after the fourth shot, the street lamps are switched on.
            Assert.True(Engine.FindActive("StreetLamps").GetComponent<Animator>().GetBool("street_lamp"));
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void SplashLoadsTheStartupSceneBeneathAndHidesOnGameStart()
        {
            if (this.Isolated()) return;
            Start.Game.Boot();

            // Once boot is done, the splash canvas is gone and Start is the only window listed.
            Assert.Null(Engine.FindActive("SplashCanvas"));
            Assert.Contains("windows: Start\n", Start.Game.Show());
        }

        [Fact]
        public void SoundOffSilencesTheGamesJumpSound()
        {
            if (this.Isolated()) return;
            Start.Game.Boot();
            // Sound is turned off in Settings before the first jump.
            Run("tap Settings", "wait 1", "tap Sound", "tap Close", "wait 1", "tap Play", "tap Screen");

            AudioSource jump = Object.FindObjectOfType<SoundsController>().GetComponents<AudioSource>().Single(s => s.clip.name == "addForce");
            Assert.True(jump.isPlaying);
            // The jump clip still plays on its source but is not heard, and it is not among the
            // sounds Show lists.
            Assert.False(jump.heard);
            Assert.DoesNotContain("addForce", Start.Game.Show());
        }

        /// <summary>
        /// This log line is written when the promoted game's store page opens; tests match it
        /// whole.
        /// </summary>
        private const string PromoUrl = "OpenURL: https://play.google.com/store/apps/details?id=com.h.jumpy";

        /// <summary>A round of one score, then its result.</summary>
        private static void Round()
        {
            Run("tap Play");
            Shot();
            // Nine idle seconds end the round, and Skip passes the continue offer to reach the
            // result.
            Run("wait 9", "tap Skip", "wait 1");
        }

        /// <summary>A jump, and the ball through the basket as it falls.</summary>
        private static void Shot()
        {
            Run("tap Screen", "wait 1.2", "hit Ball Top", "hit Ball Bottom");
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
