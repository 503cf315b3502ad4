using UnityEngine;

namespace H.Framework.Utils
{
    /// <summary>
    /// One instance per type: the one placed in the scene, else a new one on its own GameObject.
    /// Subclasses keep their own Unity messages, so the base uses none.
    /// </summary>
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        public static T GetInstance()
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
            }

            if (instance == null)
            {
                instance = new GameObject(typeof(T).Name).AddComponent<T>();
            }

            return instance;
        }
    }
}
