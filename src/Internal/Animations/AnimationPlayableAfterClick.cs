/*
 * Plays tap sounds on press and click, and on click latches an Animator bool to true, which this
 * component never clears.
 */
namespace H.Internal.Animations
{
    using UnityEngine;
    using UnityEngine.EventSystems;
    using H.Common;

    [RequireComponent(typeof(Animator))]
    public class AnimationPlayableAfterClick : MonoBehaviour, IPointerDownHandler, IPointerClickHandler
    {
        [SerializeField] private string flagName;
        [SerializeField] private bool playSound = true;
        /// <summary>
        /// Id returned by the tap-down sound, handed to PlayTapUp on the matching click.
        /// </summary>
        private int lastSoundId;

        public void OnPointerDown(PointerEventData eventData)
        {
            if (playSound)
            {
                lastSoundId = HCommon.Audio.PlayTapDown();
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            Animator animator = this.GetComponent<Animator>();

            // The tap-up sound plays only on the first click, while the flag is still false.
            if (playSound && !animator.GetBool(this.flagName))
            {
                HCommon.Audio.PlayTapUp(lastSoundId);
            }

            animator.SetBool(this.flagName, true);
        }
    }
}
