/*
 * Turns avatar identifiers into sprites: an empty string gives the default sprite, an all-digit
 * string indexes the local list, and anything else gives the last fetched Facebook picture. While
 * enabled it listens to sign-in and social events, stores the Facebook picture URL in the saved
 * profile and, when the player's current avatar is that URL, re-applies it through
 * HInternal.Avatars.SetCurrentAvatar with force. This raises OnChangeCurrentAvatar for views and
 * refreshes leaderboard info.
 */
using H.Common;
using H.Common.Utils;
using H.Framework.Utils;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

namespace H.Internal.Avatars
{
    public class AvatarsController : Singleton<AvatarsController>
    {
        [SerializeField]
        private Material singleMaterial = null;
        public Material SingleMaterial
        {
            get { return singleMaterial; }
        }

        [SerializeField]
        private Sprite defaultAvatar = null;
        /// <summary>
        /// Not serialized, and filled only by OnFinishLoadingFacebookAvatar, so URL lookups return
        /// null until a picture has arrived.
        /// </summary>
        private Sprite facebookAvatar = null;

        [SerializeField]
        private List<Sprite> localAvatars = null;

        /// <summary>
        /// Invoked by HInternal.Avatars.SetCurrentAvatar with the new sprite and its build-in flag;
        /// views add handlers through that facade.
        /// </summary>
        private UnityAction<Sprite, bool> onChangeCurrentAvatar = null;
        public UnityAction<Sprite, bool> OnChangeCurrentAvatar
        {
            get { return onChangeCurrentAvatar; }
            set { onChangeCurrentAvatar = value; }
        }

        public int LocalAvatarCount
        {
            get
            {
                return localAvatars.Count;
            }
        }

        /// <summary>
        /// Paired with the removals in OnDisable so a disabled controller receives no social or
        /// sign-in callbacks.
        /// </summary>
        private void OnEnable()
        {
            HCommon.App.OnSignInCompleted += TryLoadLocalFacebookAvatar;
            HCommon.Social.OnFBPictureFetched += OnFinishLoadingFacebookAvatar;
            HCommon.Social.OnFBPictureURLFetched += OnGetWebAvatarURL;
        }

        /// <summary>
        /// After sign-in, a URL saved in an earlier session is loaded through the sprite cache,
        /// which reports back through OnFinishLoadingFacebookAvatar; with no saved URL nothing
        /// happens.
        /// </summary>
        private void TryLoadLocalFacebookAvatar()
        {
            var url = GetCurrentFacebookAvatarUrl();
            if(string.IsNullOrEmpty(url))
            {
                return;
            }

            var cachedSpritesController = Singleton<CachedSpritesController>.GetInstance();
            cachedSpritesController.GetSprite(url, OnFinishLoadingFacebookAvatar, true);
        }

        /// <summary>
        /// The URL is saved first because GetCurrentFacebookAvatarUrl reads it back from the
        /// profile; the current avatar is then switched to it even if the picture itself has not
        /// been fetched yet.
        /// </summary>
        private void OnGetWebAvatarURL(string url)
        {
            var profile = HCommon.Save.GetProfile();

            profile.localFacebookAvatarURL = url;

            HCommon.Save.SaveProfile(profile);

            HInternal.Avatars.SetCurrentAvatar(GetCurrentFacebookAvatarUrl(), true);
            HCommon.Leaderboards.UpdateLeaderboardInfo();
        }

        private void OnFinishLoadingFacebookAvatar(Sprite sprite)
        {
            facebookAvatar = sprite;

            var url = GetCurrentFacebookAvatarUrl();
            
            // Only a player whose current avatar is the Facebook URL gets a refresh; a player
            // using a local avatar keeps it.
            if (HInternal.Avatars.GetCurrentAvatarUrl() == url)
            {
                HInternal.Avatars.SetCurrentAvatar(GetCurrentFacebookAvatarUrl(), true);
                HCommon.Leaderboards.UpdateLeaderboardInfo();
            }
        }

        public string GetCurrentFacebookAvatarUrl()
        {
            var profile = HCommon.Save.GetProfile();
            return profile.localFacebookAvatarURL;
        }
        
        public Sprite GetSprite(string url, out bool isBuildIn, bool isCurrentPlayer)
        {
            if (string.IsNullOrEmpty(url))
            {
                isBuildIn = false;

                return GetDefaultSprite();
            }

            // An identifier such as "3" is treated as a build-in index and resolved by
            // GetLocalSprite.
            if (url.All(char.IsDigit))
            {
                isBuildIn = true;
                var identifier = int.Parse(url);

                return GetLocalSprite(identifier, isCurrentPlayer);
            }
            else
            {
                isBuildIn = false;

                return GetFacebookSprite();
            }
        }
        
        public Sprite GetLocalSprite(int id, bool isCurrentPlayer)
        {
            if (id >= 0 && id < localAvatars.Count)
            {
                return localAvatars[id];
            }

            // An out-of-range id, e.g. 7 with five sprites, is replaced by a random index. For the
            // current player that index is saved through SetCurrentAvatar, so later lookups stay
            // on the same sprite. ToString("0") writes plain digits, so the saved id passes the
            // all-digit test.
            var identifier = UnityEngine.Random.Range(0, localAvatars.Count);

            if (isCurrentPlayer)
            {
                HInternal.Avatars.SetCurrentAvatar(identifier.ToString("0"));
            }

            return localAvatars[identifier];
        }

        public Sprite GetDefaultSprite()
        {
            return defaultAvatar;
        }

        private Sprite GetFacebookSprite()
        {
            return facebookAvatar;
        }

        private void OnDisable()
        {
            HCommon.App.OnSignInCompleted -= TryLoadLocalFacebookAvatar;
            HCommon.Social.OnFBPictureFetched -= OnFinishLoadingFacebookAvatar;
            HCommon.Social.OnFBPictureURLFetched -= OnGetWebAvatarURL;
        }
    }
}
