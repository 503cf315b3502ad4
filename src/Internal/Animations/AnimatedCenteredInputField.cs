/*
 * Drives an input field's focus animation: a pointer click sets the configured Animator bool and
 * fades the placeholder out, and ending the edit clears the bool and fades it back in. Start also
 * switches the Animator to a minimal-resolution idle state when the resolution helper reports the
 * screen is below its minimum.
 */
using DG.Tweening;
using H.Internal.Resolutions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace H.Internal.Animations
{
    [RequireComponent(typeof(InputField))]
    public class AnimatedCenteredInputField : MonoBehaviour, IPointerClickHandler
    {
        [SerializeField] private Animator targetAnimator;
        [SerializeField] private string flagName;
        [SerializeField] private Text placeholderText;
        [SerializeField] private float placeholderTextAnimationTime;

        /// <summary>
        /// Set by the start animation and cleared by the end animation, so a click while already
        /// focused, or an end-edit while not, does nothing.
        /// </summary>
        private bool isFocused;

        private void Start()
        {
            var inputField = GetComponent<InputField>();
            // Ending an edit is what reverses the click-triggered animation, so this listener is
            // the counterpart of OnPointerClick.
            inputField.onEndEdit.AddListener(OnEndEditField);

            if (ResolutionHelper.IsUnderMinimalResolution())
            {
                targetAnimator.SetBool("isMinResolution", ResolutionHelper.IsUnderMinimalResolution());
                targetAnimator.Play("IdleMinRes");
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            var inputField = GetComponent<InputField>();
            if (!isFocused)
            {
                PlayStartEditAnimation(inputField);
            }
        }

        private void OnEndEditField(string value)
        {
            var inputField = GetComponent<InputField>();
            if (isFocused)
            {
                PlayEndEditAnimation(inputField);
            }
        }

        private void PlayStartEditAnimation(InputField inputField)
        {
            isFocused = true;
            // With raycasts off on this object's Graphic, clicks stop reaching it while editing;
            // the end animation turns them back on.
            GetComponent<Graphic>().raycastTarget = false;
            targetAnimator.SetBool(flagName, true);
            placeholderText.DOFade(0f, placeholderTextAnimationTime);
        }

        private void PlayEndEditAnimation(InputField inputField)
        {
            isFocused = false;
            GetComponent<Graphic>().raycastTarget = true;
            targetAnimator.SetBool(flagName, false);
            placeholderText.DOFade(1f, placeholderTextAnimationTime);
        }
    }
}
