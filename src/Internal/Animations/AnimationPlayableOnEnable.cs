/*
 * Each time the object is enabled, it fires an Animator trigger and sets a bool to true, either at
 * once or after a real-time delay.
 */
namespace H.Internal.Animations
{
    using UnityEngine;
    using System.Collections;

    [RequireComponent(typeof(Animator))]
    public class AnimationPlayableOnEnable : MonoBehaviour
    {
        [SerializeField] private string triggerName;
        [SerializeField] private string flagName;
        [SerializeField] private float delay;

        /// <summary>
        /// A delay of zero or less acts at once; otherwise a coroutine waits in real time.
        /// </summary>
        private void OnEnable()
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

        /// <summary>
        /// Each of the two parameters is set only when its name is filled in, so either one can be
        /// left empty.
        /// </summary>
        private void SetTrigger()
        {
            Animator animator = this.GetComponent<Animator>();

            if (!string.IsNullOrEmpty(triggerName))
            {
                animator.SetTrigger(this.triggerName);
            }

            if (!string.IsNullOrEmpty(flagName))
            {
                animator.SetBool(this.flagName, true);
            }
        }
    }
}
