namespace H.Framework.Windows
{
    using UnityEngine;
    using UnityEngine.Events;
    using H.Internal.Animations;

    /// <summary>
    /// Base of every window that WindowService stacks. Show and hide run the window's hooks and
    /// its animation; AnimateHide returns how long to wait before the window is destroyed.
    /// </summary>
    public class Window : MonoBehaviour
    {
        [SerializeField] private WindowType windowType;
        [SerializeField] private float animationDuration = 0.3f;

        public bool fadeScreen = true;
        public bool blockInput = true;

        public UnityAction OnWindowHide;
        public UnityAction OnMovingToForeground;
        public UnityAction OnMovingToBackground;

        public WindowType WindowType
        {
            get { return windowType; }
        }

        public void AnimateShow()
        {
            OnShow();
            GetAnimation().Show();
        }

        public float AnimateHide()
        {
            OnHide();

            if (OnWindowHide != null)
            {
                OnWindowHide.Invoke();
            }

            return GetAnimation().Hide();
        }

        /// <summary>
        /// Hides through the window service; a window that is not open is left as it is.
        /// </summary>
        public void Hide()
        {
            HFramework.Windows.HideWindow(this);
        }

        public void CloseButtonClick()
        {
            OnCloseButtonClicked();
            Hide();
        }

        public void MoveForeground()
        {
            if (OnMovingToForeground != null)
            {
                OnMovingToForeground.Invoke();
            }
        }

        public void MoveBackground()
        {
            if (OnMovingToBackground != null)
            {
                OnMovingToBackground.Invoke();
            }
        }

        protected virtual void OnShow()
        {
        }

        protected virtual void OnHide()
        {
        }

        protected virtual void OnCloseButtonClicked()
        {
        }

        /// <summary>
        /// By default the window's Animator plays its Show and Hide triggers.
        /// </summary>
        protected virtual IWindowAnimation GetAnimation()
        {
            return new WindowAnimatorAnimation(GetComponent<Animator>(), animationDuration);
        }
    }
}
