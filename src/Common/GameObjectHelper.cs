using UnityEngine;

namespace H.Common
{
    /// <summary>
    /// Finds or creates the controllers behind the HCommon facade. A scene may hold a mock
    /// controller in place of the real one, and it is found the same way.
    /// </summary>
    public static class GameObjectHelper
    {
        public static TI FindController<TI, TReal>() where TReal : MonoBehaviour, TI where TI : class
        {
            return Object.FindObjectOfType<TReal>();
        }

        public static TI FindController<TI, TMock, TReal>() where TMock : MonoBehaviour where TReal : MonoBehaviour, TI where TI : class
        {
            TI found = FindController<TI, TReal>();
            if (found == null)
            {
                found = Object.FindObjectOfType<TMock>() as TI;
            }

            return found;
        }

        /// <summary>
        /// A new GameObject of that name with the real controller, kept across scene loads with
        /// dontDestroyOnLoad.
        /// </summary>
        public static TI AddController<TI, TReal>(string name, bool dontDestroyOnLoad) where TReal : MonoBehaviour, TI where TI : class
        {
            GameObject go = new GameObject(name);
            if (dontDestroyOnLoad)
            {
                go.AddComponent<H.Framework.Utils.DontDestroyOnLoad>();
            }

            return go.AddComponent<TReal>();
        }

        public static TI AddController<TI, TMock, TReal>(string name, bool dontDestroyOnLoad) where TMock : MonoBehaviour where TReal : MonoBehaviour, TI where TI : class
        {
            return AddController<TI, TReal>(name, dontDestroyOnLoad);
        }
    }
}
