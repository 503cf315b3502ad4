// Stand-in for UnityEngine.GameObject (Unity can't be had here): the component list, activation
// with Awake/OnEnable/OnDisable in Unity's order, AddComponent honouring RequireComponent, the
// GetComponent family and Find.
namespace UnityEngine
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine.SceneManagement;

    public sealed class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();
        private Transform ownTransform;
        private bool active = true;
        private Scene ownScene;

        /// <summary>
        /// A prefab asset: built by the start under Engine.BuildingAssets, never in a scene and never
        /// sent messages; Instantiate makes live copies of it.
        /// </summary>
        internal readonly bool isAsset;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            this.isAsset = Engine.IsBuildingAssets;
            this.ownTransform = new Transform();
            this.Attach(this.ownTransform);
            if (!this.isAsset)
            {
                this.ownScene = Engine.SceneForNewObjects;
                Engine.Register(this);
            }
        }

        /// <summary>
        /// Makes a GameObject for an Instantiate copy, with a Transform of the original's type.
        /// </summary>
        internal GameObject(string name, Transform transformOfType)
        {
            this.name = name;
            this.isAsset = Engine.IsBuildingAssets;
            this.ownTransform = transformOfType;
            this.Attach(this.ownTransform);
            if (!this.isAsset)
            {
                this.ownScene = Engine.SceneForNewObjects;
                Engine.Register(this);
            }
        }

        /// <summary>Sets activeSelf without activation messages, for a copy under construction.</summary>
        internal void SetActiveSilently(bool value)
        {
            this.active = value;
        }

        internal List<Component> ComponentList
        {
            get { return this.components; }
        }

        public Transform transform
        {
            get { return this.ownTransform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        /// <summary>
        /// Any string is accepted here, unlike Unity, which throws when the tag set is not defined
        /// in the Tag Manager.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        /// <summary>
        /// Any int is stored here, unlike Unity, which rejects a layer outside 0 to 31 with an
        /// error.
        /// </summary>
        public int layer { get; set; }

        public bool activeSelf
        {
            get { return this.active; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = this.ownTransform.parent;
                return this.active && (parent == null || parent.gameObject.activeInHierarchy);
            }
        }

        /// <summary>
        /// The scene of the root object; DontDestroyOnLoad moves a root to the engine's own scene.
        /// </summary>
        internal Scene OwnScene
        {
            get
            {
                Transform root = this.ownTransform.root;
                return root.gameObject.ownScene;
            }
        }

        internal void MoveToScene(Scene scene)
        {
            this.ownScene = scene;
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public void SetActive(bool value)
        {
            if (this.active == value)
            {
                return;
            }

            bool wasActive = this.activeInHierarchy;
            this.active = value;
            bool isActive = this.activeInHierarchy;
            if (wasActive != isActive && !this.isAsset)
            {
                Engine.ActivationChanged(this, isActive);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)this.AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            foreach (Type required in RequiredComponents(componentType))
            {
                if (this.GetComponent(required) == null)
                {
                    this.AddComponent(required);
                }
            }

            if (componentType == typeof(RectTransform) && !(this.ownTransform is RectTransform))
            {
                return this.UseRectTransform();
            }

            Component component = (Component)Activator.CreateInstance(componentType, true);
            this.Attach(component);
            if (!this.isAsset)
            {
                Engine.ComponentAdded(component);
            }

            return component;
        }

        /// <summary>
        /// As in Unity, adding a RectTransform replaces the plain Transform, keeping its place in
        /// the hierarchy.
        /// </summary>
        private RectTransform UseRectTransform()
        {
            Transform old = this.ownTransform;
            RectTransform rect = new RectTransform();
            rect.owner = this;
            rect.localPositionValue = old.localPositionValue;
            rect.localRotationValue = old.localRotationValue;
            rect.localScaleValue = old.localScaleValue;
            rect.TakePlaceOf(old);
            this.components[this.components.IndexOf(old)] = rect;
            this.ownTransform = rect;
            return rect;
        }

        internal void Attach(Component component)
        {
            component.owner = this;
            this.components.Add(component);
        }

        internal void Detach(Component component)
        {
            this.components.Remove(component);
        }

        /// <summary>
        /// The types named by [RequireComponent] on the type and its bases, read from the
        /// attribute's constructor arguments.
        /// </summary>
        private static IEnumerable<Type> RequiredComponents(Type type)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (System.Reflection.CustomAttributeData data in t.GetCustomAttributesData())
                {
                    if (data.AttributeType.Name != "RequireComponent")
                    {
                        continue;
                    }

                    foreach (System.Reflection.CustomAttributeTypedArgument argument in data.ConstructorArguments)
                    {
                        Type required = argument.Value as Type;
                        if (required != null)
                        {
                            yield return required;
                        }
                    }
                }
            }
        }

        public T GetComponent<T>()
        {
            return (T)(object)this.GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in this.components)
            {
                if (type.IsInstanceOfType(c) && !c.isDestroyed)
                {
                    return c;
                }
            }

            return null;
        }

        public T[] GetComponents<T>()
        {
            return this.components.Where(c => c is T && !c.isDestroyed).Cast<T>().ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return this.GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return this.GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return this.GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            this.CollectInChildren(found, includeInactive);
            return found.ToArray();
        }

        private void CollectInChildren<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !this.activeInHierarchy)
            {
                return;
            }

            found.AddRange(this.GetComponents<T>());
            foreach (Transform child in this.ownTransform.Children)
            {
                child.gameObject.CollectInChildren(found, includeInactive);
            }
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = this.ownTransform; t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy)
                {
                    continue;
                }

                T found = t.gameObject.GetComponent<T>();
                if (found != null && !found.Equals(null))
                {
                    return found;
                }
            }

            return default(T);
        }

        /// <summary>
        /// Finds an active object by name, or by a path of names separated by '/'.
        /// </summary>
        public static GameObject Find(string name)
        {
            string[] path = name.Trim('/').Split('/');
            foreach (GameObject go in Engine.LiveObjects)
            {
                if (!go.activeInHierarchy || go.name != path[path.Length - 1])
                {
                    continue;
                }

                Transform t = go.transform;
                bool matches = true;
                for (int i = path.Length - 2; i >= 0 && matches; i--)
                {
                    t = t.parent;
                    matches = t != null && t.name == path[i];
                }

                if (matches && (!name.StartsWith("/") || t.parent == null))
                {
                    return go;
                }
            }

            return null;
        }
    }
}
