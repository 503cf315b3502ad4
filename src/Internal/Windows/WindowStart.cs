/*
 * Runs the start window. OnShow applies the config colours, turns on the raycast blocker, makes
 * the CanvasGroup interactive, and removes the customize button's parent when the vanity shop is
 * empty. OnHide makes the window non-interactive again. UnblockRaycast is the only code here that
 * turns the blocker off.
 */
using H.Framework;
using H.Framework.Config;
using H.Common.Analytics;
using H.Common;
using H.Common.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace H.Internal.Windows
{
    public class WindowStart : WindowFade
    {
        [SerializeField] private Graphic raycastBlocker;
        [SerializeField] private GameObject customizeButton;
        [SerializeField] private GameObject startButton;
        [SerializeField] private GameObject crossPromoButton;
        [SerializeField] public Image[] baseColorImages;
        [SerializeField] public Image[] secondColorImages;

        protected override void OnShow()
        {
            // The blocker catches input until UnblockRaycast turns it off.
            raycastBlocker.raycastTarget = true;
            GameConfig gameConfig = HCommon.Config.GetGameConfig();
            SetBaseColor(gameConfig.BaseColor);
            SetSecondColor(gameConfig.SecondColor);
            
            SetupStartWindow();
            TurnInteractivity(true);
        }

        private void SetupStartWindow()
        {
            // If there is no economy config, the customize button is left as it is.
            H.Framework.Config.GameEconomyConfig economyConfig = HFramework.Config.GetConfig<GameEconomyConfig>();
            if (economyConfig == null)
            {
                return;
            }

            // An earlier show of an empty shop has already removed the button.
            if (economyConfig.VanityShop.Count > 0 || customizeButton == null)
            {
                return;
            }
            
            // Deactivating first hides the parent at once, because Destroy only takes effect at
            // the end of the frame. Once destroyed, customizeButton compares equal to null on
            // later shows.
            customizeButton.transform.parent.gameObject.SetActive(false);
            Destroy(customizeButton.transform.parent.gameObject);
        }

        public void UnblockRaycast()
        {
            raycastBlocker.raycastTarget = false;
        }

        protected override void OnHide()
        {
            TurnInteractivity(false);
        }

        private void SetBaseColor(Color baseColor)
        {
            foreach (Image image in baseColorImages)
            {
                if (image != null)
                {
                    image.color = baseColor;
                }
            }
        }

        private void SetSecondColor(Color secondColor)
        {
            foreach (Image image in secondColorImages)
            {
                if (image != null)
                {
                    image.color = secondColor;
                }
            }
        }

        /// <summary>
        /// Without a CanvasGroup, nothing is toggled.
        /// </summary>
        private void TurnInteractivity(bool isInteractive)
        {
            CanvasGroup canvasGroup = GetComponent<CanvasGroup>();
            if (canvasGroup != null)
            {
                canvasGroup.interactable = isInteractive;
                canvasGroup.blocksRaycasts = isInteractive;
            }
        }
    }
}
