/*
 * Mirrors an optional input field into this Text, optionally upper-cased. While enabled, it
 * repeatedly picks one random character and scales it along a curve using rich-text size tags,
 * with a real-time pause between runs.
 */
namespace H.Internal.Animations
{
    using System.Collections;
    using System.Globalization;
    using UnityEngine;
    using UnityEngine.UI;

    [RequireComponent(typeof(Text))]
    public class AnimatedTextCharacters : MonoBehaviour
    {
        [SerializeField] private float delayBetweenAnimations;
        [SerializeField] private AnimationCurve scaleCurve;

        [SerializeField] private InputField targetField;
        [SerializeField] private bool toUppercase = true;

        /// <summary>
        /// Taken from the required Text component in Awake, before OnEnable uses it.
        /// </summary>
        private Text textField;

        private void Awake()
        {
            this.textField = this.GetComponent<Text>();
        }

        private void OnEnable()
        {
            // Runs on each enable, as OnDisable removes the listener and stops the animation. The
            // coroutine's first step is a wait, so the text set up below is in place before any
            // animation reads it.
            StartCoroutine(this.PlayTextAnimation());

            if (targetField != null)
            {
                this.textField.text = this.targetField.text;
                this.targetField.onValueChanged.AddListener(OnChangeFieldValue);
            }

            if (toUppercase)
            {
                this.textField.text = this.textField.text.ToUpper(CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// Listener for the input field; it rewrites the shown text, so a running character
        /// animation is overwritten until its next frame.
        /// </summary>
        public void OnChangeFieldValue(string value)
        {
            this.textField.text = toUppercase ? value.ToUpper(CultureInfo.CurrentCulture) : value;
        }

        private IEnumerator PlayTextAnimation()
        {
            while (true)
            {
                yield return new WaitForSecondsRealtime(this.delayBetweenAnimations);

                yield return StartCoroutine(this.PlayCharacterAnimation());
            }
        }

        private IEnumerator PlayCharacterAnimation()
        {
            string textValue = this.targetField != null ? this.targetField.text : this.textField.text;

            if (toUppercase)
            {
                textValue = textValue.ToUpper(CultureInfo.CurrentCulture);
            }

            // Random.Range with ints excludes the upper bound. For empty text it returns 0, which
            // ends the run at once through the length check below.
            int characterIndex = Random.Range(0, textValue.Length);

            float currentTime = 0;
            // The length of one run is the time of the curve's last key.
            float animationTime = this.scaleCurve[this.scaleCurve.length - 1].time;

            while (currentTime < animationTime)
            {
                if (targetField != null)
                {
                    // The input field is read again every frame, so typing during a run is shown,
                    // and a run whose character has been removed or turned into a space stops.
                    textValue = toUppercase ? targetField.text.ToUpper(CultureInfo.CurrentCulture) : targetField.text;
                }

                if (characterIndex >= textValue.Length || char.IsWhiteSpace(textValue[characterIndex]))
                {
                    yield break;
                }

                currentTime = Mathf.Min(animationTime, currentTime + Time.unscaledDeltaTime);

                float characterSize = scaleCurve.Evaluate(currentTime) * this.textField.fontSize;
                // With index 2 of "HELLO", font size 20 and a curve value of 1.5, the text becomes
                // "HE<size=30>L</size>LO".
                this.textField.text = textValue.Substring(0, characterIndex)
                                + "<size=" + Mathf.Round(characterSize) + ">" + textValue[characterIndex] + "</size>" + textValue.Substring(characterIndex + 1);

                yield return null;
            }

            // Restores the plain text once the run has finished, so no size tag is left behind.
            this.textField.text = textValue;
        }

        void OnDisable()
        {
            // OnEnable starts the animation again, so it is not left running twice.
            StopAllCoroutines();
            if (targetField != null)
            {
                // Removes the listener that OnEnable added.
                this.targetField.onValueChanged.RemoveListener(OnChangeFieldValue);
            }
        }
    }
}
