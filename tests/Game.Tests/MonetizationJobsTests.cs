/*
 * Tests money-related features by typing lines into the booted game and reading Start.Game.Show:
 * the retention gift countdown, item locks, the paid continue and restart video, the reminder
 * notifications and the remote config. MoveCountdownBack moves time-based features along by
 * shifting the saved countdown start. Shortening the config fetch delay to five seconds does the
 * same for remote config. Some tests pass a method name to Restart to check what survives a
 * relaunch.
 */
using System;
using System.IO;
using System.Linq;
using H.Common;
using H.Framework;
using H.Framework.Config;
using H.Framework.Notifications.Configs;
using H.Framework.PlayerSave;
using H.Framework.RetentionBonus;
using H.Games.Bouncy;
using H.Internal.Windows;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The gift, the shop's rules, the ads, the notifications and the remote config, typed into the start.</summary>
    public class MonetizationJobsTests : World
    {
        [Fact]
        public void GiftCountsDownThenClaimingGivesTheCashThenTheItem()
        {
            if (this.Isolated()) return;
            Start.Game.Boot();
            Assert.Contains(" Customize[Brush] ", Start.Game.Show());
            Run("tap Customize", "wait 1", "tap Gift", "wait 1");
            // The pattern accepts 10:00 or a reading a few seconds later (09:5x), since the
            // countdown is already running.
            Assert.Matches("GiftTimer: 00:(10:00|09:5)", Start.Game.Show());
            Assert.Equal(0, HCommon.Shop.GetSoftCurrency());
            // Moving back 600 s completes the ten-minute countdown.
            MoveCountdownBack(600);
            Run("wait 2");
            Assert.Contains("GiftInfo: YOUR GIFT IS READY!\nGiftTimer: CLAIM AND USE!", Start.Game.Show());
            Assert.Contains(" Customize[Gift] ", Start.Game.Show());
            Run("tap Gift", "wait 1");

            // The first claim gives 25 coins and starts an hour-long countdown to the next gift.
            Assert.Equal(25, HCommon.Shop.GetSoftCurrency());
            Assert.Contains("Added: +25", Start.Game.Show());
            Assert.Matches("GiftInfo: NEXT FREE GIFT\nGiftTimer: (01:00:00|00:59:5)", Start.Game.Show());
            MoveCountdownBack(3600);
            Run("wait 2", "tap Gift", "wait 1");
            // The second claim gives ball 3 and selects it; three seconds later its button's
            // animator is in the Recieved state.
            Assert.Contains("Item[Ball3]", Start.Game.Show());
            Assert.Equal(3, HCommon.Save.GetGameSave<BasketSaveData>().GetSelectedBallId);
            Run("wait 3");
            Assert.Equal("Recieved", UnityEngine.Object.FindObjectsOfType<VanityItemButton>().Single(b => b.Item.ID == "3").GetComponent<Animator>().currentState);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void LockedItemWithoutCoinsStaysLockedAndTheMarkFollowsTheCoins()
        {
            if (this.Isolated()) return;
            Start.Game.Boot();
            Assert.Contains(" Customize[Brush] ", Start.Game.Show());
            Run("tap Customize", "wait 1", "tap Item 2");

            // With no coins, tapping item 2 plays the Locked sound and its price of 1 stays shown.
            Assert.Matches("sounds:.* Locked", Start.Game.Show());
            Assert.Contains("Price: 1\n", Start.Game.Show());
            // One coin is enough for item 2, so after the relaunch the mark reads Available.
            HCommon.Shop.TryAddSoftCurrency(1);
            Engine.Frame();
            this.Restart(nameof(MarkShowsTillTheCoinIsSpent));
        }

        private void MarkShowsTillTheCoinIsSpent()
        {
            Start.Game.Boot();
            Assert.Contains(" Customize[Available] ", Start.Game.Show());
            // Tapping item 2 now spends the coin and the mark returns to Brush; 25 more coins
            // bring Available back.
            Run("tap Customize", "wait 1", "tap Item 2");
            Assert.Contains(" Customize[Brush] ", Start.Game.Show());
            HCommon.Shop.TryAddSoftCurrency(25);
            Run("tap Item 5");
            Assert.Contains(" Customize[Available] ", Start.Game.Show());
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void ContinueIsPaidByTheVideoAndTheResultsRestartShowsAnInterstitial()
        {
            if (this.Isolated()) return;
            Start.Game.Boot();
            Run("tap Play", "tap Screen", "wait 1.2", "hit Ball Top", "hit Ball Bottom", "wait 9", "tap Continue");
            // Continue waits on a video, with the async loader window over the continue window
            // until the video ends.
            Assert.Contains("windows: InGameContinue AsyncLoader\n", Start.Game.Show());
            Run("wait 3");
            Assert.DoesNotContain("AsyncLoader", Start.Game.Show());
            Assert.Contains(Engine.LogLines, line => line.StartsWith("HBI: video_started") && line.Contains("st2: continue"));
            Assert.Contains(Engine.LogLines, line => line.StartsWith("HBI: video_finished") && line.Contains("st2: continue, st3: finished"));
            Assert.Contains(Engine.LogLines, line => line.StartsWith("HBI: game_continued"));
            Run("tap Screen", "wait 1.2", "hit Ball Top", "hit Ball Bottom", "wait 9");
            Assert.Contains("windows: InGameResult\n", Start.Game.Show());
            Assert.Contains("Score: 2", Start.Game.Show());

            // After a 180 s wait, Restart on the result starts a video logged with st2 restart.
            Run("wait 180", "tap Restart");
            Assert.Contains(Engine.LogLines, line => line.StartsWith("HBI: video_started") && line.Contains("st2: restart"));
            Assert.Empty(Engine.Exceptions);
        }

        /// <summary>
        /// Both reminders of a leave are due at 03:00, in the quiet hours (22:00-08:00) from any
        /// start, so each is moved on by the five hours to 08:00. Once the gift is claimed, the
        /// next leave drops its reminder.
        /// </summary>
        [Fact]
        public void LeavingWithAGiftReadyMovesTheRemindersOutOfQuietHours()
        {
            if (this.Isolated()) return;
            // Gives the seconds from now until 03:00 tomorrow, which is 27 hours after today's
            // midnight less the time already past; at 10:00, for example, that is 17 h, or 61200
            // s.
            int after = (int)(TimeSpan.FromHours(27) - DateTime.Now.TimeOfDay).TotalSeconds;
            string reminder = "{\"enabled\": true, \"title\": \"Bouncy\", \"text\": \"Come back\", \"triggerInSeconds\": " + after + "}";
            JsonUtility.FromJsonOverwrite("{\"unclaimedCashBonusNotification\": " + reminder + ", \"reactivationPushNotification\": " + reminder + "}",
                Resources.Load<NotificationsConfig>("Configs/Notifications"));
            Start.Game.Boot();
            MoveCountdownBack(600);
            Run("leave");

            foreach (int id in new[] { 4, 5 })
            {
                // Each of notifications 4 and 5 fires five hours after the time it was set for,
                // allowing up to a minute of slack.
                Assert.InRange(UTNotifications.Manager.Instance.Scheduled.Single(n => n.Id == id).TriggerInSeconds - after, 5 * 3600 - 60, 5 * 3600);
            }

            Run("return", "tap Customize", "wait 1", "tap Gift", "wait 1");
            Assert.Equal(25, HCommon.Shop.GetSoftCurrency());
            Run("leave");
            Assert.DoesNotContain(UTNotifications.Manager.Instance.Scheduled, n => n.Id == 4);
        }

        [Fact]
        public void RemotePriceAppliesAfterAFetchAndAtTheNextStart()
        {
            if (this.Isolated()) return;
            Directory.CreateDirectory(DataPath);
            // The local remote config file raises ball 2's price in the Ball list to 5.
            File.WriteAllText(Path.Combine(DataPath, "remote_config.json"), "{\"BouncyEconomy\": {\"vanityShopLists\": [{\"itemsCategory\": \"Ball\", \"vanityItemsShopList\": [{\"id\": \"2\", \"price\": 5}]}]}}");
            FetchEveryFiveSeconds();
            Start.Game.Boot();
            Run("tap Customize", "wait 1");
            // The price is 1 at start and 5 after the first fetch five seconds in.
            Assert.Contains("Price: 1\n", Start.Game.Show());
            Run("wait 5");
            Assert.Contains("Price: 5\n", Start.Game.Show());
            this.Restart(nameof(FetchedPriceAtStart));
        }

        private void FetchedPriceAtStart()
        {
            // Offline on the relaunch, price 5 is already there at start, while the next fetch
            // reports failure.
            GameServer.Database.Offline = true;
            bool? fetched = null;
            FetchEveryFiveSeconds();
            Start.Game.Boot();
            HFramework.Config.OnConfigFetched += ok => fetched = ok;
            Run("tap Customize", "wait 1");
            Assert.Contains("Price: 5\n", Start.Game.Show());
            Run("wait 5");
            Assert.False(fetched);
        }

        /// <summary>Stands for the remote config's hour between fetches.</summary>
        private static void FetchEveryFiveSeconds()
        {
            JsonUtility.FromJsonOverwrite("{\"configFetchDelay\": 5}", Resources.Load<RemoteConfig>("Configs/Remote"));
        }

        private static void Run(params string[] lines)
        {
            foreach (string line in lines)
            {
                Start.Game.Run(line);
            }
        }

        /// <summary>Stands for waiting that long: the countdown runs on the device's clock.</summary>
        private static void MoveCountdownBack(long seconds)
        {
            // The gift's save lives under the player's save path plus retentionBonus; moving its
            // start back ages the countdown by that many seconds.
            string path = string.Format(PlayerSaveConsts.PLAYER_SAVE_PATH, HFramework.Auth.CurrentUser.UId) + "retentionBonus";
            HFramework.PlayerSave.GetSave(path, ScriptableObject.CreateInstance<RetentionBonusSave>()).countdownStart -= seconds;
        }
    }
}
