/*
 * Leaderboard avatar view that fires an Animator trigger when an entry first receives a sprite,
 * and again each time it is re-enabled with one.
 */
using UnityEngine;

namespace H.Internal.Avatars
{
    public class LeaderboardsAvatarView : AvatarView
    {
        [SerializeField]
        private string buildingAnimationTrigger = null;
        public override void SetSprite(Sprite sprite, bool isBuildIn)
        {
            // The check has to run before base.SetSprite, because afterwards the image already
            // holds the sprite.
            if (IsFirstAvatarSetting(sprite))
            {
                TryPlayBuildingAnimation();
            }

            base.SetSprite(sprite, isBuildIn);
        }
        
        private bool IsFirstAvatarSetting(Sprite sprite)
        {
            return sprite != null && avatarImage.sprite == null;
        }
        
        private void OnEnable()
        {
            if (avatarImage.sprite != null)
            {
                TryPlayBuildingAnimation();
            }
        }

        private void TryPlayBuildingAnimation()
        {
            var animator = GetComponent<Animator>();
            // Without an Animator, with a disabled Animator or with an empty trigger name, no
            // animation is played.
            if (animator == null || !animator.enabled || string.IsNullOrEmpty(buildingAnimationTrigger))
            {
                return;
            }

            animator.SetTrigger(buildingAnimationTrigger);
        }
    }
}
