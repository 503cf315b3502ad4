/*
 * Plays a window's show or hide through Animator triggers and returns the fixed duration given at
 * construction, because the trigger reports no length; with a null Animator it still returns that
 * duration.
 */
using UnityEngine;

namespace H.Internal.Animations
{
    public class WindowAnimatorAnimation : Framework.Windows.IWindowAnimation
    {
        private Animator animator;
        private float duration;

        public WindowAnimatorAnimation(Animator animator, float duration)
        {
            this.animator = animator;
            this.duration = duration;
        }

        public float Show()
        {
            if (animator != null)
            {
                animator.SetTrigger("Show");
            }

            return duration;
        }

        public float Hide()
        {
            if (animator != null)
            {
                animator.SetTrigger("Hide");
            }

            return duration;
        }
    }
}
