/*
 * Shows the end-of-run results. OnShow applies the config colours, fills in the scores, resets
 * time to normal speed, hides the gameplay interface, applies the game font if one exists, and
 * starts listening for a continue. When the window is destroyed, except while the app quits, it
 * stops listening. If no continue happened, it reports the end of gameplay.
 * SpawnCurrencyAdAnimation builds the currency animation as a child of this window.
 */
using H.Common;
using H.Common.Analytics;
using H.Common.Utils;
using H.Internal.Windows.InGameWindows.CurrencyAddAnimation;
using UnityEngine;
using UnityEngine.UI;

namespace H.Internal.Windows
{
    public class WindowResult : WindowFade
    {
        [SerializeField] private Image[] baseColorImages;
        [SerializeField] private Image[] secondColorImages;
        [SerializeField] private Text[] resultScreenColorTexts;
        [SerializeField] private Image[] resultScreenColorImages;
        [SerializeField] private Text currentScoreField;
        [SerializeField] private Text bestScoreField;
        [SerializeField] private AddCurrencyAnimation currencyAdControllerPrefab;
        /// <summary>
        /// Public, so other code can read it or set it; OnContinueGame sets it when a continue
        /// happens.
        /// </summary>
        [HideInInspector] public bool isContinued;

        protected override void OnShow()
        {
            base.OnShow();
            
            var config = HCommon.Config.GetGameConfig();
            SetImagesColor(baseColorImages, config.BaseColor);
            SetImagesColor(secondColorImages, config.SecondColor);
            SetTextsColor(resultScreenColorTexts, config.ResultScreenColor);
            SetImagesColor(resultScreenColorImages,config.ResultScreenColor);
            
            GameSaveData gameSave = HCommon.Save.GetLocalGameSave<GameSaveData>();
            
            bestScoreField.text = gameSave.GetBestScore().ToString("0");
            currentScoreField.text = HCommon.GameplayInterface.GetScore().ToString("0");

            // Unsubscribed in OnDestroy, not in OnHide, so a continue is still noticed until the
            // window is destroyed.
            HCommon.Game.OnGameContinue += OnContinueGame;
            
            // Resets timeScale to 1, so time-scaled tweens and timers on this screen run at normal
            // speed whatever the game had set.
            Time.timeScale = 1f;

            HCommon.GameplayInterface.Hide();

            Font font = HCommon.GameplayInterface.GetGameFont();

            if (font != null)
            {
                SetFont(font);
            }
        }
        
        private void SetFont(Font font)
        {
            // Passing true includes inactive Texts, so hidden labels also get the font.
            Text[] texts = GetComponentsInChildren<Text>(true);
            foreach (Text text in texts)
            {
                text.font = font;
            }
        }

        private void SetImagesColor(Image[] images, Color color)
        {
            foreach (Image image in images)
            {
                if (image != null)
                {
                    image.color = color;
                }
            }
        }
        
        private void SetTextsColor(Text[] texts, Color color)
        {
            foreach (Text text in texts)
            {
                if (text != null)
                {
                    text.color = color;
                }
            }
        }
        
        private void OnContinueGame()
        {
            isContinued = true;
        }

        public AddCurrencyAnimation SpawnCurrencyAdAnimation()
        {
            var spawn = Instantiate(currencyAdControllerPrefab);
            // worldPositionStays is false, so the prefab keeps its local layout under this window.
            spawn.transform.SetParent(transform, false);
            return spawn;
        }

        private void OnDestroy()
        {
            // Skipped during quit, so no unsubscribe or gameplay-end report runs while the app
            // shuts down.
            if (!GameController.IsQuitting)
            {
                HCommon.Game.OnGameContinue -= OnContinueGame;
                // Destroying the window without a continue is what reports the end of gameplay.
                if (!isContinued)
                {
                    HCommon.Game.GameplayEnded();
                }
            }
        }
    }
}
