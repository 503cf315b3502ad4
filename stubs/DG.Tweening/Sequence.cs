// Stand-in for DOTween's Sequence (DG.Tweening; DOTween can't be had here): a tween made of
// tweens placed on a timeline by Append, Join and Insert, which it plays itself.
namespace DG.Tweening
{
    using System;
    using System.Collections.Generic;
    using DG.Tweening.Core;

    public sealed class Sequence : Tween
    {
        private readonly List<Tween> children = new List<Tween>();
        private float length;

        /// <summary>Where the last tween was placed; Join places the next one there too.</summary>
        private float lastPosition;

        /// <summary>A sequence eases its whole timeline, linearly unless SetEase says otherwise.</summary>
        internal Sequence()
            : base(null, Ease.Linear)
        {
        }

        internal override float Length
        {
            get { return this.length; }
        }

        /// <summary>Places the tween at the end of the timeline.</summary>
        public Sequence Append(Tween t)
        {
            return this.Insert(this.length, t);
        }

        /// <summary>Places the tween where the last one added begins.</summary>
        public Sequence Join(Tween t)
        {
            return this.Insert(this.lastPosition, t);
        }

        /// <summary>
        /// Places the tween at a time of the timeline; from then on the sequence plays it. Like
        /// DOTween, does nothing once the sequence has started or if the tween is nested already.
        /// </summary>
        public Sequence Insert(float atPosition, Tween t)
        {
            if (this.isStarted || !this.isActive || t == null || t == this || t.sequenceParent != null || !t.isActive)
            {
                return this;
            }

            TweenManager.Remove(t);
            t.sequenceParent = this;
            t.sequencePosition = atPosition;
            this.children.Add(t);
            this.lastPosition = atPosition;
            this.length = Math.Max(this.length, atPosition + t.delay + t.Length);
            return this;
        }

        internal override void Render(float easedProgress)
        {
            float position = easedProgress * this.length;
            foreach (Tween child in this.children)
            {
                if (!this.isActive)
                {
                    // A callback of an earlier child killed the sequence.
                    return;
                }

                if (child.isActive && child.IsTargetLost)
                {
                    child.isActive = false;
                }

                child.GoTo(position - child.sequencePosition);
            }
        }
    }
}
