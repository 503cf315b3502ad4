/*
 * A press-and-hold animation for items inside a draggable scroll rect. The press effect is held
 * back briefly, so a press that starts a drag does not light up the item. A quick tap still shows
 * a short flash.
 */
namespace H.Internal.Animations
{
    using UnityEngine;
    using UnityEngine.UI;
    using UnityEngine.EventSystems;
    using System.Collections;
    using H.Framework.Windows.UIHelpers;

    [RequireComponent(typeof(Animator))]
    public class ListAnimationPlayableOnHold : AnimationPlayableOnHold
    {
        /// <summary>
        /// Applied only when a DraggableScrollRect parent exists; zero or less makes presses act at
        /// once.
        /// </summary>
        [SerializeField] private float delay = 0.12f;
        DraggableScrollRect parentScrollRect;
        Coroutine delayedCoroutine = null;

        protected override void OnAwake()
        {
            base.OnAwake();
            this.parentScrollRect = GetComponentInParent<DraggableScrollRect>();
        }

        /// <summary>
        /// Under a scroll rect, the press effect waits so that a drag starting during the delay can
        /// cancel it.
        /// </summary>
        public override void OnPointerDown(PointerEventData eventData)
        {
            if (this.parentScrollRect != null && this.delay > 0)
            {
                delayedCoroutine = StartCoroutine(EnableAnimationWithDelay(this.delay));
            }
            else
            {
                EnableAnimation();
            }
        }

        /// <summary>
        /// Counts in scaled game time, unlike the real-time waits elsewhere. It checks each frame
        /// for a drag and clears the stored handle on either exit, so OnPointerUp can tell whether
        /// it is still pending.
        /// </summary>
        IEnumerator EnableAnimationWithDelay(float delay)
        {
            float timeToFinish = Time.time + delay;
            while (Time.time < timeToFinish)
            {
                if (parentScrollRect.IsDragged)
                {
                    this.delayedCoroutine = null;
                    yield break;
                }
                yield return null;
            }

            EnableAnimation();
            this.delayedCoroutine = null;
        }

        /// <summary>
        /// If the delay is still pending, it is stopped. A drag clears the flag; otherwise a tap
        /// that beat the delay gets a brief on-then-off flash. Otherwise it is a normal release.
        /// </summary>
        public override void OnPointerUp(PointerEventData eventData)
        {
            if (this.delayedCoroutine != null)
            {
                StopCoroutine(this.delayedCoroutine);
                if (parentScrollRect.IsDragged)
                {
                    DisableAnimation();
                }
                else
                {
                    EnableAnimation();
                    StartCoroutine(DisableAnimationAfterDelay());
                }
            }
            else
            {
                DisableAnimation();
            }
        }

        /// <summary>
        /// Keeps the flag on for 0.05 real-time seconds so the tap flash is visible.
        /// </summary>
        IEnumerator DisableAnimationAfterDelay()
        {
            yield return new WaitForSecondsRealtime(0.05f);
            DisableAnimation();
        }   

        
    }
}
