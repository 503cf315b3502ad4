/*
 * Holds the tuning values for the currency-award animation as a ScriptableObject asset, grouped
 * into nested serializable sections. The sections cover the centre text and rotators, the flying
 * coins, and the explosion flash and smoke, plus overall fade times and three sound clips.
 * ExplodeAnimation reads the explosion section.
 */
using H.Common.Utils;
using UnityEngine;

namespace H.Internal.Windows.InGameWindows.CurrencyAddAnimation
{
    /// <summary>
    /// Instances are made from the editor's asset menu under SO, not through code.
    /// </summary>
    [CreateAssetMenu(fileName = "Currency animation parameters", menuName = "SO/Currency animation parameters")]
    public class CurrencyAnimationParameters : ScriptableObject
    {
        [System.Serializable]
        public class CenterParameters
        {
            [System.Serializable]
            public class Text
            {
                public float startScale = 0.2f;
                public float showTime = 0.75f;
                public DG.Tweening.Ease ease = DG.Tweening.Ease.OutElastic;
                public float afterShowDelay = 0.15f;
            }

            public Text text;
            public float rotatorsFadeInTime = 0.5f;
            public float rotatorsFadeOutTime = 1.5f;
        }

        [System.Serializable]
        public class CoinsParameters
        {
            /// <summary>
            /// Has no initializer, so it starts at the enum's default value until set on the asset.
            /// </summary>
            public DG.Tweening.Ease firstPathEase;
            public float maxDistance = 200;
            public float firstPathTime = 0.5f;
            public float firstPathMaxDelay = 0.3f;
            public float secondPathMinTime = 0.9f;
            public float secondPathMaxTime = 1f;
            public float secondPathMaxDelay = 1f;
        }

        [System.Serializable]
        public class ExplosionParameters
        {
            [System.Serializable]
            public class FlashParameters
            {
                /// <summary>
                /// ExplodeAnimation uses this as the duration of the flash's fade to clear. At the
                /// default of 0, the flash vanishes at once after flashColorOutTime.
                /// </summary>
                public float flashClearTime;
                /// <summary>
                /// ExplodeAnimation tweens the flash from zero scale up to this multiple of its
                /// normal size, over flashScaleTime.
                /// </summary>
                public float flashScale = 2f;
                public float flashScaleTime = 0.1f;
                public float flashColorOutTime = 0.05f;
            }

            [System.Serializable]
            public class SmokeParameters
            {
                public DG.Tweening.Ease scaleEase;
                public DG.Tweening.Ease disappearEase;

                /// <summary>
                /// The largest distance a smoke cloud drifts from the explosion centre, in world
                /// units.
                /// </summary>
                public float maxShift = 2;
                public float shiftTime = 0.5f;
                /// <summary>
                /// Shared by both the drift and the grow tween of every cloud, so the two start
                /// together.
                /// </summary>
                public float delay = 0.15f;
                /// <summary>
                /// Each cloud's final scale is chosen at random between endMinScale and
                /// endMaxScale, for example between 0.5 and 2 by default.
                /// </summary>
                public float endMinScale = 0.5f;
                public float endMaxScale = 2;
                public float scaleTime = 0.1f;
                public float disappearTime = 2;
                /// <summary>
                /// Each cloud's fade waits a random delay between these two bounds, which staggers
                /// when the clouds disappear.
                /// </summary>
                public float disappearMinDelay = 0.5f;
                public float disappearMaxDelay = 0.7f;
            }

            [Vector2MinMax(0, 1, ShowDebugValues = true)]
            public Vector2 positionPercentX;

            [Vector2MinMax(0, 1, ShowDebugValues = true)]
            public Vector2 positionPercentY;

            public float explosionInterval = 0.18f;

            public FlashParameters flash;
            public SmokeParameters smoke;
        }

        public CenterParameters center;
        public CoinsParameters coins;
        public ExplosionParameters explosion;

        public float fadeInTime = 0.5f;
        public float fadeOutTime = 1f;

        [Space(10)]
        public AudioClip coinAwardClip;
        public AudioClip explodeCoinsClip;
        public AudioClip coinCollectClip;

        /// <summary>
        /// Always returns null after logging a warning; usable instances only come from assets.
        /// </summary>
        public static CurrencyAnimationParameters Create()
        {
            Debug.LogWarning("Cant create parameters outside editor");
            return null;
        }
    }
}
