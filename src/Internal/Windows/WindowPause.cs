/*
 * Runs the pause window. OnShow applies the config colours, turns on the raycast blocker, makes
 * the window's CanvasGroup interactive, and subscribes to pause changes. OnHide reverses the
 * subscription and interactivity. When the game reports it is no longer paused, the window hides
 * itself. The buttons and background are turned on separately by PreparePauseWindow.
 */
using H.Common;
using H.Common.Analytics;
using H.Common.Utils;
using H.Framework.Config;
using UnityEngine;
using UnityEngine.UI;

namespace H.Internal.Windows
{
    public class WindowPause : WindowFade
    {
        [SerializeField] private Graphic raycastBlocker;
        [SerializeField] private GameObject background;
        [SerializeField] private GameObject resumeFullScreenButton;
        [SerializeField] private GameObject resumeButton;
        [SerializeField] private GameObject restartButton;
        [SerializeField] public Image[] baseColorImages;
        [SerializeField] public Image[] secondColorImages;

        protected override void OnShow()
        {
            // The blocker catches input until UnblockRaycast turns it off.
            raycastBlocker.raycastTarget = true;
            GameConfig gameConfig = HCommon.Config.GetGameConfig();
            SetBaseColor(gameConfig.BaseColor);
            SetSecondColor(gameConfig.SecondColor);

            // Paired with the unsubscribe in OnHide, so only a shown window reacts to unpausing.
            HCommon.Game.OnGamePaused += OnGamePaused;
            TurnInteractivity(true);
        }

        /// <summary>
        /// Only switches elements on. This method does not turn anything off, and OnShow does not
        /// call it.
        /// </summary>
        public void PreparePauseWindow()
        {
            resumeFullScreenButton.SetActive(true);
            background.SetActive(true);
            resumeButton.SetActive(true);
            restartButton.SetActive(true);
        }

        public void UnblockRaycast()
        {
            raycastBlocker.raycastTarget = false;
        }

        protected override void OnHide()
        {
            HCommon.Game.OnGamePaused -= OnGamePaused;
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
            foreach (var image in secondColorImages)
            {
                if (image != null)
                {
                    image.color = secondColor;
                }
            }
        }

        private void TurnInteractivity(bool isInteractive)
        {
            // Without a CanvasGroup the method does nothing, and interactivity is left as it is.
            CanvasGroup canvasGroup = GetComponent<CanvasGroup>();
            if (canvasGroup == null)
            {
                return;
            }

            canvasGroup.interactable = isInteractive;
            canvasGroup.blocksRaycasts = isInteractive;
        }

        private void OnGamePaused(PauseState pauseState)
        {
            // Unpausing from anywhere closes the window through Hide.
            if (!pauseState.isGamePaused)
            {
                Hide();
            }
        }
    }
}
