/*
 * Sets an Animator integer parameter once at start to a random value from the inclusive range
 * minRange to maxRange.
 */
namespace H.Internal.Animations
{
    using UnityEngine;

    [RequireComponent(typeof(Animator))]
    public class AnimationNumberRandomizer : MonoBehaviour
    {
        [SerializeField] private string fieldName;
        [SerializeField] private int minRange;
        [SerializeField] private int maxRange;

        private void Start()
        {
            var animator = this.GetComponent<Animator>();

            // Adds 1 because the int form of Random.Range excludes its upper bound. For example,
            // min 1 and max 3 give 1, 2 or 3.
            animator.SetInteger(this.fieldName, Random.Range(this.minRange, this.maxRange + 1));
        }
    }
}
