/*
 * Fills a container with link buttons listed in the result config, and logs analytics when each
 * button is shown and clicked. Awake hides the container if the feature is disabled or too few
 * games have been played. Start clears any old children and builds one URLButton per configured
 * entry whose image is already in the sprite memory cache. Each button carries its entry's
 * analytics tag into the shown and click events.
 */
using H.Common;
using H.Common.Analytics;
using H.Common.Utils;
using H.Framework;
using H.Framework.Utils;
using H.Framework.Windows.Config;
using UnityEngine;

namespace H.Internal.Windows
{
    public class AdvancedPlayerButtons : MonoBehaviour
    {
        [SerializeField] private URLButton buttonPrefab;

        /// <summary>
        /// Static, so every instance shares one ResultConfig. It is fetched on first access through
        /// Config and reused afterwards.
        /// </summary>
        private static ResultConfig config;

        private static ResultConfig Config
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
        
        private void Awake()
        {
            // Deactivating here means Start, and so button creation, does not run while the object
            // stays inactive.
            if (!Config.advancedButtonsEnabled)
            {
                gameObject.SetActive(false);
            }

            GameSaveData gameSave = HCommon.Save.GetLocalGameSave<GameSaveData>();
            long gamesPlayed = gameSave.GetGamesPlayed();

            // For example, with gamesCountToAdvancedButtons = 5 and 3 games played, the container
            // is hidden.
            if (gamesPlayed < Config.gamesCountToAdvancedButtons)
            {
                gameObject.SetActive(false);
            }
        }

        private void Start()
        {
            CreateButtons();
        }

        private void CreateButtons()
        {
            // Clears existing children so the container holds only the buttons built in this pass.
            transform.DestroyChildren();
            
            foreach (var buttonData in Config.advancedPlayerButtons)
            {
                Sprite buttonSprite;
                var spritesController = Singleton<CachedSpritesController>.GetInstance();
                // A button is built only when the entry's image is already in the memory cache.
                // Otherwise MemoryCacheSprite is called with null as its second argument, and that
                // entry gets no button in this pass.
                if (spritesController.TryGetMemoryCacheSprite(buttonData.imageUrl, out buttonSprite))
                {
                    CreateButton(buttonData, buttonSprite);
                }
                else
                {
                    spritesController.MemoryCacheSprite(buttonData.imageUrl, null);
                }
            }
        }

        private void CreateButton(UrlButtonData buttonData, Sprite sprite)
        {
            var button = Instantiate(buttonPrefab, transform);
            // Each lambda captures its own buttonData, so every button logs its own analyticsTag
            // when shown and when clicked.
            button.Setup(
                buttonData.url,
                sprite,
                () => { ShownAnalyticsLog(buttonData.analyticsTag); },
                () => { ClickAnalyticsLog(buttonData.analyticsTag); }
            );
        }

        private void ShownAnalyticsLog(string st3)
        {
            AnalyticsLog("redirect_button_shown", st3);
        }

        private void ClickAnalyticsLog(string st3)
        {
            AnalyticsLog("redirect_button_clicked", st3);
        }

        /// <summary>
        /// Every event goes to the HBI, Firebase and AppsFlyer targets, with fixed gameplay and
        /// result values and the button's tag as the fourth argument.
        /// </summary>
        private void AnalyticsLog(string eventType, string st3)
        {
            var customEventData = new CustomEventData(
                eventType,
                AnalyticsConst.VALUE_GAMEPLAY,
                AnalyticsConst.VALUE_RESULT,
                st3,
                AnalyticsTarget.HBI | AnalyticsTarget.Firebase | AnalyticsTarget.AppsFlyer
            );

            HCommon.Analytics.LogCustomEvent(customEventData);
        }
    }
}
