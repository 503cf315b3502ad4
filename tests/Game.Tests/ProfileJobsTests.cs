/*
 * Drives the profile and sign-in flows through typed script lines, then checks the saved profile,
 * the Facebook link state and the wallet counters. Each test first calls Isolated, so its body
 * runs again in a fresh game context. The sign-in test passes its user id through PlayerPrefs to a
 * second method, which Restart runs as the next launch over the same data. Run feeds each line to
 * Start.Game.Run in order, Sprite reads the picture an active object shows, and most tests end by
 * asserting that Engine recorded no exceptions.
 */
using System.Collections.Generic;
using H.Common;
using H.Framework;
using H.Internal.Avatars;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Sign-in, avatar and nickname, as typed into the start's profile windows.</summary>
    public class ProfileJobsTests : World
    {
        /// <summary>
        /// Runs over two launches. The first stores the signed-in user's id. The second checks the
        /// same user is back, links Facebook, unlinks it offline to a zeroed wallet, then links
        /// again.
        /// </summary>
        [Fact]
        public void SignedInUserStaysAndFacebookLinksWithItsPictureAndOneBonus()
        {
            if (this.Isolated()) return;
            Start.Game.Boot();
            // PlayerPrefs carries the id to the next start, because Restart builds a new instance
            // and this object's fields do not reach it.
            PlayerPrefs.SetString("test.uid", HFramework.Auth.CurrentUser.UId);
            // nameof keeps the string in step with NextStart. Restart finds the method by
            // reflection, non-public ones included.
            this.Restart(nameof(this.NextStart));
        }

        private void NextStart()
        {
            Start.Game.Boot();
            Assert.Equal(PlayerPrefs.GetString("test.uid"), HFramework.Auth.CurrentUser.UId);
            Run("tap FacebookLogin", "wait 1", "tap Connect", "wait 1");
            Assert.True(HCommon.Social.IsFBLoggedIn());
            // The log line shows the connect event fired and carried the linked account's first
            // name.
            Assert.Contains(Engine.LogLines, line => line.StartsWith("HBI: fb_connect_completed") && line.Contains("first_name: Player"));
            Run("tap Connect", "wait 1", "tap Profile", "wait 1");
            // The linked picture's sprite, 256 pixels wide, now fills PlayerAvatar.
            Assert.Equal(256, Sprite("PlayerAvatar").texture.width);
            // Offline, no cloud copy refreshes the new wallet: the counters go by its set-up alone.
            GameServer.Database.Offline = true;
            Run("tap Facebook", "wait 1");
            Assert.False(HCommon.Social.IsFBLoggedIn());
            // Unlinking leaves a wallet whose every counter reads zero.
            Assert.Contains("CurrencyAmount: 0\nScore: 0\nBestScore: 0\nCoins: 0\n", Start.Game.Show());
            GameServer.Database.Offline = false;
            // The logged-out player's coin, which the counters must not keep after the switch.
            HCommon.Shop.TryAddSoftCurrency(1);
            // Close leaves the profile so the start window's FacebookLogin button can be tapped
            // again.
            Run("tap Close", "wait 1", "tap FacebookLogin", "wait 1", "tap Connect", "wait 1");

            Assert.True(HCommon.Social.IsFBLoggedIn());
            // Both counters read 50, so the bonus is granted once on this link and the earlier
            // coin is not added on top, which would give 51.
            Assert.Contains("CurrencyAmount: 50\nScore: 0\nBestScore: 0\nCoins: 50\n", Start.Game.Show());
            Assert.Empty(Engine.Exceptions);
        }

        /// <summary>Handlers assigned to the picture callbacks hear the linked picture's URL, then its sprite.</summary>
        [Fact]
        public void AssignedPictureHandlersHearTheUrlAndTheSprite()
        {
            if (this.Isolated()) return;
            Start.Game.Boot();
            List<string> heard = new List<string>();
            // Plain assignment replaces any earlier handler, so heard collects only what these two
            // lambdas add.
            HCommon.Social.OnFBPictureURLFetched = url => heard.Add(url);
            HCommon.Social.OnFBPictureFetched = sprite => heard.Add("sprite " + sprite.texture.width);
            Run("tap FacebookLogin", "wait 1", "tap Connect", "wait 1");

            // Order matters: the URL is heard first, then the sprite, whose width matches the 256
            // of the profile picture.
            Assert.Equal(new[] { "https://graph.facebook.com/103061479046166/picture", "sprite 256" }, heard);
            Assert.Empty(Engine.Exceptions);
        }

        /// <summary>
        /// The choice tapped as 3 is saved as "2" and shown as Avatar2, so the saved value is one
        /// less than the tapped label.
        /// </summary>
        [Fact]
        public void PickedAvatarIsSavedAndShownAsThePlayers()
        {
            if (this.Isolated()) return;
            Start.Game.Boot();
            Run("tap Profile", "wait 1", "tap EditAvatar", "wait 1", "tap AvatarChoice 3", "tap Close", "wait 1");

            Assert.Equal("2", HCommon.Save.GetProfile().avatarUrl);
            Assert.Equal("Avatar2", Sprite("PlayerAvatar").name);
            // The profile is in front again, so its avatar view, off while behind, is back on.
            Assert.True(Engine.FindActive("PlayerAvatar").GetComponent<CurrentPlayerAvatarView>().enabled);
            Assert.Empty(Engine.Exceptions);
        }

        /// <summary>
        /// Refused characters such as "!?" are dropped from the typed name. The saved copy is
        /// upper-cased while the field keeps the typed case.
        /// </summary>
        [Fact]
        public void NicknameIsSavedUpperCasedWithoutRefusedCharactersAndABlankReverts()
        {
            if (this.Isolated()) return;
            Start.Game.Boot();
            // The last bare type line enters an empty nickname, which must leave the saved name as
            // it was.
            Run("tap Profile", "wait 1", "type Nickname ann-lee!?", "tap Nickname", "type Nickname");
            Assert.Equal("ANN-LEE", HCommon.Save.GetProfile().displayName);
            Assert.Equal("ann-lee", Engine.FindActive("Nickname").GetComponent<InputField>().text);
            // Reopening the profile rebuilds the label from the saved profile, which shows the
            // name was kept.
            Run("tap Close", "wait 1", "tap Profile", "wait 1");

            Assert.Equal("ANN-LEE", Engine.FindActive("NicknameLabel").GetComponent<Text>().text);
            Assert.Empty(Engine.Exceptions);
        }

        private static void Run(params string[] lines)
        {
            foreach (string line in lines)
            {
                Start.Game.Run(line);
            }
        }

        /// <summary>
        /// Reads the sprite held by the Image on the active object of that name.
        /// </summary>
        private static Sprite Sprite(string name)
        {
            return Engine.FindActive(name).GetComponent<Image>().sprite;
        }
    }
}
