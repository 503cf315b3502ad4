using H.Common;
using H.Common.RetentionBonus;
using H.Common.Utils;
using H.Framework.Config;
using H.Framework.PlayerSave;
using UnityEngine;
using UnityEngine.Events;

namespace H.Framework.RetentionBonus
{
    /// <summary>
    /// Gives the config's gifts one by one, each after its own countdown from the claim before it
    /// (the first from the first launch). The clock is the device's, since the wait spans launches.
    /// </summary>
    public class RetentionBonusModule : MonoBehaviour
    {
        private RetentionBonusSave prototype;

        public UnityAction OnNewCountdownStart { get; set; }
        public UnityAction LastItemRecieved { get; set; }

        public bool IsGiftModeEnabled
        {
            get { return Config.GiftModeEnabled; }
        }

        private static RetentionBonusConfig Config
        {
            get { return HFramework.Config.GetConfig<RetentionBonusConfig>(); }
        }

        /// <summary>
        /// Read on every use, so that it follows the signed-in user; the first read starts the
        /// first countdown.
        /// </summary>
        private RetentionBonusSave Save
        {
            get
            {
                if (prototype == null)
                {
                    prototype = ScriptableObject.CreateInstance<RetentionBonusSave>();
                }

                RetentionBonusSave save = HFramework.PlayerSave.GetSave(RetentionBonusSave.Path, prototype);
                if (save.countdownStart == 0)
                {
                    save.countdownStart = DateTimeHelper.TimestampSeconds();
                    HFramework.PlayerSave.SetSave(RetentionBonusSave.Path, save);
                }

                return save;
            }
        }

        /// <summary>
        /// Null once every gift has been given.
        /// </summary>
        public RetentionBonusItemBase GetCurrentGift()
        {
            int claimed = Save.giftsClaimed;
            return claimed < Config.Gifts.Count ? Config.Gifts[claimed] : null;
        }

        public bool IsCurrentItemCash()
        {
            RetentionBonusItemBase gift = GetCurrentGift();
            return gift != null && gift.ItemId == HCommon.RetentionBonus.CASH;
        }

        public int GetTimePassed()
        {
            return (int)(DateTimeHelper.TimestampSeconds() - Save.countdownStart);
        }

        /// <summary>
        /// Null, and nothing given, while the countdown runs or when no gift is left. Otherwise the
        /// cash goes into the wallet's balance or the item into the wallet, and the next countdown
        /// starts now.
        /// </summary>
        public RecievedGift ClaimGift()
        {
            RetentionBonusItem gift = (RetentionBonusItem)GetCurrentGift();
            if (gift == null || GetTimePassed() < gift.itemTimer)
            {
                return null;
            }

            if (IsCurrentItemCash())
            {
                HCommon.Shop.TryAddSoftCurrency(Config.CashBonus.cashBonusValue);
            }
            else
            {
                PlayerGameWalletSave wallet = HCommon.Save.GetGameWallet();
                wallet.AddVanityItem(gift.itemCategory, gift.ItemId);
                HCommon.Save.SaveWallet(wallet);
            }

            RetentionBonusSave save = Save;
            save.giftsClaimed++;
            save.countdownStart = DateTimeHelper.TimestampSeconds();
            HFramework.PlayerSave.SetSave(RetentionBonusSave.Path, save);

            UnityAction next = GetCurrentGift() == null ? LastItemRecieved : OnNewCountdownStart;
            if (next != null)
            {
                next();
            }

            return new RecievedGift(gift.ItemId, gift.itemCategory);
        }

        public bool IsGift(VanityShopItem item, string category)
        {
            return Config.Gifts.Exists(gift => gift.ItemId == item.ID && gift.itemCategory == category);
        }
    }
}
