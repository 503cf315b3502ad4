/*
 * Scales the player's avatar icon in and out as its parent window comes to the foreground or goes
 * to the background. Showing reactivates the object, tweens the scale to one with an overshoot,
 * and turns the Animator and avatar view back on before refreshing the view. Hiding turns them off
 * and shrinks the icon to zero, deactivating the object when that tween completes. Both tweens run
 * on unscaled time.
 */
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
        /// <summary>
        /// While false, both window events are ignored and the icon keeps its current scale and
        /// state; EnableAvatarAnimation sets it back to true.
        /// </summary>
        [SerializeField] private bool animationIsEnabled = true;

        private void Awake()
        {
            currentPlayerAvatar = GetComponent<CurrentPlayerAvatarView>();
            animator = GetComponent<Animator>();

            var parentWindow = GetComponentInParent<Framework.Windows.Window>();
            parentWindow.OnMovingToForeground += OnShowIcon;
            parentWindow.OnMovingToBackground += OnHideIcon;
        }

        private void OnShowIcon()
        {
            if (!animationIsEnabled) return;

            gameObject.SetActive(true);
            // Kills a hide still running, so it can't deactivate the icon after this show, and
            // grows the icon back from the scale the hide left.
            transform.DOKill();
            transform.DOScale(Vector3.one, animationTime)
                .SetEase(Ease.OutBack)
                .SetUpdate(true);
            if (animator != null)
            {
                animator.enabled = true;
            }

            // Re-enables the view disabled on hide.
            currentPlayerAvatar.enabled = true;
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

            // Stops a running show tween first, so it cannot keep growing the icon while it
            // shrinks.
            transform.DOKill();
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
