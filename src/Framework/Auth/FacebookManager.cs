using Facebook.Unity;
using UnityEngine.Events;

namespace H.Framework.Auth
{
    /// <summary>
    /// Facebook login for Firebase: the SDK needs its Init finished before any call, and a new
    /// launch starts uninitialised, so each call waits for Init when it has not run yet.
    /// </summary>
    public static class FacebookManager
    {
        /// <summary>
        /// The e-mail is asked for because the fb_connect_completed event sends it.
        /// </summary>
        private static readonly string[] READ_PERMISSIONS = { "public_profile", "email" };

        /// <summary>
        /// onSuccess gets the access token, which Firebase turns into a credential.
        /// </summary>
        public static void SignInFacebook(UnityAction<string> onError, UnityAction<string> onSuccess)
        {
            WhenInitialized(() => FB.LogInWithReadPermissions(READ_PERMISSIONS, result =>
            {
                if (result.Cancelled)
                {
                    onError(FirebaseAuthConst.FACEBOOK_WARN_CANCELED);
                }
                else if (result.AccessToken == null)
                {
                    onError(FirebaseAuthConst.FACEBOOK_WARN_FAULTED + result.Error);
                }
                else
                {
                    onSuccess(result.AccessToken.TokenString);
                }
            }));
        }

        public static void SignOutFacebook()
        {
            WhenInitialized(FB.LogOut);
        }

        private static void WhenInitialized(InitDelegate call)
        {
            if (FB.IsInitialized)
            {
                call();
            }
            else
            {
                FB.Init(call);
            }
        }
    }
}
