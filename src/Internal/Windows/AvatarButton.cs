/*
 * Shows one avatar on a Unity button and lights a frame when it is the current avatar. Prepare
 * stores the url, loads the sprite into the sibling AvatarView and sets the frame. After that, the
 * Avatars change event keeps the frame in sync; it is subscribed in Awake and removed in
 * OnDestroy. Clicking makes this url current and updates leaderboard info.
 */
using H.Common;
using H.Internal.Avatars;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace H.Internal.Windows
{
    [RequireComponent(typeof(AvatarView), typeof(Button))]
    public class AvatarButton : MonoBehaviour
    {
        private string url;
        [SerializeField] private GameObject buttonFrame;

        private void Awake()
        {
            // Subscribing here, before Prepare runs, means RefreshSelect can be called while url
            // and the view's sprite are still unset.
            HInternal.Avatars.OnChangeCurrentAvatar += RefreshSelect;
        }

        public void Prepare(string url, Sprite currentAvatarSprite)
        {
            this.url = url;
            var buildIn = false;
            var avatar = HInternal.Avatars.GetSprite(url, out buildIn, false);
            var avatarView = GetComponent<AvatarView>();
            avatarView.SetSprite(avatar, buildIn);
            RefreshSelect(currentAvatarSprite, buildIn);
        }

        public void RefreshSelect(Sprite currentAvatarSprite, bool isBuildIn)
        {
            var avatarView = GetComponent<AvatarView>();
            // The frame is active only when the view's sprite equals the current avatar sprite.
            buttonFrame.SetActive(avatarView.GetSprite() == currentAvatarSprite);
        }

        [UsedImplicitly]
        public void SetCurrentAvatar()
        {
            HInternal.Avatars.SetCurrentAvatar(url, false);
            HCommon.Leaderboards.UpdateLeaderboardInfo();
        }

        [UsedImplicitly]
        public void DisableButton()
        {
            var button = GetComponent<Button>();
            button.interactable = false;
        }

        [UsedImplicitly]
        public void EnableButton()
        {
            var button = GetComponent<Button>();
            button.interactable = true;
        }

        private void OnDestroy()
        {
            // During application quit, the unsubscribe is skipped.
            if (GameController.IsQuitting) return;
            HInternal.Avatars.OnChangeCurrentAvatar -= RefreshSelect;
        }
    }
}
