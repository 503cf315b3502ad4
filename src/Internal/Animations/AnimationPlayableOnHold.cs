/*
 * Holds an Animator bool true while the pointer is down and clears it on release, with tap sounds
 * on press and click. Subclasses change the press and release timing through virtual handlers and
 * the protected enable and disable helpers.
 */
namespace H.Internal.Animations
{
    using UnityEngine;
    using UnityEngine.EventSystems;
    using H.Common;

    [RequireComponent(typeof(Animator))]
    public class AnimationPlayableOnHold : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
    {
        private Animator animator;
        [SerializeField] private string flagName;
        [SerializeField] private bool playSound = true;
        private int lastSoundId;

        private void Awake()
        {
            OnAwake();
        }

        /// <summary>
        /// Hook for subclasses; an override must call the base to fill in the animator.
        /// </summary>
        protected virtual void OnAwake()
        {
            this.animator = this.GetComponent<Animator>();
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            EnableAnimation();
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
            DisableAnimation();
        }

        /// <summary>
        /// The tap-down sound plays only when the flag turns from false to true, so repeated calls
        /// while held stay silent.
        /// </summary>
        protected void EnableAnimation()
        {
            if (playSound && !this.animator.GetBool(this.flagName))
            {
                lastSoundId = HCommon.Audio.PlayTapDown();
            }

            this.animator.SetBool(this.flagName, true);
        }

        protected void DisableAnimation()
        {
            this.animator.SetBool(this.flagName, false);
        }

        /// <summary>
        /// Uses the id saved by the last tap-down sound. If the press made no sound, the id is the
        /// one from an earlier press.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (playSound)
            {
                HCommon.Audio.PlayTapUp(lastSoundId);
            }
        }
    }
}
