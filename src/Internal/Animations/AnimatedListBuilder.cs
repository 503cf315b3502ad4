/*
 * After a real-time delay, fires the same Animator trigger on each direct child in order, waiting
 * a fixed time between children.
 */
namespace H.Internal.Animations
{
    using UnityEngine;
    using System.Collections;

    public class AnimatedListBuilder : MonoBehaviour
    {
        [SerializeField] protected float buildingDelay;
        [SerializeField] protected float singleElementAnimationDelay;
        [SerializeField] protected string triggerName;

        private void Start()
        {
            StartCoroutine(PlayBuildingAnimations());
        }

        /// <summary>
        /// Children without an Animator are skipped and add no wait. The child count is read again
        /// on each loop, so children added during the waits are included.
        /// </summary>
        protected virtual IEnumerator PlayBuildingAnimations()
        {
            yield return new WaitForSecondsRealtime(buildingDelay);

            for (int i = 0; i < transform.childCount; i++)
            {
                Animator animator = transform.GetChild(i)
                    .GetComponent<Animator>();

                if(animator != null)
                {
                    animator.SetTrigger(triggerName);
                    yield return new WaitForSecondsRealtime(singleElementAnimationDelay);
                }
            }
        }
    }
}
