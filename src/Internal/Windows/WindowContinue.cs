/*
 * Shows the continue offer after a run ends. OnShow fills in the best and current scores, applies
 * the game config's colours, hides the gameplay interface, and applies the game font to every
 * child Text if one is provided. The continue button plays a rewarded video and resumes the game
 * through HCommon.Game only when the video finishes.
 */
using System.Collections.Generic;
using H.Common;
using H.Common.Ads;
using H.Common.Analytics;
using H.Common.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace H.Internal.Windows
{
    public class WindowContinue : WindowFade
    {
        [SerializeField] private Text bestScoreField;
        [SerializeField] private Text currentScoreField;
        [SerializeField] private Image[] baseColorImages;
        [SerializeField] private Image[] secondColorImages;
        [SerializeField] private Text[] continueScreenColorTexts;

        protected override void OnShow()
        {
            base.OnShow();
            
            GameSaveData gameSave = HCommon.Save.GetLocalGameSave<GameSaveData>();
            // The "0" format prints the score with no decimal places.
            bestScoreField.text = gameSave.GetBestScore().ToString("0");
            currentScoreField.text = HCommon.GameplayInterface.GetScore().ToString("0");
           
            var config = HCommon.Config.GetGameConfig();
            SetImagesColor(baseColorImages, config.BaseColor);
            SetImagesColor(secondColorImages, config.SecondColor);
            SetTextsColor(continueScreenColorTexts, config.ResultScreenColor);

            // The gameplay interface is hidden so it does not show over this window.
            HCommon.GameplayInterface.Hide();

            Font font = HCommon.GameplayInterface.GetGameFont();
            // With no game font, the texts keep the fonts set on the prefab.
            if (font != null)
            {
                SetFont(font);
            }
        }

        /// <summary>
        /// The continue button: a continue is paid with the rewarded video, so the game goes on
        /// only once the video has been watched to the end.
        /// </summary>
        public void OnClickContinue()
        {
            HCommon.Ads.ShowContinueVideo((result, provider) =>
            {
                // Any other ad result leaves the window open, so the player can try again.
                if (result == AdsResult.Finished)
                {
                    Hide();
                    HCommon.Game.ContinueGame();
                }
            });
        }

        /// <summary>
        /// Null entries are skipped, so unassigned array slots cause no error.
        /// </summary>
        private static void SetImagesColor(IEnumerable<Image> images, Color baseColor)
        {
            foreach (var colorImage in images)
            {
                if (colorImage != null)
                {
                    colorImage.color = baseColor;
                }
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
    }
}
