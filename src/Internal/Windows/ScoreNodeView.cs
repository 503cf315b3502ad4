/*
 * Displays one leaderboard row: place with an English ordinal suffix, name, score and an avatar.
 * Prepare fills the texts at once and only stores the avatar URL. The avatar is loaded in OnEnable
 * when the row is prepared and has no sprite yet: the default sprite for an empty URL, a built-in
 * avatar for an all-digit URL, and otherwise a sprite fetched through the sprite cache.
 */
using System;
using System.Linq;
using H.Common.Utils;
using H.Framework.Utils;
using H.Framework.Windows;
using H.Internal.Avatars;
using UnityEngine;
using UnityEngine.UI;

namespace H.Internal.Windows
{
    public class ScoreNodeView : MonoBehaviour
    {
        [SerializeField] private GameObject firstPlaceIcon;
        [SerializeField] private Text placeField;
        [SerializeField] private AvatarView avatar;
        [SerializeField] private Text nameField;
        [SerializeField] private Text scoreField;

        private string avatarUrl;
        private bool isPrepared;

        public void Prepare(int place, string avatarUrl, string name, long score)
        {
            if (place == 1)
            {
                firstPlaceIcon.SetActive(true);
            }
            else
            {
                firstPlaceIcon.SetActive(false);
            }
            
            // Places ending in 11, 12 or 13 take "th": 112 gives lastTwoDigits 12, case 0,
            // "112th", while 122 gives 122 % 10 = 2 and "122nd".
            int lastTwoDigits = place % 100;
            switch (lastTwoDigits >= 11 && lastTwoDigits <= 13 ? 0 : place % 10)
            {
                case 1:
                    placeField.text = place.ToString("0") + "st";
                    break;
                case 2:
                    placeField.text = place.ToString("0") + "nd";
                    break;
                case 3:
                    placeField.text = place.ToString("0") + "rd";
                    break;
                default:
                    placeField.text = place.ToString("0") + "th";
                    break;
            }
            nameField.text = name;
            scoreField.text = score.ToString("0");
            this.avatarUrl = avatarUrl;
            isPrepared = true;
        }

        /// <summary>
        /// A row already enabled when Prepare runs gets its avatar only the next time it is
        /// enabled.
        /// </summary>
        void OnEnable()
        {
            if (isPrepared && avatar.GetSprite() == null)
            {
                FillAvatarImage(avatarUrl);
            }
        }

        private void FillAvatarImage(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                avatar.SetSprite(HInternal.Avatars.GetDefaultSprite(), false);
            }
            else if (url.All(char.IsDigit))
            {
                int avatarIndex = Int32.Parse(url);
                avatar.SetSprite(HInternal.Avatars.GetLocalSprite(avatarIndex, false), true);
            }
            else
            {
                CachedSpritesController controller = Singleton<CachedSpritesController>.GetInstance();
                controller.GetSprite(url, OnFinishLoadingWebAvatar, true);
            }
        }

        private void OnFinishLoadingWebAvatar(Sprite sprite)
        {
            // The web sprite arrives later, possibly after the row is destroyed; Unity's null
            // check on the destroyed component skips it then.
            if (avatar != null)
            {
                avatar.SetSprite(sprite, false);
            }
        }
    }
}
