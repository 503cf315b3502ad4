namespace H.Framework.Windows
{
    using UnityEngine;
    using UnityEngine.Events;

    /// <summary>
    /// Holds the window events that outlive any one window.
    /// </summary>
    public class WindowEventsController : MonoBehaviour
    {
        public UnityAction<string, string> onVanityItemButtonClick;
    }
}
