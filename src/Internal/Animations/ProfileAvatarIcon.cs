using DG.Tweening;
using H.Internal.Avatars;
using UnityEngine;

namespace H.Internal.Animations
{
    [RequireComponent(typeof(CurrentPlayerAvatarView))]
    public class ProfileAvatarIcon : MonoBehaviour
    {
        private CurrentPlayerAvatarView currentPlayerAvatar;
        private Animator animator;

        [SerializeField] private float animationTime = 0.35f;
        [SerializeField] private bool animationIsEnabled = true;

        private void Awake()
        {
            currentPlayerAvatar = GetComponent<CurrentPlayerAvatarView>();
            // Animator is optional; a null result is tolerated by the show and hide handlers.
            animator = GetComponent<Animator>();

            var parentWindow = GetComponentInParent<Framework.Windows.Window>();
            // Subscribes to the nearest Window up the hierarchy; a missing parent window throws
            // here.
            parentWindow.OnMovingToForeground += OnShowIcon;
            parentWindow.OnMovingToBackground += OnHideIcon;
        }

        private void OnShowIcon()
        {
            if (!animationIsEnabled) return;

            gameObject.SetActive(true);
            if (animator != null)
            {
                animator.enabled = true;
            }

            // Only Refresh is called here; the view disabled on hide is not re-enabled.
            currentPlayerAvatar.Refresh();
        }

        private void OnHideIcon()
        {
            if (!animationIsEnabled) return;
            if (animator != null)
            {
                animator.enabled = false;
            }

            currentPlayerAvatar.enabled = false;

            // Kills any running scale tween first so a repeated hide doesn't stack tweens.
            transform.DOKill();
            // SetUpdate(true) runs the shrink on unscaled time, so it still finishes while the
            // game is paused.
            transform.DOScale(Vector3.zero, animationTime)
                .SetEase(Ease.InBack)
                .SetUpdate(true)
                .OnComplete(() => gameObject.SetActive(false));
        }

        public void EnableAvatarAnimation()
        {
            animationIsEnabled = true;
        }
    }
}
