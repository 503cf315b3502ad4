/*
 * Mirrors the scroll-rect visibility reported by the base class into an Animator bool, on an
 * assigned Animator or on one taken from this object.
 */
namespace H.Internal.Animations
{
    using UnityEngine;

    public class AnimationPlayableOnVisibleInScrollRect : VisibleInScrollRect
    {
        [SerializeField] private Animator animator;
        [SerializeField] private string flagName;

        /// <summary>
        /// Falls back to this object's Animator when none is assigned; the base Awake runs this
        /// before visibility is first checked.
        /// </summary>
        protected override void OnAwake()
        {
            if (animator == null)
            {
                animator = this.GetComponent<Animator>();
            }
        }

        public override void SetVisibleState(bool isVisible)
        {
            base.SetVisibleState(isVisible);

            this.animator.SetBool(this.flagName, isVisible);
        }

        /// <summary>
        /// Jumps straight to the VisibleIdle state without playing a transition.
        /// </summary>
        public void ForceVisibleState()
        {
            this.animator.Play("VisibleIdle");
        }
    }
}
