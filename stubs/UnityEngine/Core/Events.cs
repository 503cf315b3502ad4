// Stand-in for UnityEngine.Events (Unity can't be had here): the UnityAction delegates and
// UnityEvent with its listeners, called in the order they were added.
namespace UnityEngine.Events
{
    using System.Collections.Generic;

    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase
    {
    }

    public class UnityEvent : UnityEventBase
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            this.listeners.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            // Only the first matching entry is removed when a listener was added more than once in
            // this stub, unlike Unity, which removes every matching one.
            this.listeners.Remove(call);
        }

        public void Invoke()
        {
            foreach (UnityAction listener in this.listeners.ToArray())
            {
                listener();
            }
        }
    }

    public abstract class UnityEvent<T0> : UnityEventBase
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            this.listeners.Add(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            this.listeners.Remove(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> listener in this.listeners.ToArray())
            {
                listener(arg0);
            }
        }
    }
}
