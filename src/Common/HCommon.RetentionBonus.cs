using System;
using H.Common.RetentionBonus;
using H.Framework;
using H.Framework.Config;
using H.Framework.RetentionBonus;
using UnityEngine.Events;

namespace H.Common
{
    public static partial class HCommon
    {
        /// <summary>
        /// Retention bonus object to access retention bonus info and api
        /// </summary>
        public static class RetentionBonus
        {
            /// <summary>
            /// Id of the cash bonus.
            /// </summary>
            public const string CASH = "cashID";

            /// <summary>
            /// Function called when new count is started after countdown has finished
            /// </summary>
            public static UnityAction OnNewCountdownStart
            {
                // Stored on HFramework.RetentionBonus.
                get
                {
                    return HFramework.RetentionBonus.OnNewCountdownStart;
                }
                // Replaces earlier handlers.
                set
                {
                    HFramework.RetentionBonus.OnNewCountdownStart = value;
                }
            }

            /// <summary>
            /// Returns function which is called when gift id of type BIG is recieved.
            /// </summary>
            public static UnityAction OnLastItemRecieved
            {
                // Same backing store as above.
                get
                {
                    return HFramework.RetentionBonus.OnLastItemRecieved;
                }
                // Replaces earlier handlers.
                set
                {
                    HFramework.RetentionBonus.OnLastItemRecieved = value;
                }
            }

            /// <summary>
            /// Returns time in seconds left to receive next gift bonus.
            /// </summary>
            public static int GetTimeLeftToGift()
            {
                // The value is a whole number of seconds.
                return HFramework.RetentionBonus.GetTimeLeftToGift();
            }

            /// <summary>
            /// Returns string of time left to receive next gift bonus ("HH:mm:ss" is format).
            /// </summary>
            public static string GetTimeLeftString()
            {
                // TimeSpan.ToString prints hh:mm:ss below a day, e.g. 3725 seconds gives
                // "01:02:05"; a day or more adds a "d." prefix, e.g. 90000 gives "1.01:00:00".
                return TimeSpan.FromSeconds((double)GetTimeLeftToGift()).ToString();
            }

            /// <summary>
            /// Returns null if there is no reward id / gift can't be given yet. Otherwise returns gift id.
            /// </summary>
            public static string GetNextBonusID()
            {
                // GetCurrentGift returns null when there is nothing to give.
                RetentionBonusItemBase gift = HFramework.RetentionBonus.GetCurrentGift();
                // Null is passed on to the caller instead of an empty id.
                if (gift == null) return null;

                // The gift's ItemId is the id callers compare with CASH.
                return gift.ItemId;
            }

            /// <summary>
            /// Returns amount given if prize which has id:cashID is recived.
            /// </summary>
            public static int GetCashBonusValue()
            {
                // Reads the config directly; a missing config or CashBonus throws here.
                RetentionBonusConfig config = HFramework.Config.GetConfig<RetentionBonusConfig>();
                // The value is read from config and is not stored per player.
                return config.CashBonus.cashBonusValue;
            }

            /// <summary>
            /// Returns true if id of given gift is a special id.
            /// </summary>
            public static bool IsRetentionItem(VanityShopItem item, string category)
            {
                // Both the item and its category are passed on.
                return HFramework.RetentionBonus.IsRetentionGift(item, category);
            }

            /// <summary>
            /// Enables retention bonus. Must be enabled before use.
            /// </summary>
            /// <returns>
            /// True if gift can be given, false if it can't, not enabled or there are no gifts to give.
            /// </returns>
            public static bool IsRetentionEnabled()
            {
                // Needs both the enabled flag and a current gift; with either missing the result
                // is false.
                return HFramework.RetentionBonus.IsEnabled && GetNextBonusID() != null;
            }

            /// <summary>
            /// Returns current gift item.
            /// </summary>
            public static RetentionBonusItemBase GetNextBonusItem()
            {
                // Same lookup as GetNextBonusID but returns the whole item, which may be null.
                return HFramework.RetentionBonus.GetCurrentGift();
            }

            /// <summary>
            /// Claims gift from retention bonus.
            /// </summary>
            public static RecievedGift ClaimGift()
            {
                // Claiming happens in HFramework; the returned object describes what was given.
                return HFramework.RetentionBonus.ClaimGift();
            }
        }
    }
}
