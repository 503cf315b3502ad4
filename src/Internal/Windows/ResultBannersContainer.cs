/*
 * Chooses which banner the result screen shows. It does nothing and hides itself if result banners
 * are disabled. Otherwise it tries the rewarded currency banner first and falls back to the
 * cross-promo button. The currency banner is also wired to try the cross-promo through the
 * callback passed to its Show.
 */
using H.Common;
using H.Common.Analytics;
using H.Internal.Windows.InGameWindows.CurrencyAddAnimation;
using H.Framework;
using H.Framework.Windows.Config;
using H.Internal.CrossPromo;
using UnityEngine;

namespace H.Internal.Windows
{
    public class ResultBannersContainer : MonoBehaviour
    {
        [SerializeField] private CurrencyAdButton currencyAdButton;
        [SerializeField] private ResultCrossPromoButton resultCrossPromoButton; 
        
        private ResultConfig config;
        /// <summary>
        /// Static, so the count is shared by all instances and persists across result screens as
        /// long as the static field lives. It caps how many times the currency banner appears.
        /// </summary>
        private static int currencyShown;
        
        private ResultConfig Config
        {
            get
            {
                if (config == null)
                {
                    config = HFramework.Config.GetConfig<ResultConfig>();
                }

                return config;
            }
        }
        
        private void Start()
        {
            if (!Config.resultBannerEnabled)
            {
                gameObject.SetActive(false);
                return;
            }

            bool shownCurrency = TryShowCurrency();
            if (!shownCurrency)
            {
                TryShowCrossPromo();
            }
        }
        

        private bool CanShowCurrencyAd()
        {
            // Every check must pass: a soft-currency icon exists, the show cap is not reached, the
            // ad button can show, and the games-played count is even.
            if (HCommon.Config.GetGameConfig().EconomyConfig.SoftCurrencyIcon == null)
            {
                return false;
            }

            if (currencyShown >= Config.currencyBannerShownCount)
            {
                return false;
            }

            if (!currencyAdButton.CanShowAd())
            {
                return false;
            }
            
            GameSaveData gameSave = HCommon.Save.GetLocalGameSave<GameSaveData>();
            long gamesPlayed = gameSave.GetGamesPlayed();
            // Only even game counts qualify. For example, 4 games played can show the banner,
            // while 5 cannot.
            if (gamesPlayed % 2 != 0)
            {
                return false;
            }

            return true;
        }

        private bool TryShowCurrency()
        {
            if (CanShowCurrencyAd())
            {
                // The callback handed to Show tries the cross-promo. When Show invokes it is
                // decided by CurrencyAdButton.
                currencyAdButton.Show(() =>
                {
                    TryShowCrossPromo();
                });
                // Counted when the banner is shown, not when its ad is watched.
                currencyShown++;
                return true;
            }

            return false;
        }

        private bool TryShowCrossPromo()
        {
            if (resultCrossPromoButton.CanShow())
            {
                resultCrossPromoButton.Show();
                return true;
            }

            return false;
        }
    }
}
