// Stand-in for DOTween's ease functions (DG.Tweening; DOTween can't be had here): the curves of
// the Ease values, written from their usual definitions.
namespace DG.Tweening.Core
{
    using System;

    internal static class EaseCurve
    {
        /// <summary>DOTween's default overshoot of the Back eases and amplitude of the Elastic ones.</summary>
        private const float Overshoot = 1.70158f;

        /// <summary>DOTween's default Elastic period: 0.3 of the duration.</summary>
        private const float Period = 0.3f;

        private const float TwoPi = 2f * MathF.PI;

        /// <summary>Eased progress for the linear progress t (0..1); Back and Elastic leave 0..1 on the way.</summary>
        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InBack:
                    return t * t * ((Overshoot + 1f) * t - Overshoot);
                case Ease.OutBack:
                    t -= 1f;
                    return t * t * ((Overshoot + 1f) * t + Overshoot) + 1f;
                case Ease.OutElastic:
                    if (t <= 0f || t >= 1f)
                    {
                        return t <= 0f ? 0f : 1f;
                    }

                    // The phase shift makes the curve start at 0 with this amplitude.
                    float shift = Period / TwoPi * MathF.Asin(1f / Overshoot);
                    return Overshoot * MathF.Pow(2f, -10f * t) * MathF.Sin((t - shift) * TwoPi / Period) + 1f;
                default:
                    // OutQuad, DOTween's default ease.
                    return -t * (t - 2f);
            }
        }
    }
}
