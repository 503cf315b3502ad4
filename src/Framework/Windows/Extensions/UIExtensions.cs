/*
 * Extension helpers for uGUI: one swaps a colour's alpha, two animate a Text's contents, and one
 * tests whether two RectTransforms overlap. The animations run as coroutines on the Text itself
 * and first stop every coroutine on that component, so a new call cancels one still running. An
 * inactive object cannot start a coroutine, so it gets the final text at once, as does a time of
 * zero or less.
 */
namespace H.Framework.Windows.Extensions
{
    using System.Collections;
    using UnityEngine;
    using UnityEngine.UI;

    public static class UIExtensions
    {
        /// <summary>
        /// The colour with its alpha replaced.
        /// </summary>
        public static Color MixAlphaAndColor(this Color color, float alpha)
        {
            return new Color(color.r, color.g, color.b, alpha);
        }

        /// <summary>
        /// Types the text in letter by letter over the given time, on unscaled time.
        /// </summary>
        public static void AnimateText(this Text textField, string target, float time)
        {
            textField.StopAllCoroutines();
            if (!textField.gameObject.activeInHierarchy || time <= 0f)
            {
                textField.text = target;
                return;
            }

            textField.StartCoroutine(TypeText(textField, target ?? string.Empty, time));
        }

        private static IEnumerator TypeText(Text textField, string target, float time)
        {
            for (float passed = 0f; passed < time; passed += Time.unscaledDeltaTime)
            {
                // Shows the share of letters matching the share of time passed, e.g. 5 letters,
                // time 1, passed 0.5 gives Substring(0, 2); passed stays below time, so the length
                // never exceeds the target's.
                textField.text = target.Substring(0, (int)(target.Length * passed / time));
                yield return null;
            }

            textField.text = target;
        }

        /// <summary>
        /// Counts the shown number up or down to the value over the given time, on unscaled time.
        /// </summary>
        public static void AnimateNumericValue(this Text textField, long value, float time)
        {
            long start;
            // Text that does not parse leaves start at 0, so the count begins from zero.
            long.TryParse(textField.text, out start);
            textField.StopAllCoroutines();
            if (!textField.gameObject.activeInHierarchy || time <= 0f)
            {
                textField.text = value.ToString();
                return;
            }

            textField.StartCoroutine(CountTo(textField, start, value, time));
        }

        private static IEnumerator CountTo(Text textField, long start, long value, float time)
        {
            for (float passed = 0f; passed < time; passed += Time.unscaledDeltaTime)
            {
                // Lerp works in float, so large values are rounded in between; the line after the
                // loop sets the exact value.
                textField.text = ((long)Mathf.Lerp(start, value, passed / time)).ToString();
                yield return null;
            }

            textField.text = value.ToString();
        }

        /// <summary>
        /// Whether the two rectangles overlap on screen.
        /// </summary>
        public static bool IsVisibleOnOther(this RectTransform rectTransform, RectTransform other)
        {
            Vector2 offset = rectTransform.position - other.position;
            // Overlap means both axes have centres closer than the summed half-sizes, e.g. two
            // 100-wide rects 80 apart: 80 < 100.
            Vector2 reach = HalfSize(rectTransform) + HalfSize(other);
            return Mathf.Abs(offset.x) < reach.x && Mathf.Abs(offset.y) < reach.y;
        }

        private static Vector2 HalfSize(RectTransform rectTransform)
        {
            // lossyScale includes the parents' scale, giving a size in the same world units as
            // position.
            Vector3 scale = rectTransform.lossyScale;
            return new Vector2(rectTransform.rect.width * scale.x / 2f, rectTransform.rect.height * scale.y / 2f);
        }
    }
}
