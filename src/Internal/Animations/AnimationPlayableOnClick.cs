/*
 * Plays tap-down and tap-up sounds around a pointer click and fires an Animator trigger on every
 * click.
 */
namespace H.Internal.Animations
{
    using UnityEngine;
    using UnityEngine.EventSystems;
    using H.Common;

    [RequireComponent(typeof(Animator))]
    public class AnimationPlayableOnClick : MonoBehaviour, IPointerDownHandler, IPointerClickHandler
    {
        [SerializeField] private string triggerName;
        [SerializeField] private bool playSound = true;
        private int lastSoundId;

        public void OnPointerDown(PointerEventData eventData)
        {
            if (playSound)
            {
                lastSoundId = HCommon.Audio.PlayTapDown();
            }
        }

        /// <summary>
        /// The tap-up call uses the id from the most recent press.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            Animator animator = this.GetComponent<Animator>();

            if (playSound)
            {
                HCommon.Audio.PlayTapUp(lastSoundId);
            }

            animator.SetTrigger(this.triggerName);
        }
    }
}
