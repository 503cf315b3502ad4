// Stand-in for DOTween's static DOTween class (DG.Tweening; DOTween can't be had here): setup,
// sequences, and killing or querying tweens by target.
namespace DG.Tweening
{
    using DG.Tweening.Core;

    public static class DOTween
    {
        /// <summary>
        /// Creates the runner. The stand-in's settings are fixed (tweens whose target is gone are
        /// killed, as in safe mode), so the options, which the game leaves null, are not kept.
        /// </summary>
        public static void Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null)
        {
            TweenManager.EnsureRunner();
        }

        /// <summary>A new empty sequence, which starts playing at the next update.</summary>
        public static Sequence Sequence()
        {
            return TweenManager.Add(new Sequence());
        }

        /// <summary>Kills the tweens of the target, without completing them; returns how many.</summary>
        public static int Kill(object targetOrId)
        {
            return TweenManager.Kill(targetOrId, false);
        }

        public static bool IsTweening(object targetOrId)
        {
            return TweenManager.IsTweening(targetOrId);
        }
    }
}
