/*
 * Opens a configured URL when its Button is clicked and runs optional callbacks: shownEvent once
 * in Start and clickEvent after each open. Setup replaces the URL, the Image sprite and both
 * callbacks, so it must run before Start for shownEvent to fire.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace H.Internal.Windows
{
    [RequireComponent(typeof(Button))]
    public class URLButton : MonoBehaviour
    {
        [SerializeField] private string url;
        /// <summary>
        /// Unity does not serialize delegates, so both callbacks only hold what Setup assigns.
        /// </summary>
        [SerializeField] private UnityAction shownEvent;
        [SerializeField] private UnityAction clickEvent;

        void Awake()
        {
            Button button = GetComponent<Button>();
            button.onClick.AddListener(OpenURL);
        }
        void Start()
        {
            if (shownEvent != null)
            {
                shownEvent();
            }
        }
        public void OpenURL()
        {
            Application.OpenURL(url);

            if (clickEvent != null)
            {
                clickEvent();
            }
        }
        public void Setup(string buttonDataUrl, Sprite buttonDataImage, UnityAction shownEvent = null, UnityAction clickEvent = null)
        {
            url = buttonDataUrl;
            GetComponent<Image>().sprite = buttonDataImage;

            this.shownEvent = shownEvent;
            this.clickEvent = clickEvent;
        }
    }
}
