// Stand-in for DOTween's tween manager and its hidden "[DOTween]" component (DG.Tweening.Core;
// DOTween can't be had here): the live top-level tweens, advanced once a frame by a runner that
// DontDestroyOnLoad keeps, on scaled or unscaled simulated time.
namespace DG.Tweening.Core
{
    using System.Collections.Generic;
    using UnityEngine;

    internal static class TweenManager
    {
        /// <summary>The top-level tweens, in the order they were made; nested ones are their sequence's.</summary>
        private static readonly List<Tween> tweens = new List<Tween>();

        private static TweenRunner runner;

        static TweenManager()
        {
            Engine.Resetting += Reset;
        }

        internal static TweenRunner Runner
        {
            get { return runner; }
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            EnsureRunner();
            tweens.Add(tween);
            return tween;
        }

        internal static void Remove(Tween tween)
        {
            tweens.Remove(tween);
        }

        /// <summary>Creates the runner on first use, and again if it was destroyed.</summary>
        internal static void EnsureRunner()
        {
            if (runner == null)
            {
                var runnerObject = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(runnerObject);
                runner = runnerObject.AddComponent<TweenRunner>();
            }
        }

        /// <summary>Kills the live top-level tweens of the target (nested ones are left to their sequence).</summary>
        internal static int Kill(object target, bool complete)
        {
            int killed = 0;
            foreach (Tween tween in tweens.ToArray())
            {
                if (tween.isActive && tween.sequenceParent == null && ReferenceEquals(tween.target, target))
                {
                    tween.Kill(complete);
                    killed++;
                }
            }

            return killed;
        }

        /// <summary>True while a top-level tween of the target is alive, in its delay too.</summary>
        internal static bool IsTweening(object target)
        {
            foreach (Tween tween in tweens)
            {
                if (tween.isActive && tween.sequenceParent == null && ReferenceEquals(tween.target, target))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Advances each live top-level tween by this frame's time; a tween made during this pass
        /// waits for the next frame. A tween whose target is gone is killed.
        /// </summary>
        internal static void Update()
        {
            foreach (Tween tween in tweens.ToArray())
            {
                if (!tween.isActive || tween.sequenceParent != null)
                {
                    continue;
                }

                if (tween.IsTargetLost)
                {
                    tween.isActive = false;
                    continue;
                }

                tween.elapsed += tween.isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime;
                tween.GoTo(tween.elapsed);
            }

            tweens.RemoveAll(tween => !tween.isActive || tween.sequenceParent != null);
        }

        /// <summary>Between tests: every tween is dropped and the next one makes a new runner.</summary>
        private static void Reset()
        {
            foreach (Tween tween in tweens)
            {
                tween.isActive = false;
            }

            tweens.Clear();
            runner = null;
        }
    }

    /// <summary>The component on "[DOTween]" that advances the tweens in its Update.</summary>
    internal sealed class TweenRunner : MonoBehaviour
    {
        private void Update()
        {
            if (TweenManager.Runner != this)
            {
                // A runner left over from before a reset.
                Destroy(this.gameObject);
                return;
            }

            TweenManager.Update();
        }
    }
}
