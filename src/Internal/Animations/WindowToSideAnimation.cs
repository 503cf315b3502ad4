/*
 * Slides a window horizontally by its own width. Show places it one width away on the side
 * opposite the configured direction and, after showDelay, eases it back to the anchored origin
 * with an overshoot. Hide moves it one width toward the configured direction. With Normal both
 * offsets are zero, so the window just moves to its origin. Each method first kills tweens on the
 * transform so a show and a hide don't run together, and returns the new tween's length on
 * unscaled time.
 */
using DG.Tweening;
using H.Framework.Windows;
using UnityEngine;

namespace H.Internal.Animations
{
    public class WindowToSideAnimation : IWindowAnimation
    {
        public enum Direction 
        { 
            Normal,
            ToLeft,
            ToRight,
        }

        private Direction direction;
        private float showDelay, time;
        private RectTransform windowTransform;

        public WindowToSideAnimation(Direction direction, float showDelay, float time, RectTransform windowTransform)
        {
            this.direction = direction;
            this.showDelay = showDelay;
            this.time = time;
            this.windowTransform = windowTransform;
        }

        public float Show()
        {
            SetAnimatorStatus(false);

            // Example: with ToLeft the window starts at plus one width and slides left into place,
            // and Hide then sends it to minus one width, continuing leftward.
            var oppositeDirection = Direction.Normal;
            switch (direction)
            {
                case Direction.ToLeft:
                    oppositeDirection = Direction.ToRight;
                    break;
                case Direction.ToRight:
                    oppositeDirection = Direction.ToLeft;
                    break;
            }

            var movementAmount = GetMovementAmount(oppositeDirection);
            windowTransform.anchoredPosition = movementAmount;

            DOTween.Kill(windowTransform);
            var sequence = windowTransform.DOAnchorPos(Vector2.zero, time).SetEase(Ease.OutBack).SetDelay(showDelay).SetUpdate(true);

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
            var movementAmount = GetMovementAmount(direction);

            DOTween.Kill(windowTransform);
            var sequence = windowTransform.DOAnchorPos(movementAmount, time).SetUpdate(true);
            // The overshooting ease is used only when the hide starts exactly at the origin; an
            // interrupted show hides with the default ease.
            if (Equals(windowTransform.anchoredPosition, Vector2.zero))
            {
                sequence.SetEase(Ease.InBack);
            }
            
            return sequence.Duration();
        }

        private Vector2 GetMovementAmount(Direction direction)
        {
            float horizontalPosition = 0;
            switch (direction)
            {
                case Direction.ToLeft:
                    // sizeDelta.x equals the width only when the anchors don't stretch
                    // horizontally.
                    horizontalPosition = -windowTransform.sizeDelta.x;
                    break;
                case Direction.ToRight:
                    horizontalPosition = windowTransform.sizeDelta.x;
                    break;
            }

            // The Vector3 converts implicitly to the Vector2 return type, dropping z.
            return new Vector3(horizontalPosition, 0);
        }
    }
}
