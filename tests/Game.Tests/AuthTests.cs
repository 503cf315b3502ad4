using System.Collections.Generic;
using Facebook.Unity;
using Firebase.Auth;
using H.Common;
using H.Framework;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class AuthTests : World
    {
        /// <summary>
        /// Reading the user before the sign-in answers starts the offline retry; once the sign-in
        /// has gone through, that retry must not sign the player in again mid-game.
        /// </summary>
        [Fact]
        public void FirstStartSignsInAStandInUser()
        {
            if (this.Isolated())
            {
                return;
            }

            int signIns = 0;
            HCommon.App.OnSignInCompleted += () => signIns++;
            Start.Game.Boot();
            int booted = signIns;
            Engine.Wait(16f);

            Assert.NotEqual(0, booted);
            Assert.Equal(booted, signIns);
            Assert.False(HFramework.Auth.IsOffline);
            Assert.Equal(FirebaseAuth.DefaultInstance.CurrentUser.UserId, HFramework.Auth.CurrentUser.UId);
            Assert.Empty(Engine.Exceptions);
        }

        /// <summary>
        /// Offline, the player is signed in as the offline user at once, on a relaunch too, and the
        /// retry signs in a Firebase user once the network is back.
        /// </summary>
        [Fact]
        public void OfflineStartUsesTheOfflineUserUntilTheRetrySucceeds()
        {
            if (this.Isolated())
            {
                return;
            }

            FirebaseAuth.Offline = true;
            Start.Game.Boot();
            Assert.True(HFramework.Auth.IsOffline);
            PlayerPrefs.SetString("test.offlineUid", HFramework.Auth.CurrentUser.UId);
            this.Restart(nameof(RelaunchOffline));
        }

        private void RelaunchOffline()
        {
            int signIns = 0;
            HCommon.App.OnSignInCompleted += () => signIns++;
            FirebaseAuth.Offline = true;
            Start.Game.Boot();
            Assert.Equal(1, signIns);
            Assert.Equal(PlayerPrefs.GetString("test.offlineUid"), HFramework.Auth.CurrentUser.UId);

            FirebaseAuth.Offline = false;
            Engine.Wait(15f);

            Assert.Equal(2, signIns);
            Assert.False(HFramework.Auth.IsOffline);
            Assert.Equal(FirebaseAuth.DefaultInstance.CurrentUser.UserId, HFramework.Auth.CurrentUser.UId);
        }

        /// <summary>Firebase can't be reached to link Facebook, so the error window says so till Ok.</summary>
        [Fact]
        public void FailedFacebookSignInOpensTheErrorWindow()
        {
            if (this.Isolated())
            {
                return;
            }

            Start.Game.Boot();
            FirebaseAuth.Offline = true;
            foreach (string line in new[] { "tap FacebookLogin", "wait 1", "tap Connect", "wait 1" })
            {
                Start.Game.Run(line);
            }

            Assert.Contains("windows: Start FacebookLogin Error\n", Start.Game.Show());
            Assert.Contains("Title: fbSignInError\nText: Could not connect to Facebook. Check Your internet connection\n", Start.Game.Show());
            Start.Game.Run("tap Ok");
            Start.Game.Run("wait 1");
            Assert.Contains("windows: Start FacebookLogin\n", Start.Game.Show());
            Assert.Empty(Engine.Exceptions);
        }

        /// <summary>
        /// Facebook is linked to the signed-in player; signed out on a later launch, the next start
        /// gets a new anonymous user, and logging in again finds the Facebook account taken, so the
        /// player is switched back to the linked user (false: switched, not linked).
        /// </summary>
        [Fact]
        public void FacebookLinksThenSwitchesBackToTheLinkedPlayer()
        {
            if (this.Isolated())
            {
                return;
            }

            Start.Game.Boot();
            List<bool> logIns = new List<bool>();
            HCommon.Social.OnLogInFBCompleted += linked => logIns.Add(linked);
            HCommon.Social.LogInFacebook();
            Engine.Wait(1f);
            Assert.Equal(new[] { true }, logIns);
            Assert.True(HCommon.Social.IsFBLoggedIn());
            PlayerPrefs.SetString("test.player", HFramework.Auth.CurrentUser.UId);
            this.Restart(nameof(SignOut));
            this.Restart(nameof(LogInAgain));
        }

        private void SignOut()
        {
            Start.Game.Boot();
            HFramework.Auth.SignOut();
            Engine.Wait(1f);
            Assert.True(FB.IsInitialized);
            Assert.False(FB.IsLoggedIn);
        }

        private void LogInAgain()
        {
            Start.Game.Boot();
            Assert.NotEqual(PlayerPrefs.GetString("test.player"), HFramework.Auth.CurrentUser.UId);
            List<bool> logIns = new List<bool>();
            HCommon.Social.OnLogInFBCompleted += linked => logIns.Add(linked);
            HCommon.Social.LogInFacebook();
            Engine.Wait(1f);

            Assert.Equal(new[] { false }, logIns);
            Assert.Equal(PlayerPrefs.GetString("test.player"), HFramework.Auth.CurrentUser.UId);
            Assert.Empty(Engine.Exceptions);
        }
    }
}
