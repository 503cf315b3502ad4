/*
 * Sign-in warning texts and Facebook identifiers shared by the auth code.
 */
namespace H.Framework.Auth
{
    public static class FirebaseAuthConst
    {
        public const string FB_PROVIDER_ID = "facebook.com";
        public const string FB_USER_ALREADY_LINKED = "already associated with a different user account";

        /// <summary>
        /// The faulted texts end in a colon and space so an error message can follow, as
        /// FacebookManager appends result.Error.
        /// </summary>
        public const string FIREBASE_WARN_FAULTED = "Firebase sign-in encountered an error: ";
        public const string FIREBASE_WARN_CANCELED = "Firebase sign-in was canceled.";
        public const string FACEBOOK_WARN_FAULTED = "Facebook sign-in encountered an error: ";
        public const string FACEBOOK_WARN_CANCELED = "Facebook sign-in was canceled.";
    }
}
