// Stand-in for Unity's coroutines and yield instructions (Unity can't be had here): Coroutine,
// WaitForSeconds (scaled time), WaitForSecondsRealtime, WaitForEndOfFrame, WaitUntil, WaitWhile,
// nested routines and AsyncOperation, resumed by the stand-in engine's frame loop.
namespace UnityEngine
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return this.keepWaiting;
        }

        public void Reset()
        {
        }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private readonly float seconds;
        private float waitUntil = -1f;

        public WaitForSecondsRealtime(float time)
        {
            this.seconds = time;
        }

        /// <summary>The wait starts when the routine first yields it.</summary>
        public override bool keepWaiting
        {
            get
            {
                if (this.waitUntil < 0f)
                {
                    this.waitUntil = Time.realtimeSinceStartup + this.seconds;
                }

                if (Time.realtimeSinceStartup < this.waitUntil)
                {
                    return true;
                }

                this.waitUntil = -1f;
                return false;
            }
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate)
        {
            this.predicate = predicate;
        }

        public override bool keepWaiting
        {
            get { return !this.predicate(); }
        }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;

        public WaitWhile(Func<bool> predicate)
        {
            this.predicate = predicate;
        }

        public override bool keepWaiting
        {
            get { return this.predicate(); }
        }
    }

    /// <summary>
    /// Unity's AsyncOperation also has progress, allowSceneActivation, priority and a completed
    /// event; this stub keeps only isDone, which only Complete sets.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        /// <summary>The frame whose start loads the scene.</summary>
        internal int readyFrame;

        public bool isDone { get; private set; }

        internal void Complete()
        {
            this.isDone = true;
        }
    }

    /// <summary>
    /// A running routine: a stack of enumerators (a yielded IEnumerator runs nested) and what the
    /// top one waits on.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        private readonly MonoBehaviour owner;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        private object waitingOn;
        private int yieldFrame;
        private float resumeTime;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.stack.Push(routine);
        }

        internal bool IsDone { get; private set; }

        internal bool WaitsForEndOfFrame
        {
            get { return this.waitingOn is WaitForEndOfFrame; }
        }

        internal bool Runs(IEnumerator routine)
        {
            return this.stack.Contains(routine);
        }

        internal void Stop()
        {
            this.IsDone = true;
            this.stack.Clear();
            this.owner.coroutines.Remove(this);
        }

        /// <summary>
        /// Whether what the routine waits on has come; never in the frame in which it yielded,
        /// except for WaitForEndOfFrame.
        /// </summary>
        internal bool CanResume(bool endOfFrame)
        {
            if (this.IsDone || this.WaitsForEndOfFrame != endOfFrame)
            {
                return false;
            }

            if (endOfFrame)
            {
                return true;
            }

            if (Time.frameCount <= this.yieldFrame)
            {
                return false;
            }

            object wait = this.waitingOn;
            if (wait is WaitForSeconds)
            {
                return Time.time >= this.resumeTime;
            }

            if (wait is Coroutine)
            {
                return ((Coroutine)wait).IsDone;
            }

            if (wait is AsyncOperation)
            {
                return ((AsyncOperation)wait).isDone;
            }

            if (wait is CustomYieldInstruction)
            {
                return !((CustomYieldInstruction)wait).keepWaiting;
            }

            return true;
        }

        /// <summary>
        /// Runs the routine to its next yield; an exception ends it and is logged, as in Unity.
        /// </summary>
        internal void Step()
        {
            while (!this.IsDone)
            {
                if (this.stack.Count == 0)
                {
                    this.Stop();
                    return;
                }

                IEnumerator top = this.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Engine.LogException(e);
                    this.Stop();
                    return;
                }

                if (!moved)
                {
                    this.stack.Pop();
                    continue;
                }

                object current = top.Current;
                if (current is IEnumerator && !(current is CustomYieldInstruction))
                {
                    this.stack.Push((IEnumerator)current);
                    continue;
                }

                this.waitingOn = current;
                this.yieldFrame = Time.frameCount;
                if (current is WaitForSeconds)
                {
                    this.resumeTime = Time.time + ((WaitForSeconds)current).seconds;
                }

                if (current is CustomYieldInstruction && !((CustomYieldInstruction)current).keepWaiting)
                {
                    // A custom wait that is already over still resumes at the next frame.
                    this.waitingOn = null;
                }

                return;
            }
        }
    }
}
