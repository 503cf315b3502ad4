using System;
using H.Common.Utils;
using H.Framework;
using H.Framework.Utils;
using UnityEngine;
using UnityEngine.Events;

namespace H.Common
{
    public static partial class HCommon
    {
        /// <summary>
        /// Api object to access Social functionality of SDK. (FB)
        /// </summary>
        public static class Social
        {
            /// <summary>
            /// Lazily set.
            /// </summary>
            private static ISocialController socialController = null;

            //FB
            private static bool isInitialized = false;

            //FB Picture
            private static UnityAction<Sprite> onFBPictureFetched;

            /// <summary>
            /// Access runs InitSocialController first.
            /// </summary>
            private static ISocialController SocialController
            {
                get
                {
                    // Creates the controller if needed.
                    InitSocialController();
                    // Not null after init.
                    return socialController;
                }
            }

            /// <summary>
            /// Called when Facebook logIn finished.
            /// Boolean represents whether it succeeded (True) or failed (False).
            /// </summary>
            public static UnityAction<bool> OnLogInFBCompleted
            {
                get
                {
                    // Held on the controller.
                    return SocialController.OnLogInFBCompleted;
                }
                set
                {
                    // Replaces earlier handlers.
                    SocialController.OnLogInFBCompleted = value;
                }
            }

            /// <summary>
            /// Called when fetching for user name lands.
            /// String represents user name (if it succeeded/failed., it will return empty string [""]).
            /// </summary>
            public static UnityAction<string> OnFBNameFetched
            {
                get
                {
                    // Empty string on failure.
                    return SocialController.OnFBNameFetched;
                }
                set
                {
                    // Replaces earlier handlers.
                    SocialController.OnFBNameFetched = value;
                }
            }

            /// <summary>
            /// Called when fetching for user picture url lands.
            /// String represents user url.
            /// </summary>
            public static UnityAction<string> OnFBPictureURLFetched
            {
                get
                {
                    // This is the URL callback; the sprite one is kept separately.
                    return SocialController.OnFBPictureFetched;
                }
                set
                {
                    // Replaces earlier handlers; the internal OnPictureUrlFetched added at init
                    // stays first, once, so OnFBPictureFetched still receives sprites.
                    value -= OnPictureUrlFetched;
                    SocialController.OnFBPictureFetched = OnPictureUrlFetched;
                    SocialController.OnFBPictureFetched += value;
                }
            }

            /// <summary>
            /// Called when fetching for user profile picture is finished.
            /// Sprite represents profile picture (if it succeeded/failed.).
            /// </summary>
            public static UnityAction<Sprite> OnFBPictureFetched
            {
                get
                {
                    // Kept in a local field, not on the controller.
                    return onFBPictureFetched;
                }
                set
                {
                    // Read on each URL arrival, so later assignments take effect.
                    onFBPictureFetched = value;
                }
            }

            /// <summary>
            /// Called when player's LogOutFacebook function is called.
            /// </summary>
            public static UnityAction OnSignOut
            {
                get
                {
                    // Held on the controller.
                    return SocialController.OnSignOut;
                }
                set
                {
                    // Replaces earlier handlers.
                    SocialController.OnSignOut = value;
                }
            }

            /// <summary>
            /// Logs out of facebook and clears saved profile.
            /// </summary>
            internal static void FBLogOut()
            {
                // Raises OnSignOut through the controller.
                SocialController.LogOutFacebook();
            }

            /// <summary>
            /// Starts logIN process for Facebook.
            /// </summary>
            public static void LogInFacebook()
            {
                // The result arrives through OnLogInFBCompleted.
                SocialController.LogInFacebook();
            }

            /// <summary>
            /// Fetched user profile name.
            /// OnFBNameFetched is called on completion.
            /// </summary>
            public static void FetchFBName()
            {
                // The result arrives through OnFBNameFetched.
                SocialController.FetchProfileName();
            }

            /// <summary>
            /// Fetched user profile url.
            /// OnFBPictureFetched is called on completion.
            /// </summary>
            public static void FetchFBPicture()
            {
                // The URL arrives first, then the sprite.
                SocialController.FetchProfilePicture();
            }

            /// <summary>
            /// Returns if user is logged into FB or not.
            /// </summary>
            public static bool IsFBLoggedIn()
            {
                // The state is held by the controller.
                return SocialController.IsFBLoggedIn();
            }

            /// <summary>
            /// Creates the controller once and hooks up the URL handler once.
            /// </summary>
            internal static void InitSocialController()
            {
                // An existing one in the scene is reused.
                if (socialController == null)
                    socialController = GameObjectHelper.FindController<ISocialController, MockSocialController, SocialController>();
                // Created under the name "SocialController".
                if (socialController == null)
                    socialController = GameObjectHelper.AddController<ISocialController, MockSocialController, SocialController>("SocialController", true);

                // Guards against adding OnPictureUrlFetched twice.
                if (!isInitialized)
                {
                    // Turns the URL into a sprite through the cache.
                    socialController.OnFBPictureFetched += OnPictureUrlFetched;
                    // Later calls skip this block.
                    isInitialized = true;
                }
            }

            /// <summary>
            /// The third argument is passed as true.
            /// </summary>
            private static void OnPictureUrlFetched(string url)
            {
                //Call CachedSpritesController to fetch sprite for url.
                H.Framework.Utils.Singleton<CachedSpritesController>.GetInstance().GetSprite(url, onFBPictureFetched, true);
            }
        }
    }
}
