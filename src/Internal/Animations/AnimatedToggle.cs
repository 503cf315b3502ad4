/*
 * Drives an Animator bool from a Toggle's state: it sets the bool silently at start, and on each
 * OnClick call it also plays an on or off sound effect.
 */
namespace H.Internal.Animations
{
    using UnityEngine;
    using UnityEngine.UI;
    using H.Common;

    [RequireComponent(typeof(Animator))]
    [RequireComponent(typeof(Toggle))]
    public class AnimatedToggle : MonoBehaviour
    {
        /// <summary>
        /// Syncs the animation to the toggle's starting state with no sound.
        /// </summary>
        private void Start()
        {
            Toggle toggle = this.GetComponent<Toggle>();
            PlayChangeAnimation(toggle.isOn, false);
        }

        public void OnClick(bool isEnabled)
        {
            PlayChangeAnimation(isEnabled, true);
        }

        private void PlayChangeAnimation(bool isEnabled, bool shouldPlayAudio)
        {
            Animator animator = this.GetComponent<Animator>();

            animator.SetBool("isEnabled", isEnabled);

            if (shouldPlayAudio)
            {
                HCommon.Audio.PlaySFX(isEnabled ? SFXType.ToggleOn : SFXType.ToggleOff);
            }
        }
    }
}
