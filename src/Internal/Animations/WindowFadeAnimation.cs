/*
 * Fades a window's CanvasGroup alpha in from zero or out from its current value on unscaled time,
 * returning the tween's length.
 */
using DG.Tweening;
using UnityEngine;

namespace H.Internal.Animations
{
    public class WindowFadeAnimation : Framework.Windows.IWindowAnimation
    {
        private CanvasGroup canvasGroup;
        private float animationTime;

        public WindowFadeAnimation(CanvasGroup canvasGroup, float animationTime)
        {
            this.canvasGroup = canvasGroup;
            this.animationTime = animationTime;
        }

        public float Show()
        {
            canvasGroup.interactable = true;
            // Starting from zero makes each show a full fade even after an interrupted hide.
            canvasGroup.alpha = 0;
            return canvasGroup.DOFade(1, animationTime).SetUpdate(true).Duration();
        }

        public float Hide()
        {
            // Input is blocked as soon as the hide begins, not when the fade ends.
            canvasGroup.interactable = false;
            return canvasGroup.DOFade(0, animationTime).SetUpdate(true).Duration();
        }
    }
}
