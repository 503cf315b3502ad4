// Stand-in for the field rules of Unity's serializer (Unity can't be had here): which fields of a
// type Unity would save, used by JsonUtility and by Instantiate's copy of components.
namespace UnityEngine
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Reflection;

    internal static class SerializedFields
    {
        private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly ConcurrentDictionary<Type, IReadOnlyList<FieldInfo>> Cache = new ConcurrentDictionary<Type, IReadOnlyList<FieldInfo>>();

        /// <summary>
        /// The fields Unity would serialize on the type, base types' first: public instance fields
        /// that are not readonly or [NonSerialized], and non-public ones marked [SerializeField],
        /// whose type Unity can serialize. The engine's own base classes add none.
        /// </summary>
        internal static IReadOnlyList<FieldInfo> Of(Type type)
        {
            return Cache.GetOrAdd(type, Collect);
        }

        /// <summary>
        /// Whether Unity can serialize a field of this type: a primitive, string, enum, engine
        /// object reference, [Serializable] class or struct of the game or the stand-in (Vector2,
        /// Color… among them), or a List&lt;T&gt; or one-dimensional T[] of one of those.
        /// </summary>
        internal static bool IsSerializable(Type type)
        {
            Type element = ElementType(type);
            if (element != null)
            {
                return ElementType(element) == null && IsSerializableSingle(element);
            }

            return IsSerializableSingle(type);
        }

        /// <summary>The element type of a List&lt;T&gt; or T[], otherwise null.</summary>
        internal static Type ElementType(Type type)
        {
            if (type.IsArray)
            {
                return type.GetArrayRank() == 1 ? type.GetElementType() : null;
            }

            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return type.GetGenericArguments()[0];
            }

            return null;
        }

        private static bool IsSerializableSingle(Type type)
        {
            if (type.IsPrimitive || type == typeof(string) || type.IsEnum || typeof(Object).IsAssignableFrom(type))
            {
                return type != typeof(IntPtr) && type != typeof(UIntPtr);
            }

            if (type.IsArray || type.IsInterface || type.IsAbstract || type.IsGenericType || type.IsPointer)
            {
                return false;
            }

            if (typeof(Delegate).IsAssignableFrom(type) || (type.Namespace ?? string.Empty).StartsWith("System", StringComparison.Ordinal))
            {
                // Delegates and the runtime's own [Serializable] types (DateTime, Guid…) are
                // not serialized by Unity.
                return false;
            }

            return type.IsDefined(typeof(SerializableAttribute), false);
        }

        private static IReadOnlyList<FieldInfo> Collect(Type type)
        {
            Stack<Type> chain = new Stack<Type>();
            for (Type t = type; t != null && !IsEngineBase(t); t = t.BaseType)
            {
                chain.Push(t);
            }

            List<FieldInfo> fields = new List<FieldInfo>();
            while (chain.Count > 0)
            {
                foreach (FieldInfo field in chain.Pop().GetFields(Declared))
                {
                    if (IsSerialized(field))
                    {
                        fields.Add(field);
                    }
                }
            }

            return fields.AsReadOnly();
        }

        private static bool IsSerialized(FieldInfo field)
        {
            if (field.IsInitOnly || field.IsLiteral || field.IsDefined(typeof(NonSerializedAttribute), false))
            {
                return false;
            }

            if (!field.IsPublic && !field.IsDefined(typeof(SerializeField), false))
            {
                return false;
            }

            return IsSerializable(field.FieldType);
        }

        /// <summary>The engine's classes, whose fields are the engine's, and the roots of types.</summary>
        private static bool IsEngineBase(Type type)
        {
            return type == typeof(object) || type == typeof(ValueType) || type == typeof(Object)
                || type == typeof(ScriptableObject) || type == typeof(Component)
                || type == typeof(Behaviour) || type == typeof(MonoBehaviour);
        }
    }
}
