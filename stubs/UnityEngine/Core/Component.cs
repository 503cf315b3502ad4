// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour (Unity can't be had here): the
// link to the GameObject, `enabled` with OnEnable/OnDisable, and coroutines run by the stand-in
// engine's frame loop.
namespace UnityEngine
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// Component hands name, tag and component lookups to its owning GameObject, and its four flags
    /// record which of Awake, OnEnable and Start the engine has sent, so each goes out once.
    /// Behaviour tells the engine only when enabled really changes. MonoBehaviour lists each
    /// coroutine both on itself and in the engine, runs its first step at once, and stops
    /// coroutines by handle, by routine or all together.
    /// </summary>
    public class Component : Object
    {
        internal GameObject owner;

        /// <summary>Awake has been sent.</summary>
        internal bool awoken;

        /// <summary>Start has been sent.</summary>
        internal bool started;

        /// <summary>OnEnable has been sent and OnDisable not since.</summary>
        internal bool enabledSent;

        /// <summary>Made during a scene build or a copy: Awake waits until all are wired.</summary>
        internal bool pendingAwake;

        public GameObject gameObject
        {
            get { return this.owner; }
        }

        public Transform transform
        {
            get { return this.owner.transform; }
        }

        public override string name
        {
            get { return this.owner != null ? this.owner.name : base.name; }
            set { this.owner.name = value; }
        }

        public string tag
        {
            get { return this.owner.tag; }
            set { this.owner.tag = value; }
        }

        public bool CompareTag(string tag)
        {
            return this.owner.CompareTag(tag);
        }

        public T GetComponent<T>()
        {
            return this.owner.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return this.owner.GetComponent(type);
        }

        public T[] GetComponents<T>()
        {
            return this.owner.GetComponents<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return this.owner.GetComponentInChildren<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return this.owner.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return this.owner.GetComponentsInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return this.owner.GetComponentsInChildren<T>(includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return this.owner.GetComponentInParent<T>();
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get { return this.isEnabled; }
            set
            {
                if (this.isEnabled != value)
                {
                    this.isEnabled = value;
                    Engine.EnabledChanged(this);
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return this.isEnabled && this.owner.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        /// <summary>
        /// Runs the routine at once up to its first yield, then from the frame loop; it stops when
        /// the object is deactivated or destroyed, as in Unity.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                return null;
            }

            if (!this.owner.activeInHierarchy || this.owner.isAsset)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + this.name + "' is inactive!");
                return null;
            }

            Coroutine coroutine = new Coroutine(this, routine);
            this.coroutines.Add(coroutine);
            Engine.Coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            System.Reflection.MethodInfo method = Messages.Find(this.GetType(), methodName, 0);
            if (method == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }

            return this.StartCoroutine((IEnumerator)method.Invoke(this, null));
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                routine.Stop();
            }
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine coroutine in this.coroutines.ToArray())
            {
                if (coroutine.Runs(routine))
                {
                    coroutine.Stop();
                }
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine coroutine in this.coroutines.ToArray())
            {
                coroutine.Stop();
            }
        }
    }
}
