/*
 * Exercises the retention gift schedule: ClaimGift returns a gift only once the countdown reaches
 * zero, and the tests check what each gift grants, which notifications it schedules and how
 * progress survives launches and devices. The countdown runs on the device clock, so
 * MoveCountdownBack stands in for waiting by subtracting seconds from countdownStart in the save
 * at SavePath. Two tests end with Restart, so their second method runs as the next launch over the
 * same data. One of them first writes a save straight to the server for that launch to pick up.
 */
using H.Common;
using H.Common.RetentionBonus;
using H.Framework;
using H.Framework.PlayerSave;
using H.Framework.RetentionBonus;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class RetentionBonusTests : World
    {
        /// <summary>
        /// The first gift is cash and needs a 600-second wait. Claiming it starts one new countdown
        /// of about an hour, after which the next gift is ball item 3.
        /// </summary>
        [Fact]
        public void GiftIsClaimableOnlyAfterItsCountdownAndGivesTheCashOrTheItem()
        {
            if (this.Isolated()) return;
            Start.Game.Boot();
            int countdowns = 0;
            // Counting OnNewCountdownStart lets the test check that the claim starts exactly one
            // countdown.
            HCommon.RetentionBonus.OnNewCountdownStart += () => countdowns++;
            Assert.Equal(HCommon.RetentionBonus.CASH, HCommon.RetentionBonus.GetNextBonusID());

            Assert.True(HCommon.RetentionBonus.GetTimeLeftToGift() > 0);
            // Before the countdown ends, ClaimGift returns null and the soft currency stays 0.
            Assert.Null(HCommon.RetentionBonus.ClaimGift());
            Assert.Equal(0, HCommon.Shop.GetSoftCurrency());
            // Moving back 600 seconds brings the time left to exactly zero, so 600 covers the
            // whole first countdown.
            MoveCountdownBack(600);
            Assert.Equal(0, HCommon.RetentionBonus.GetTimeLeftToGift());
            Assert.Equal(HCommon.RetentionBonus.CASH, HCommon.RetentionBonus.ClaimGift().giftId);
            Assert.Equal(HCommon.RetentionBonus.GetCashBonusValue(), HCommon.Shop.GetSoftCurrency());

            Assert.Equal(1, countdowns);
            // The range of 3599 to 3600 allows one second to tick between the claim and this read.
            Assert.InRange(HCommon.RetentionBonus.GetTimeLeftToGift(), 3599, 3600);
            Assert.Null(HCommon.RetentionBonus.ClaimGift());
            MoveCountdownBack(3600);
            RecievedGift gift = HCommon.RetentionBonus.ClaimGift();
            Assert.Equal(new[] { "3", "Ball" }, new[] { gift.giftId, gift.giftCategory });
            // The item gift lands in the wallet's Ball vanity list under its id.
            Assert.Contains("3", HCommon.Save.GetGameWallet().GetVanityItems("Ball"));
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void ClaimingSchedulesTheNextGiftsReadyNotification()
        {
            if (this.Isolated()) return;
            Start.Game.Boot();
            // Notification id 2, about stars, is already scheduled at boot. The claim below must
            // add id 1, about the next gift.
            Assert.Contains(UTNotifications.Manager.Instance.Scheduled, n => n.Id == 2 && n.Text.Contains("stars"));

            MoveCountdownBack(600);
            HCommon.RetentionBonus.ClaimGift();

            Assert.Contains(UTNotifications.Manager.Instance.Scheduled, n => n.Id == 1 && n.Text.Contains("gift"));
        }

        /// <summary>
        /// Makes one claim and then relaunches. The next launch must still point at gift "3" with
        /// about an hour left.
        /// </summary>
        [Fact]
        public void ProgressIsKeptAcrossLaunchesUntilTheLastGiftEndsTheBonus()
        {
            if (this.Isolated()) return;
            Start.Game.Boot();
            MoveCountdownBack(600);
            HCommon.RetentionBonus.ClaimGift();
            Engine.Wait(1f);
            this.Restart(nameof(NextLaunch));
        }

        private void NextLaunch()
        {
            Start.Game.Boot();
            bool last = false;
            HCommon.RetentionBonus.OnLastItemRecieved += () => last = true;
            Assert.Equal("3", HCommon.RetentionBonus.GetNextBonusID());
            // The lower bound of 3500 allows for the seconds that pass while the first launch ends
            // and this one boots.
            Assert.InRange(HCommon.RetentionBonus.GetTimeLeftToGift(), 3500, 3600);

            // Each countdown is moved back before its claim. last stays false until the final
            // claim fires OnLastItemRecieved.
            foreach (int timer in new[] { 3600, 14400, 28800 })
            {
                Assert.False(last);
                MoveCountdownBack(timer);
                Assert.NotNull(HCommon.RetentionBonus.ClaimGift());
            }

            Assert.True(last);
            // Once the last gift is given, the bonus reports itself disabled and any further claim
            // returns null.
            Assert.False(HCommon.RetentionBonus.IsRetentionEnabled());
            Assert.Null(HCommon.RetentionBonus.ClaimGift());
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void ProgressFromAnotherDeviceWinsAtTheNextStart()
        {
            if (this.Isolated()) return;
            Start.Game.Boot();
            Assert.Equal(HCommon.RetentionBonus.CASH, HCommon.RetentionBonus.GetNextBonusID());
            // Writes the other device's copy, with three gifts claimed and a countdown started at
            // 1, straight to the server under this user's path. Frame gives the write a frame to
            // run before the restart.
            SaveTests.Server().Set(SavePath(), "{\"countdownStart\":1,\"giftsClaimed\":3}", null, null);
            Engine.Frame();
            this.Restart(nameof(LastGiftIsReady));
        }

        private void LastGiftIsReady()
        {
            Start.Game.Boot();
            Engine.Wait(1f);
            // With giftsClaimed at 3 the next gift is beach. A countdown that started at 1 has
            // long run out, so no time is left.
            Assert.Equal("beach", HCommon.RetentionBonus.GetNextBonusID());
            Assert.Equal(0, HCommon.RetentionBonus.GetTimeLeftToGift());
        }

        private static string SavePath()
        {
            // MoveCountdownBack and the server write both use this path, so they address the same
            // save.
            return string.Format(PlayerSaveConsts.PLAYER_SAVE_PATH, HFramework.Auth.CurrentUser.UId) + "retentionBonus";
        }

        /// <summary>
        /// Stands for waiting that long: the countdown runs on the device's clock.
        /// </summary>
        private static void MoveCountdownBack(long seconds)
        {
            // Subtracting makes the countdown's start look that many seconds older, so the time
            // left shrinks by the same amount.
            HFramework.PlayerSave.GetSave(SavePath(), ScriptableObject.CreateInstance<RetentionBonusSave>()).countdownStart -= seconds;
        }
    }
}
