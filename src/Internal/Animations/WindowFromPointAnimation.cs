/*
 * Pops a window out from the pointer position. Show records that point, places the window there at
 * zero scale turned back half a turn, then after showDelay moves it to the parent's origin, scales
 * it to the resolution helper's identity scale and spins it forward. Hide moves it back to the
 * recorded point while shrinking to zero and adding another half turn. The window's Animator is
 * off while the show plays and is re-enabled when it completes. Each method returns its sequence's
 * duration.
 */
using DG.Tweening;
using H.Framework.Windows;
using H.Internal.Resolutions;
using UnityEngine;

namespace H.Internal.Animations
{
    public class WindowFromPointAnimation : IWindowAnimation
    {
        private readonly RectTransform windowTransform;
        private readonly float duration;
        private readonly float showDelay;
        private readonly float hideDelay;

        private Vector2 startingPoint;

        public WindowFromPointAnimation(RectTransform windowTransform, float duration, float showDelay, float hideDelay)
        {
            this.windowTransform = windowTransform;
            this.duration = duration;
            this.showDelay = showDelay;
            this.hideDelay = hideDelay;
        }

        public float Show()
        {
            // The tap or mouse position becomes the start point in the parent's space, where
            // anchoredPosition lies; a null camera treats the canvas as screen-space overlay.
            RectTransformUtility.ScreenPointToLocalPointInRectangle((RectTransform)windowTransform.parent,
                new Vector2(Input.mousePosition.x, Input.mousePosition.y), null, out startingPoint);

            SetAnimatorStatus(false);

            windowTransform.anchoredPosition = startingPoint;
            windowTransform.localScale = Vector3.zero;
            // Starting at -180 and adding 180 during the show ends at zero rotation; the spin
            // takes three quarters of the move time, so it settles before the move finishes.
            windowTransform.localRotation = Quaternion.Euler(0, 0, -180);

            var sequence = DOTween.Sequence();
            sequence
                .SetUpdate(true)
                .SetDelay(showDelay)
                .Append(windowTransform.DOLocalMove(Vector3.zero, duration).SetEase(Ease.OutBack))
                .Join(windowTransform.DOScale(ResolutionHelper.GetCurrentIdentityScalingVector(), duration).SetEase(Ease.OutBack))
                .Join(windowTransform.DOLocalRotate(new Vector3(0, 0, 180), duration * 0.75f, RotateMode.LocalAxisAdd))
                .OnComplete(() => SetAnimatorStatus(true));

            return sequence.Duration();
        }

        private void SetAnimatorStatus(bool isActive)
        {
            var animator = windowTransform.GetComponent<Animator>();
            if (animator)
            {
                animator.enabled = isActive;
            }
        }

        public float Hide()
        {
            var sequence = DOTween.Sequence();
            sequence
                .SetUpdate(true)
                .SetDelay(hideDelay)
                .Append(windowTransform.DOAnchorPos(startingPoint, duration))
                .Join(windowTransform.DOScale(Vector3.zero, duration))
                .Join(windowTransform.DOLocalRotate(new Vector3(0, 0, 180), duration, RotateMode.LocalAxisAdd));

            return sequence.Duration();
        }
    }
}
