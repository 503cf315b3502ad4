// Stand-in for UnityEngine.Animator (Unity can't be had here): it keeps its bool and int
// parameters, the triggers set and the state last played. No animation runs, so no animation
// event is ever raised and no trigger is consumed by a transition.
namespace UnityEngine
{
    using System.Collections.Generic;

    public sealed class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        /// <summary>The triggers that are set, in the order they were first set.</summary>
        private readonly List<string> triggers = new List<string>();

        /// <summary>The last trigger set, or null.</summary>
        internal string lastTrigger { get; private set; }

        /// <summary>The state last passed to Play, or null.</summary>
        internal string currentState { get; private set; }

        internal IReadOnlyList<string> setTriggers
        {
            get { return this.triggers; }
        }

        public void SetBool(string name, bool value)
        {
            this.bools[name] = value;
        }

        /// <summary>False for a parameter never set.</summary>
        public bool GetBool(string name)
        {
            bool value;
            return this.bools.TryGetValue(name, out value) && value;
        }

        public void SetInteger(string name, int value)
        {
            this.ints[name] = value;
        }

        internal int GetInteger(string name)
        {
            int value;
            return this.ints.TryGetValue(name, out value) ? value : 0;
        }

        /// <summary>The trigger stays set: there is no transition to consume it.</summary>
        public void SetTrigger(string name)
        {
            if (!this.triggers.Contains(name))
            {
                this.triggers.Add(name);
            }

            this.lastTrigger = name;
        }

        internal bool IsTriggerSet(string name)
        {
            return this.triggers.Contains(name);
        }

        internal void ResetTrigger(string name)
        {
            this.triggers.Remove(name);
        }

        public void Play(string stateName)
        {
            this.currentState = stateName;
        }
    }
}
