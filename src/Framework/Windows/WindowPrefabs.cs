namespace H.Framework.Windows
{
    using UnityEngine;

    /// <summary>
    /// Makes windows from the prefabs of its list, one per WindowType, and opens them through the
    /// window service.
    /// </summary>
    public class WindowPrefabs : MonoBehaviour
    {
        [SerializeField] private WindowsListData windowsListData;

        /// <summary>
        /// A new instance of the prefab of that type, not yet shown; null when the list has none.
        /// </summary>
        public Window GetSharedWindow(WindowType type)
        {
            Window prefab = this.windowsListData.GetWindows().Find(x => x != null && x.WindowType == type);
            if (prefab == null)
            {
                Debug.LogErrorFormat("Window of type: {0} not found.", type);
                return null;
            }

            return Instantiate(prefab);
        }

        public Window OpenSharedWindow(WindowType type, bool isBackgroundWindow, float delay)
        {
            Window window = this.GetSharedWindow(type);
            HFramework.Windows.ShowWindow(window, delay, isBackgroundWindow);
            return window;
        }
    }
}
