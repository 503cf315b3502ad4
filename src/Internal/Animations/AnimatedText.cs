/*
 * Plays a text-reveal animation on a UI Text through the AnimateText extension, either once at
 * start from the text set in the scene or on request.
 */
namespace H.Internal.Animations
{
    using System.Collections;
    using UnityEngine;
    using UnityEngine.UI;
    using H.Framework.Windows.Extensions;

    public class AnimatedText : MonoBehaviour
    {
        [SerializeField] private Text textField;
        [SerializeField] private bool shouldAnimateOnStart;
        [SerializeField] private float delay;
        [SerializeField] private float time;

        /// <summary>
        /// Saves the text, blanks the field, waits the delay in real time, then animates back
        /// toward the saved value.
        /// </summary>
        private IEnumerator Start()
        {
            if (!shouldAnimateOnStart) yield break;

            string targetValue = this.textField.text;
            this.textField.text = string.Empty;
            yield return new WaitForSecondsRealtime(delay);
            this.textField.AnimateText(targetValue, time);
        }

        /// <summary>
        /// Animates toward the text the field already holds.
        /// </summary>
        public void AnimateText()
        {
            string currentValue = this.textField.text;

            this.textField.AnimateText(currentValue, time);
        }
    }
}
