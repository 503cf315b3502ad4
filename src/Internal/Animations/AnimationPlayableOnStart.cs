/*
 * Fires an Animator trigger once at start, either at once or after a real-time delay.
 */
namespace H.Internal.Animations
{
    using System.Collections;
    using UnityEngine;

    [RequireComponent(typeof(Animator))]
    public class AnimationPlayableOnStart : MonoBehaviour
    {
        [SerializeField] private string triggerName;
        [SerializeField] private float delay;

        /// <summary>
        /// A delay of zero or less fires in the same frame.
        /// </summary>
        private void Start()
        {
            if (this.delay <= 0)
            {
                SetTrigger();
            }
            else
            {
                StartCoroutine(this.SetTriggerWithDelay(this.delay));
            }
        }

        private IEnumerator SetTriggerWithDelay(float delay)
        {
            yield return new WaitForSecondsRealtime(delay);
            SetTrigger();
        }

        private void SetTrigger()
        {
            Animator animator = this.GetComponent<Animator>();

            animator.SetTrigger(this.triggerName);
        }
    }
}
