// Part of the Unity engine stand-in (Unity can't be had here): Instantiate. It copies a hierarchy
// and its components' serialized fields (all fields of the stand-in's own components, which keep
// their state in plain fields), points references to objects inside the copied hierarchy at the
// copies, and rebinds listeners whose target was copied, as Unity's serialization does.
namespace UnityEngine
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Runtime.CompilerServices;

    internal static class Cloner
    {
        private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private const int MaxDepth = 10;

        private static readonly Assembly StandIn = typeof(Object).Assembly;
        private static readonly Dictionary<Type, List<FieldInfo>> copiedFields = new Dictionary<Type, List<FieldInfo>>();

        internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            if (!original)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject sourceRoot = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
            if (sourceRoot == null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                map[original] = copy;
                CopyFields(original, copy, map);
                copy.name = original.name + "(Clone)";
                Messages.Send(copy, "Awake");
                Messages.Send(copy, "OnEnable");
                return copy;
            }

            Engine.BeginDefer();
            try
            {
                GameObject root = CopyHierarchy(sourceRoot, map);
                foreach (KeyValuePair<Object, Object> pair in new List<KeyValuePair<Object, Object>>(map))
                {
                    if (pair.Key is Component)
                    {
                        CopyFields(pair.Key, pair.Value, map);
                    }
                }

                root.name = sourceRoot.name + "(Clone)";
                if (parent != null)
                {
                    root.transform.SetParent(parent, worldPositionStays);
                }

                if (position.HasValue)
                {
                    root.transform.position = position.Value;
                    root.transform.rotation = rotation.Value;
                }
            }
            finally
            {
                Engine.EndDefer();
            }

            return map[original];
        }

        private static GameObject CopyHierarchy(GameObject source, Dictionary<Object, Object> map)
        {
            Transform sourceTransform = source.transform;
            GameObject copy = new GameObject(source.name, (Transform)Activator.CreateInstance(sourceTransform.GetType(), true));
            copy.SetActiveSilently(source.activeSelf);
            copy.tag = source.tag;
            copy.layer = source.layer;
            map[source] = copy;
            map[sourceTransform] = copy.transform;
            copy.transform.localPositionValue = sourceTransform.localPositionValue;
            copy.transform.localRotationValue = sourceTransform.localRotationValue;
            copy.transform.localScaleValue = sourceTransform.localScaleValue;
            RectTransform sourceRect = sourceTransform as RectTransform;
            if (sourceRect != null)
            {
                ((RectTransform)copy.transform).sizeDelta = sourceRect.sizeDelta;
            }

            foreach (Component c in source.ComponentList)
            {
                if (c is Transform || c.isDestroyed)
                {
                    continue;
                }

                Component component = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(component);
                Behaviour behaviour = component as Behaviour;
                if (behaviour != null)
                {
                    behaviour.enabled = ((Behaviour)c).enabled;
                }

                map[c] = component;
                Engine.ComponentAdded(component);
            }

            foreach (Transform child in sourceTransform.Children)
            {
                GameObject childCopy = CopyHierarchy(child.gameObject, map);
                childCopy.transform.SetParent(copy.transform, false);
            }

            return copy;
        }

        /// <summary>
        /// The fields that a copy takes: every field of the stand-in's own types, and the fields
        /// that Unity serializes on the project's types.
        /// </summary>
        private static List<FieldInfo> FieldsOf(Type type)
        {
            List<FieldInfo> fields;
            if (copiedFields.TryGetValue(type, out fields))
            {
                return fields;
            }

            fields = new List<FieldInfo>();
            HashSet<FieldInfo> serialized = new HashSet<FieldInfo>(SerializedFields.Of(type));
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(Transform) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(Declared))
                {
                    if (field.IsInitOnly && t.Assembly != StandIn)
                    {
                        continue;
                    }

                    if (t.Assembly == StandIn || serialized.Contains(field))
                    {
                        fields.Add(field);
                    }
                }
            }

            copiedFields[type] = fields;
            return fields;
        }

        private static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo field in FieldsOf(source.GetType()))
            {
                field.SetValue(target, CopyValue(field.GetValue(source), map, 0));
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null)
            {
                return null;
            }

            Object unityObject = value as Object;
            if (!ReferenceEquals(unityObject, null))
            {
                Object mapped;
                return map.TryGetValue(unityObject, out mapped) ? mapped : unityObject;
            }

            Type type = value.GetType();
            // Past depth 10 the copy shares the original's object by reference, whereas Unity's
            // serializer stops at that depth and does not carry deeper data over.
            if (type.IsValueType || value is string || value is Type || depth >= MaxDepth)
            {
                return value;
            }

            // Delegates are carried over, with targets inside the copied hierarchy rebound. Unity
            // copies only persistent listeners, so one added from code at run time is not kept
            // there.
            Delegate d = value as Delegate;
            if (d != null)
            {
                return Rebind(d, map);
            }

            Array array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                }

                return copy;
            }

            if (value is IList && type.IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    copy.Add(CopyValue(item, map, depth + 1));
                }

                return copy;
            }

            // Unity's serializer does not copy dictionaries. This one does, with the keys kept and
            // the values copied.
            if (value is IDictionary && type.IsGenericType)
            {
                IDictionary copy = (IDictionary)Activator.CreateInstance(type);
                foreach (DictionaryEntry entry in (IDictionary)value)
                {
                    copy[entry.Key] = CopyValue(entry.Value, map, depth + 1);
                }

                return copy;
            }

            if (type.Assembly == StandIn || type.IsDefined(typeof(SerializableAttribute), false))
            {
                object copy = RuntimeHelpers.GetUninitializedObject(type);
                foreach (FieldInfo field in FieldsOf(type))
                {
                    field.SetValue(copy, CopyValue(field.GetValue(value), map, depth + 1));
                }

                return copy;
            }

            return value;
        }

        /// <summary>A listener on a copied object now calls the copy.</summary>
        private static Delegate Rebind(Delegate d, Dictionary<Object, Object> map)
        {
            Delegate result = null;
            foreach (Delegate call in d.GetInvocationList())
            {
                Object target = call.Target as Object;
                Object mapped;
                Delegate rebound = !ReferenceEquals(target, null) && map.TryGetValue(target, out mapped)
                    ? Delegate.CreateDelegate(d.GetType(), mapped, call.Method)
                    : call;
                result = Delegate.Combine(result, rebound);
            }

            return result;
        }
    }
}
