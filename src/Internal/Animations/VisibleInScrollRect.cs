/*
 * Tracks each frame whether this element's rect is visible within its parent scroll rect's
 * viewport, calling SetVisibleState only when that state flips. Subclasses react by overriding
 * SetVisibleState and set up in OnAwake.
 */
namespace H.Internal.Animations
{
    using H.Framework.Windows.Extensions;
    using UnityEngine;
    using UnityEngine.UI;

    public abstract class VisibleInScrollRect : MonoBehaviour
    {
        /// <summary>
        /// Switch set through Enable that pauses checks without disabling the component. It is true
        /// from Awake.
        /// </summary>
        private bool isScriptEnabled;
        /// <summary>
        /// Starts false, so an element that is visible at first gets a single SetVisibleState(true)
        /// on its first update.
        /// </summary>
        private bool isVisible;
        private RectTransform rendererTransform;
        private RectTransform viewportTransform;

        private void Awake()
        {
            this.rendererTransform = GetComponent<RectTransform>();
            OnAwake();
            // Runs after OnAwake, so subclasses may call Enable(false) there, but it is then
            // switched back on here.
            Enable(true);
        }

        /// <summary>
        /// Turns the component off, stopping Update, when the parent scroll rect is disabled or has
        /// no viewport.
        /// </summary>
        private void Start()
        {
            var scrollRect = GetComponentInParent<ScrollRect>();
            if (scrollRect.enabled && scrollRect.viewport != null)
            {
                viewportTransform = scrollRect.viewport;
            }
            else
            {
                enabled = false;
            }
        }

        protected virtual void OnAwake()
        {
            
        }

        /// <summary>
        /// Compares the stored state with the IsVisibleOnOther check against the viewport and acts
        /// only when they differ.
        /// </summary>
        private void Update()
        {
            if (!isScriptEnabled) { return; }

            if (isVisible)
            {
                if (!this.rendererTransform.IsVisibleOnOther(viewportTransform))
                {

                    SetVisibleState(false);

                }
            }
            else
            {
                if (this.rendererTransform.IsVisibleOnOther(viewportTransform))
                {

                    SetVisibleState(true);

                }
            }
        }

        public virtual void SetVisibleState(bool isVisible)
        {
            this.isVisible = isVisible;
        }

        /// <summary>
        /// Pauses or resumes the visibility checks while keeping the current state.
        /// </summary>
        public void Enable(bool setToEnable)
        {
            isScriptEnabled = setToEnable;
        }
    }
}
