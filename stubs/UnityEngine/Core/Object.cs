// Stand-in for UnityEngine.Object and ScriptableObject (Unity can't be had here): identity,
// names, Unity's null-equality of destroyed objects, Instantiate, Destroy, DontDestroyOnLoad and
// the Find helpers over the objects that the stand-in engine keeps.
namespace UnityEngine
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    [Flags]
    public enum HideFlags
    {
        None = 0,
        HideAndDontSave = 61
    }

    public class Object
    {
        private static int lastInstanceId;
        private static readonly Dictionary<int, WeakReference<Object>> byInstanceId = new Dictionary<int, WeakReference<Object>>();

        private readonly int instanceId;
        private string objectName = string.Empty;

        /// <summary>
        /// Set once the engine has destroyed the object; from then on it compares equal to null.
        /// </summary>
        internal bool isDestroyed;

        public Object()
        {
            this.instanceId = ++lastInstanceId;
            byInstanceId[this.instanceId] = new WeakReference<Object>(this);
        }

        public virtual string name
        {
            get { return this.objectName; }
            set { this.objectName = value ?? string.Empty; }
        }

        public HideFlags hideFlags { get; set; }

        public int GetInstanceID()
        {
            return this.instanceId;
        }

        internal static Object FindByInstanceID(int id)
        {
            Object found;
            if (byInstanceId.TryGetValue(id, out WeakReference<Object> reference) && reference.TryGetTarget(out found) && found)
            {
                return found;
            }

            return null;
        }

        private static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.isDestroyed;
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a);
            bool bNull = IsNull(b);
            if (aNull || bNull)
            {
                return aNull && bNull;
            }

            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            return (!ReferenceEquals(o, null) || other == null) && this == o;
        }

        public override int GetHashCode()
        {
            return this.instanceId;
        }

        public override string ToString()
        {
            return this.name + " (" + this.GetType().FullName + ")";
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        /// <summary>
        /// Destruction happens at the end of the frame (or once the delay has passed), as in Unity.
        /// </summary>
        public static void Destroy(Object obj, float t)
        {
            if (obj)
            {
                Engine.ScheduleDestroy(obj, t);
            }
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj)
            {
                Engine.DestroyNow(obj);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component)
            {
                go = ((Component)target).gameObject;
            }

            if (go)
            {
                if (go.transform.parent != null)
                {
                    Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                    return;
                }

                go.MoveToScene(Engine.DontDestroyScene);
            }
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Instantiate(original, null, false, null, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Cloner.Instantiate(original, parent, false, null, null);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)Cloner.Instantiate(original, parent, worldPositionStays, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Cloner.Instantiate(original, null, false, position, rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Cloner.Instantiate(original, parent, false, position, rotation);
        }

        public static Object FindObjectOfType(Type type)
        {
            return FindAll(type).FirstOrDefault();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return FindAll(typeof(T)).Cast<T>().ToArray();
        }

        /// <summary>
        /// Like Unity: only objects of active GameObjects in the loaded scenes, never prefab assets.
        /// </summary>
        private static IEnumerable<Object> FindAll(Type type)
        {
            foreach (GameObject go in Engine.LiveObjects)
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }

                // Any type that GameObject can be cast to, Object itself included, yields only the
                // GameObjects in this stub. Unity's search for Object also returns their
                // components.
                if (type.IsAssignableFrom(typeof(GameObject)))
                {
                    yield return go;
                    continue;
                }

                foreach (Component c in go.ComponentList)
                {
                    if (type.IsInstanceOfType(c) && c)
                    {
                        yield return c;
                    }
                }
            }
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject instance = (ScriptableObject)Activator.CreateInstance(type, true);
            Messages.Send(instance, "Awake");
            Messages.Send(instance, "OnEnable");
            return instance;
        }
    }
}
