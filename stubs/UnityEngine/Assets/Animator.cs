// Stand-in for UnityEngine.Animator and its controller asset (Unity can't be had here). It keeps
// its bool and int parameters and the triggers set. With a controller, which the start describes
// as the asset would hold it, it plays it on scaled time: a transition whose conditions hold
// enters its state and uses up its triggers, the state's clip sets what it sets, and once the
// clip's length has passed its events call their methods by name on the Animator's object, as
// SendMessage does. Without one, the triggers stay set and nothing plays.
namespace UnityEngine
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public sealed class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        private readonly List<string> triggers = new List<string>();

        private RuntimeAnimatorController.State state;
        private float stateTime;
        private bool eventsDue;

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        /// <summary>The last trigger set, or null.</summary>
        internal string lastTrigger { get; private set; }

        /// <summary>The state last entered or passed to Play, or null.</summary>
        internal string currentState { get; private set; }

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

        /// <summary>The trigger stays set until a transition uses it up.</summary>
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

        public void Play(string stateName)
        {
            this.Enter(stateName);
        }

        private void Enter(string stateName)
        {
            this.currentState = stateName;
            this.state = this.runtimeAnimatorController == null ? null : this.runtimeAnimatorController.Find(stateName);
            this.stateTime = 0f;
            this.eventsDue = this.state != null;
            if (this.state != null && this.state.Sets != null)
            {
                this.state.Sets(this.gameObject);
            }
        }

        /// <summary>A condition holds when its trigger is set or its bool is true; "!" and a bool's name, when it is false.</summary>
        private bool Holds(string condition)
        {
            return condition.StartsWith("!") ? !this.GetBool(condition.Substring(1)) : this.IsTriggerSet(condition) || this.GetBool(condition);
        }

        private void Update()
        {
            RuntimeAnimatorController controller = this.runtimeAnimatorController;
            if (controller == null)
            {
                return;
            }

            if (this.currentState == null)
            {
                this.Enter(controller.DefaultState);
            }

            RuntimeAnimatorController.Transition taken = controller.Transitions.FirstOrDefault(t => (t.From == null || t.From == this.currentState) && t.To != this.currentState && t.Conditions.All(this.Holds));
            if (taken != null)
            {
                this.triggers.RemoveAll(taken.Conditions.Contains);
                this.Enter(taken.To);
            }

            this.stateTime += Time.deltaTime;
            if (!this.eventsDue || this.stateTime < this.state.Length)
            {
                return;
            }

            this.eventsDue = false;
            foreach (string method in this.state.Events)
            {
                foreach (MonoBehaviour receiver in this.GetComponents<MonoBehaviour>())
                {
                    Messages.Send(receiver, method);
                }
            }
        }
    }

    /// <summary>
    /// An animator controller asset: its default state, its states with their clips, and the
    /// transitions between them.
    /// </summary>
    public sealed class RuntimeAnimatorController : Object
    {
        internal readonly List<State> States = new List<State>();
        internal readonly List<Transition> Transitions = new List<Transition>();

        public RuntimeAnimatorController(string defaultState)
        {
            this.DefaultState = defaultState;
        }

        internal string DefaultState { get; private set; }

        /// <summary>A state whose clip sets what <paramref name="sets"/> sets and lasts that long, with events at its end.</summary>
        public RuntimeAnimatorController AddState(string name, float length, Action<GameObject> sets, params string[] events)
        {
            this.States.Add(new State { Name = name, Length = length, Sets = sets, Events = events });
            return this;
        }

        /// <summary>From a state (null: from any state) to another, when all the conditions hold.</summary>
        public RuntimeAnimatorController AddTransition(string from, string to, params string[] conditions)
        {
            this.Transitions.Add(new Transition { From = from, To = to, Conditions = conditions });
            return this;
        }

        internal State Find(string name)
        {
            return this.States.FirstOrDefault(s => s.Name == name);
        }

        internal sealed class State
        {
            internal string Name;
            internal float Length;
            internal Action<GameObject> Sets;
            internal string[] Events;
        }

        internal sealed class Transition
        {
            internal string From;
            internal string To;
            internal string[] Conditions;
        }
    }
}
