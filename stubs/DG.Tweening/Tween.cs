// Stand-in for DOTween's Tween, Tweener and TweenCallback (DG.Tweening; DOTween can't be had
// here): an animation that waits its delay, then moves its value over simulated time with its
// ease, firing OnUpdate and OnComplete. DG.Tweening.Core.TweenManager advances the top-level ones
// each frame; a Sequence advances those nested in it.
namespace DG.Tweening
{
    using System;
    using DG.Tweening.Core;
    using UnityEngine;

    /// <summary>A tween's OnUpdate or OnComplete callback.</summary>
    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal object target;
        internal Ease ease;
        internal float delay;

        /// <summary>Set by SetUpdate(true): plays on unscaled time.</summary>
        internal bool isIndependentUpdate;

        internal TweenCallback onUpdate;
        internal TweenCallback onComplete;

        /// <summary>False once killed or completed.</summary>
        internal bool isActive = true;

        /// <summary>Set at the first update after the delay, when the start value is read.</summary>
        internal bool isStarted;

        /// <summary>The sequence this tween is nested in, which then plays it; null for a top-level tween.</summary>
        internal Sequence sequenceParent;

        /// <summary>Where a nested tween begins on its sequence's timeline.</summary>
        internal float sequencePosition;

        /// <summary>Time a top-level tween has played, its delay included.</summary>
        internal float elapsed;

        internal Tween(object target, Ease ease)
        {
            this.target = target;
            this.ease = ease;
        }

        /// <summary>Length in seconds, without the delay.</summary>
        internal abstract float Length { get; }

        /// <summary>True when the target has been destroyed or was never there, as safe mode kills such tweens.</summary>
        internal virtual bool IsTargetLost
        {
            get { return false; }
        }

        /// <summary>The tween's duration in seconds, without its delay.</summary>
        public float Duration()
        {
            return this.Length;
        }

        /// <summary>Stops the tween; with complete, it first jumps to its end and fires OnComplete.</summary>
        public void Kill(bool complete)
        {
            if (!this.isActive)
            {
                return;
            }

            if (complete)
            {
                this.GoTo(this.delay + this.Length);
            }

            this.isActive = false;
        }

        /// <summary>Reads the start value.</summary>
        internal virtual void Startup()
        {
        }

        /// <summary>Shows the tween at an eased progress (0 is the start, 1 the end).</summary>
        internal abstract void Render(float easedProgress);

        /// <summary>Plays the tween to the given time since it began, its delay included.</summary>
        internal void GoTo(float time)
        {
            float playTime = time - this.delay;
            if (!this.isActive || playTime < 0f)
            {
                return;
            }

            if (!this.isStarted)
            {
                this.isStarted = true;
                this.Startup();
            }

            float length = this.Length;
            bool isComplete = playTime >= length;
            this.Render(isComplete ? 1f : EaseCurve.Evaluate(this.ease, playTime / length));
            Invoke(this.onUpdate);
            if (isComplete && this.isActive)
            {
                this.isActive = false;
                Invoke(this.onComplete);
            }
        }

        /// <summary>Runs a callback; an error in it is logged and the tween goes on, as DOTween's safe mode does.</summary>
        private static void Invoke(TweenCallback callback)
        {
            if (callback == null)
            {
                return;
            }

            try
            {
                callback();
            }
            catch (Exception e)
            {
                Debug.LogWarning("DOTween: an error inside a tween callback was caught: " + e);
            }
        }
    }

    /// <summary>A tween of one value of one target, made by the DO… shortcuts.</summary>
    public class Tweener : Tween
    {
        private readonly float duration;

        /// <summary>Reads the start value and returns what shows the value at an eased progress.</summary>
        private readonly Func<Action<float>> startup;

        private Action<float> render;

        internal Tweener(object target, float duration, Func<Action<float>> startup)
            : base(target, Ease.OutQuad)
        {
            this.duration = Math.Max(0f, duration);
            this.startup = startup;
        }

        internal override float Length
        {
            get { return this.duration; }
        }

        internal override bool IsTargetLost
        {
            get { return this.target == null || (this.target is UnityEngine.Object unityObject && unityObject == null); }
        }

        internal override void Startup()
        {
            this.render = this.startup();
        }

        internal override void Render(float easedProgress)
        {
            this.render(easedProgress);
        }
    }
}
