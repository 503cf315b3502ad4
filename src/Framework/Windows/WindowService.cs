/*
 * Keeps a stack of open windows parented under this object and drives two shared fade images that
 * dim the screen behind them. Show and its delayed form append a window to the top, or put it at
 * the bottom as a background window. The Hide overloads take windows out and destroy each one once
 * its hide animation has run. After most changes, RefreshFade reads the top two windows and
 * reorders, recolours and fades the two images to match. A scene load or Start clears every window
 * and resets both images.
 */
namespace H.Framework.Windows
{
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;
    using H.Framework.Utils;
    using DG.Tweening;
    using H.Framework.Windows.Extensions;
    using System.Collections.Generic;
    using System.Collections;

    public class WindowService : CacheBehaviour
    {
        public int WindowsCount { get { return this.windows.Count; } }
        /// <summary>
        /// Sits behind the second-from-top window; it takes over the dimming while the foreground
        /// image fades in or out.
        /// </summary>
        [SerializeField] private Image backgroundFadeImage;
        /// <summary>
        /// Placed just under the top window when that window fades the screen or blocks input; with
        /// blocking set, its raycastTarget stops clicks from reaching what lies below.
        /// </summary>
        [SerializeField] private Image foregroundFadeImage;
        [SerializeField] private float fadeDuration = 0.2f;
        /// <summary>
        /// Target alpha of the foreground image when the top window fades the screen; the two
        /// images together add up to this value.
        /// </summary>
        [SerializeField] [Range(0.0f, 1.0f)] private float fadeAmount = 0.2f;

        /// <summary>
        /// Raised when the stack becomes empty through Hide(Window), and by Hide&lt;T&gt; whenever
        /// any window is open.
        /// </summary>
        public UnityAction onWindowsClose;

        /// <summary>
        /// Ordered bottom to top: index 0 is the backmost window and the last element is the top,
        /// which GetTop and RefreshFade read.
        /// </summary>
        private List<Window> windows = new List<Window>();

        private void OnEnable()
        {
            HFramework.Scenes.OnLoadScene += OnLoadScene;
        }

        private void OnDisable()
        {
            HFramework.Scenes.OnLoadScene -= OnLoadScene;
        }

        /// <summary>
        /// A scene change drops every open window and snaps both fade images to zero alpha,
        /// stopping their running tweens.
        /// </summary>
        private void OnLoadScene(string sceneName)
        {
            Hide();
            ResetFadingImages();
        }

        private void ResetFadingImages()
        {
            this.backgroundFadeImage.DOKill();
            this.backgroundFadeImage.color = this.backgroundFadeImage.color.MixAlphaAndColor(0);

            this.foregroundFadeImage.DOKill();
            this.foregroundFadeImage.color = this.foregroundFadeImage.color.MixAlphaAndColor(0);
        }

        private void Start()
        {
            this.Hide();
        }

        /// <summary>
        /// Returns the last element of the stack, or null when no window is open.
        /// </summary>
        public Window GetTop()
        {
            if (this.windows.Count > 0)
            {
                return this.windows[this.windows.Count - 1];
            }

            return null;
        }

        /// <summary>
        /// Scans from the bottom of the stack, so if several windows match T, the backmost one is
        /// returned.
        /// </summary>
        public T GetWindow<T>() where T : Window
        {
            for (int i = 0; i < this.windows.Count; i++)
            {
                Window window = this.windows[i];

                if (window is T)
                {
                    return window as T;
                }
            }

            return null;
        }

        /// <summary>
        /// The window is deactivated at once, so it stays hidden during any delay until ShowNow
        /// activates it.
        /// </summary>
        public void Show(Window window, float delay = 0.0f, bool shouldRefresh = true, bool isBackgroundWindow = false)
        {
            window.gameObject.SetActive(false);

            if (delay > 0.0f)
            {
                StartCoroutine(this.ShowDelayed(window, delay, shouldRefresh, isBackgroundWindow));
            }
            else
            {
                this.ShowNow(window, shouldRefresh, isBackgroundWindow);
            }
        }

        /// <summary>
        /// Waits in real time, so a paused or scaled timeScale does not lengthen the delay.
        /// </summary>
        private IEnumerator ShowDelayed(Window window, float delay, bool shouldRefresh = true, bool isBackgroundWindow = false)
        {
            yield return new WaitForSecondsRealtime(delay);

            this.ShowNow(window, shouldRefresh, isBackgroundWindow);
        }

        /// <summary>
        /// Returns without effect on null, which by Unity's equality also covers a window destroyed
        /// during the delay.
        /// </summary>
        private void ShowNow(Window window, bool shouldRefresh = true, bool isBackgroundWindow = false)
        {
            if (window == null)
            {
                return;
            }

            window.gameObject.SetActive(true);

            if (isBackgroundWindow)
            {
                // Adding a background window changes the top two only when fewer than two are
                // open. With 0 open it becomes the top, and with 1 it becomes second. With 2 or
                // more, both stay the same, so the fade refresh is skipped.
                if (this.windows.Count > 1)
                {
                    shouldRefresh = false;
                }

                // Index 0 of the list and first sibling in the hierarchy together keep the window
                // behind all the others, both in logic and in drawing.
                this.windows.Insert(0, window);
                window.transform.SetParent(this.transform, false);
                window.transform.SetAsFirstSibling();
            }
            else
            {
                this.windows.Add(window);
                window.transform.SetParent(this.transform, false);
            }

            window.AnimateShow();

            if (shouldRefresh)
            {
                this.RefreshFade(false);
            }
        }

        /// <summary>
        /// Does nothing for a window that is not in the stack. Otherwise the GameObject is
        /// destroyed after the time that AnimateHide returns, so the hide animation can finish
        /// first.
        /// </summary>
        public void Hide(Window window, bool shouldRefresh = true)
        {
            bool isRemoved = this.windows.Remove(window);

            if (isRemoved)
            {
                if (this.windows.Count == 0 && this.onWindowsClose != null)
                {
                    this.onWindowsClose.Invoke();
                }

                StartCoroutine(this.DestroyDelayed(window.gameObject, window.AnimateHide()));

                if (shouldRefresh)
                {
                    this.RefreshFade(true);
                }
            }
        }

        /// <summary>
        /// Hides the backmost window of the given type, and only if it is active in the hierarchy.
        /// </summary>
        public void Hide(WindowType type)
        {
            Window window = this.windows.Find(x => x.WindowType == type);

            if (window != null && window.gameObject.activeInHierarchy)
            {
                this.Hide(window);
            }
        }

        public void SwapWindows(Window windowToHide, Window windowToShow)
        {
            // Both calls skip the fade refresh, so the dimming stays unchanged across the swap. The
            // new window goes in first, so the stack never empties and onWindowsClose stays quiet.
            Show(windowToShow, 0, false);
            Hide(windowToHide, false);
        }

        /// <summary>
        /// Removes every window of type T, wherever it is in the stack. The close callback fires
        /// first if any window is open, whether or not one matches.
        /// </summary>
        public void Hide<T>()
        {
            if (this.windows.Count > 0 && this.onWindowsClose != null)
            {
                this.onWindowsClose.Invoke();
            }

            for (int i = 0; i < this.windows.Count; i++)
            {
                Window window = this.windows[i];

                if (window is T)
                {
                    StartCoroutine(this.DestroyDelayed(window.gameObject, window.AnimateHide()));
                    this.windows.RemoveAt(i);
                    // RemoveAt moves the next element down into slot i, so i is stepped back to
                    // avoid skipping it.
                    i--;
                }
            }

            this.RefreshFade(true);
        }

        /// <summary>
        /// Starts the hide animation and delayed destroy for every window, then empties the stack.
        /// RefreshFade then takes its no-window branch and fades the screen back to clear.
        /// </summary>
        public void Hide()
        {
            foreach (Window window in this.windows)
            {
                StartCoroutine(this.DestroyDelayed(window.gameObject, window.AnimateHide()));
            }

            this.windows.Clear();

            this.RefreshFade(true);
        }

        /// <summary>
        /// Foreground is the top window and background the one below it. When hiding, the
        /// background image goes to the second-to-last sibling slot. When showing, it takes the
        /// foreground image's slot and alpha if the background window fades. Otherwise it drops to
        /// index 0.
        /// </summary>
        private void RefreshFade(bool isHidingWindow)
        {
            Window foregroundWindow = this.windows.Count > 0 ? this.windows[this.windows.Count - 1] : null;
            Window backgroundWindow = this.windows.Count > 1 ? this.windows[this.windows.Count - 2] : null;

            this.foregroundFadeImage.DOKill();
            this.backgroundFadeImage.DOKill();

            if (isHidingWindow)
            {
                this.backgroundFadeImage.transform.SetSiblingIndex(this.backgroundFadeImage.transform.parent.childCount - 2);
            }
            else if (backgroundWindow != null)
            {
                backgroundWindow.MoveBackground();

                if (backgroundWindow.fadeScreen)
                {
                    this.backgroundFadeImage.transform.SetSiblingIndex(this.foregroundFadeImage.transform.GetSiblingIndex());
                    this.backgroundFadeImage.color = this.backgroundFadeImage.color.MixAlphaAndColor(this.foregroundFadeImage.color.a);
                }
                else
                {
                    this.backgroundFadeImage.transform.SetSiblingIndex(0);
                }
            }

            if (foregroundWindow != null)
            {
                this.backgroundFadeImage.color = this.foregroundFadeImage.color;

                foregroundWindow.MoveForeground();

                if (foregroundWindow.fadeScreen || foregroundWindow.blockInput)
                {
                    // The foreground image's sibling index equals the window count, or the count
                    // minus one after a hide. For example, after showing a third window it moves
                    // to index 3.
                    this.foregroundFadeImage.transform.SetSiblingIndex(Mathf.Max(isHidingWindow ? this.windows.Count - 1 : this.windows.Count, 0));
                }

                // The background image is also animated on every hide, and on a show when a second
                // fading window lies below the top.
                AnimateFadeImagesColors(foregroundWindow.fadeScreen, isHidingWindow || (this.windows.Count > 1 && backgroundWindow != null && backgroundWindow.fadeScreen));
                this.foregroundFadeImage.raycastTarget = foregroundWindow.blockInput;
            }
            else
            {
                // No window is open: the background image is zeroed and the foreground image fades
                // out and stops catching clicks.
                this.backgroundFadeImage.color = this.foregroundFadeImage.color.MixAlphaAndColor(0);

                this.foregroundFadeImage.DOFade(0, this.fadeDuration).SetUpdate(true).SetEase(Ease.Linear);
                this.foregroundFadeImage.raycastTarget = false;
            }
        }

        /// <summary>
        /// SetUpdate(true) runs these tweens on unscaled time. While the foreground image fades up
        /// from zero, the background image holds fadeAmount minus the foreground alpha, so the
        /// total dimming stays steady. For example, with fadeAmount 0.2 and the foreground at 0.05,
        /// the background is 0.15.
        /// </summary>
        private void AnimateFadeImagesColors(bool hasFadeScreen, bool shouldAnimateBackgroundFade)
        {
            if (hasFadeScreen)
            {
                this.foregroundFadeImage.color = this.foregroundFadeImage.color.MixAlphaAndColor(0);
                this.foregroundFadeImage.DOFade(this.fadeAmount, this.fadeDuration).SetUpdate(true).SetEase(Ease.Linear)
                    .OnUpdate(() =>
                    {
                        if (shouldAnimateBackgroundFade)
                        {
                            this.backgroundFadeImage.color = this.backgroundFadeImage.color.MixAlphaAndColor(this.fadeAmount - this.foregroundFadeImage.color.a);
                        }
                    });
            }
            else
            {
                if (shouldAnimateBackgroundFade)
                {
                    this.backgroundFadeImage.color = this.foregroundFadeImage.color.MixAlphaAndColor(0);
                }

                this.foregroundFadeImage.DOFade(0, this.fadeDuration).SetUpdate(true).SetEase(Ease.Linear);
            }
        }

        /// <summary>
        /// Uses real-time seconds, so hide animations still count down while the game is paused.
        /// </summary>
        private IEnumerator DestroyDelayed(GameObject window, float delay)
        {
            yield return new WaitForSecondsRealtime(delay);

            Destroy(window);
        }
    }
}
