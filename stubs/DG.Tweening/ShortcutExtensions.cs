// Stand-in for DOTween's shortcut extensions (DG.Tweening, with its UI, Sprite and Audio modules;
// DOTween can't be had here): the DO… methods that make a tween of one value of a component or
// material, and DOKill. Each tween reads its start value when it starts, after its delay.
namespace DG.Tweening
{
    using System;
    using DG.Tweening.Core;
    using UnityEngine;
    using UnityEngine.UI;

    public static class ShortcutExtensions
    {
        // Fades: only the alpha moves; the colour's other channels stay as they are each frame.

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return To(target, duration, () =>
            {
                float start = target.color.a;
                return e => target.color = WithAlpha(target.color, Lerp(start, endValue, e));
            });
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return To(target, duration, () =>
            {
                float start = target.alpha;
                return e => target.alpha = Lerp(start, endValue, e);
            });
        }

        public static Tweener DOFade(this AudioSource target, float endValue, float duration)
        {
            return To(target, duration, () =>
            {
                float start = target.volume;
                return e => target.volume = Lerp(start, endValue, e);
            });
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return To(target, duration, () =>
            {
                Color start = target.color;
                return e => target.color = Lerp(start, endValue, e);
            });
        }

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            return To(target, duration, () =>
            {
                Color start = target.color;
                return e => target.color = Lerp(start, endValue, e);
            });
        }

        /// <summary>Tweens the camera's background colour.</summary>
        public static Tweener DOColor(this Camera target, Color endValue, float duration)
        {
            return To(target, duration, () =>
            {
                Color start = target.backgroundColor;
                return e => target.backgroundColor = Lerp(start, endValue, e);
            });
        }

        /// <summary>Tweens the material's colour property of that name.</summary>
        public static Tweener DOColor(this Material target, Color endValue, string property, float duration)
        {
            return To(target, duration, () =>
            {
                Color start = target.GetColor(property);
                return e => target.SetColor(property, Lerp(start, endValue, e));
            });
        }

        /// <summary>Tweens the fill amount towards endValue, kept within 0..1.</summary>
        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            float end = Math.Clamp(endValue, 0f, 1f);
            return To(target, duration, () =>
            {
                float start = target.fillAmount;
                return e => target.fillAmount = Lerp(start, end, e);
            });
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            return To(target, duration, () =>
            {
                Vector2 start = target.anchoredPosition;
                return e => target.anchoredPosition = new Vector2(Lerp(start.x, endValue.x, e), Lerp(start.y, endValue.y, e));
            });
        }

        /// <summary>Tweens the local scale.</summary>
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, duration, () =>
            {
                Vector3 start = target.localScale;
                return e => target.localScale = Lerp(start, endValue, e);
            });
        }

        /// <summary>Tweens the world position.</summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, duration, () =>
            {
                Vector3 start = target.position;
                return e => target.position = Lerp(start, endValue, e);
            });
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, duration, () =>
            {
                Vector3 start = target.localPosition;
                return e => target.localPosition = Lerp(start, endValue, e);
            });
        }

        /// <summary>Tweens only the local y; x and z stay as they are each frame.</summary>
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return To(target, duration, () =>
            {
                float start = target.localPosition.y;
                return e =>
                {
                    Vector3 current = target.localPosition;
                    target.localPosition = new Vector3(current.x, Lerp(start, endValue, e), current.z);
                };
            });
        }

        /// <summary>
        /// With LocalAxisAdd, turns the local rotation by endValue (Euler degrees, about the local
        /// axes) from where it starts, so 180 on z is half a turn whatever the start.
        /// </summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            return To(target, duration, () =>
            {
                Quaternion start = target.localRotation;
                return e => target.localRotation = start * Quaternion.Euler(endValue.x * e, endValue.y * e, endValue.z * e);
            });
        }

        /// <summary>
        /// Pushes the local scale by punch and lets it swing back to the start like a spring: the
        /// offset swings between +punch and -punch, shrinking to nothing at the end. vibrato sets
        /// the swings per second (at least two half-swings in all).
        /// </summary>
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10)
        {
            int halfSwings = Math.Max(2, (int)(vibrato * duration));
            return To(target, duration, () =>
            {
                Vector3 start = target.localScale;
                return e =>
                {
                    float swing = MathF.Sin(MathF.PI * halfSwings * e) * (1f - e);
                    target.localScale = new Vector3(start.x + punch.x * swing, start.y + punch.y * swing, start.z + punch.z * swing);
                };
            });
        }

        /// <summary>Kills the target's tweens; with complete, each first jumps to its end and fires OnComplete.</summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            return TweenManager.Kill(target, complete);
        }

        public static int DOKill(this Material target, bool complete = false)
        {
            return TweenManager.Kill(target, complete);
        }

        private static Tweener To(object target, float duration, Func<Action<float>> startup)
        {
            return TweenManager.Add(new Tweener(target, duration, startup));
        }

        // Unclamped, so Back and Elastic eases can overshoot the end value.

        private static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * t;
        }

        private static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return new Vector3(Lerp(a.x, b.x, t), Lerp(a.y, b.y, t), Lerp(a.z, b.z, t));
        }

        private static Color Lerp(Color a, Color b, float t)
        {
            return new Color(Lerp(a.r, b.r, t), Lerp(a.g, b.g, t), Lerp(a.b, b.b, t), Lerp(a.a, b.a, t));
        }

        private static Color WithAlpha(Color color, float alpha)
        {
            return new Color(color.r, color.g, color.b, alpha);
        }
    }
}
