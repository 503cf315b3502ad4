using UnityEngine;
using UnityEngine.Events;

namespace H.Framework.Utils
{
    /// <summary>
    /// Small helpers shared by the framework facade and its services.
    /// </summary>
    public static class HUtils
    {
        /// <summary>
        /// Resolves the component into the cached field: the one already cached, else the one in
        /// the scene, else, with createIfMissing, a new one on its own GameObject, kept across
        /// scene loads with dontDestroyOnLoad. Without createIfMissing the result may be null.
        /// </summary>
        public static T GetComponent<T>(ref T cache, bool createIfMissing = false, bool dontDestroyOnLoad = false) where T : Component
        {
            if (cache == null)
            {
                cache = Object.FindObjectOfType<T>();
            }

            if (cache == null && createIfMissing)
            {
                GameObject go = new GameObject(typeof(T).Name);
                if (dontDestroyOnLoad)
                {
                    go.AddComponent<DontDestroyOnLoad>();
                }

                cache = go.AddComponent<T>();
            }

            return cache;
        }

        /// <summary>
        /// Invokes the handler when it has listeners.
        /// </summary>
        public static void DispatchHandler<T>(UnityAction<T> handler, T value)
        {
            if (handler != null)
            {
                handler(value);
            }
        }
    }
}
