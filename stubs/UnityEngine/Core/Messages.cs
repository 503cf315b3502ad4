// Part of the Unity engine stand-in (Unity can't be had here): finds and sends Unity's messages
// (Awake, Start, Update, OnDestroy…) by name, as Unity does, to the most derived declaration.
namespace UnityEngine
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;

    internal static class Messages
    {
        private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>
        /// The method of that name and parameter count, looked up from the most derived type
        /// upward; private methods of base types count, as in Unity.
        /// </summary>
        internal static MethodInfo Find(Type type, string name, int parameterCount)
        {
            (Type, string, int) key = (type, name, parameterCount);
            MethodInfo found;
            if (cache.TryGetValue(key, out found))
            {
                return found;
            }

            for (Type t = type; t != null && t != typeof(object) && found == null; t = t.BaseType)
            {
                foreach (MethodInfo method in t.GetMethods(Declared))
                {
                    if (method.Name == name && method.GetParameters().Length == parameterCount && !method.IsAbstract)
                    {
                        found = method;
                        break;
                    }
                }
            }

            cache[key] = found;
            return found;
        }

        /// <summary>
        /// Sends the message if the object has it; an exception is logged and the frame goes on,
        /// as in Unity. A Start that returns an IEnumerator runs as a coroutine.
        /// </summary>
        internal static void Send(object target, string name, params object[] args)
        {
            MethodInfo method = Find(target.GetType(), name, args.Length);
            if (method == null && args.Length > 0)
            {
                method = Find(target.GetType(), name, 0);
                args = Array.Empty<object>();
            }

            if (method == null)
            {
                return;
            }

            object result;
            try
            {
                result = method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Engine.LogException(e.InnerException ?? e);
                return;
            }

            System.Collections.IEnumerator routine = result as System.Collections.IEnumerator;
            if (routine != null && target is MonoBehaviour)
            {
                ((MonoBehaviour)target).StartCoroutine(routine);
            }
        }

        internal static bool Has(Type type, string name, int parameterCount)
        {
            return Find(type, name, parameterCount) != null;
        }
    }
}
