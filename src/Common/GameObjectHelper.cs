using UnityEngine;

namespace H.Common
{
    /// <summary>
    /// Finds or creates the controllers behind the HCommon facade. The mock type arguments name
    /// the placeholders that a scene may hold, but they implement no controller interface, so only
    /// the real controller is ever found or made.
    /// </summary>
    public static class GameObjectHelper
    {
        public static TI FindController<TI, TReal>() where TReal : MonoBehaviour, TI where TI : class
        {
            return Object.FindObjectOfType<TReal>();
        }

        public static TI FindController<TI, TMock, TReal>() where TMock : MonoBehaviour where TReal : MonoBehaviour, TI where TI : class
        {
            return FindController<TI, TReal>();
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
