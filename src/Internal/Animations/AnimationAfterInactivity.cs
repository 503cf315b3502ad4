/*
 * Fires an Animator trigger after the primary mouse button has stayed up for a set number of
 * real-time seconds, then fires it again every such span for as long as the button stays up.
 */
namespace H.Internal.Animations
{
    using UnityEngine;

    [RequireComponent(typeof(Animator))]
    public class AnimationAfterInactivity : MonoBehaviour
    {
        private Animator animator;
        [SerializeField] private string triggerName;
        [SerializeField] private float inactivitySeconds;
        private float secondsToPlayNextAnimation;

        public void Awake()
        {
            this.animator = this.GetComponent<Animator>();
            this.ResetTimer();
        }

        /// <summary>
        /// Holding the button keeps the countdown reset each frame. For example, with
        /// inactivitySeconds 5, the trigger fires about five seconds after release and then every
        /// five seconds.
        /// </summary>
        private void LateUpdate()
        {
            if (Input.GetMouseButton(0))
            {
                ResetTimer();
            }
            else
            {
                this.secondsToPlayNextAnimation -= Time.unscaledDeltaTime;
                if (this.secondsToPlayNextAnimation <= 0)
                {
                    this.ResetTimer();
                    this.PlayAnimation();
                }
            }
        }

        private void ResetTimer()
        {
            this.secondsToPlayNextAnimation = inactivitySeconds;
        }

        private void PlayAnimation()
        {
            this.animator.SetTrigger(this.triggerName);
        }
    }
}
