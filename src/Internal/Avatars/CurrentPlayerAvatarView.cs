/*
 * Shows the current player's avatar, read from the profile at Start and then updated through
 * OnChangeCurrentAvatar. Later changes play a DOTween sequence that scales the view to zero, swaps
 * the sprite at the midpoint and scales it back to one. When no sprite is shown yet or
 * changeSpriteTime is zero, the sprite is set at once.
 */
using DG.Tweening;
using H.Common;
using UnityEngine;

namespace H.Internal.Avatars
{
    public class CurrentPlayerAvatarView : AvatarView
    {
        [SerializeField]
        private float changeSpriteTime = 0.7f;

        private Sequence animationSequence;
        
        private Animator animator;
        
        private void Start ()
        {
            Refresh();
            
            // Subscribing after Refresh means a random avatar chosen during Refresh reaches this
            // view through the returned sprite, not through the event.
            HInternal.Avatars.OnChangeCurrentAvatar += SetSprite;
        }
       
        public void Refresh ()
        {
            bool isBuildIn;
            var sprite = HInternal.Avatars.GetCurrentAvatarSprite(out isBuildIn);

            SetSprite(sprite, isBuildIn);
        }

        public override void SetSprite(Sprite sprite, bool isBuildIn)
        {
            if (avatarImage.sprite == null || Mathf.Approximately(changeSpriteTime, 0))
            {
                base.SetSprite(sprite, isBuildIn);
                return;
            }
            
            PlayChangeSpriteAnimation(sprite, isBuildIn);
        }

        private void PlayChangeSpriteAnimation (Sprite sprite, bool isBuildIn)
        {
            // Each phase takes half the time: 0.7 gives 0.35 s shrinking and 0.35 s growing.
            var halfAnimationTime = changeSpriteTime / 2f;
            // Tweens on the transform are stopped without completing them, while the previous
            // sequence is completed so its pending sprite swap still happens.
            transform.DOKill(false);
            if (animationSequence != null)
            {
                animationSequence.Kill(true);
            }

            // The Animator is looked up once and kept; a view without one animates the same way.
            animator = animator == null ? GetComponent<Animator>() : animator;
            if (animator != null)
            {
                // The Animator is turned off during the tween so it does not overwrite the scale;
                // AfterFinishAnimation turns it back on. This comes after the kill above, since
                // completing the previous sequence runs AfterFinishAnimation too.
                animator.enabled = false;
            }

            animationSequence = DOTween.Sequence();
            // Independent update makes the tween run on unscaled time, so it still plays when
            // Time.timeScale is 0.
            animationSequence.SetUpdate(true);

            // The sprite is swapped when the scale reaches zero, so the change is hidden inside
            // the animation.
            animationSequence
                .Append(transform.DOScale(Vector3.zero, halfAnimationTime)
                    .SetEase(Ease.InBack)
                    .OnComplete(() => { base.SetSprite(sprite, isBuildIn); }));
            
            animationSequence
                .Append(transform.DOScale(Vector3.one, halfAnimationTime).SetEase(Ease.OutBack));
            animationSequence.OnComplete(() => AfterFinishAnimation());

        }

        /// <summary>
        /// Runs when the sequence completes, including when it is killed with completion by a newer
        /// change.
        /// </summary>
        private void AfterFinishAnimation()
        {
            if (animator != null)
            {
                animator.enabled = true;
            }

            animationSequence = null;
        }
       
        private void OnDestroy()
        {
            // The facade property reaches AvatarsController, so the handler is not removed while
            // the game is quitting.
            if (!GameController.IsQuitting)
            {
                HInternal.Avatars.OnChangeCurrentAvatar -= SetSprite;
            }
        }
    }
}
