/*
 * Social login contract for Facebook, with calls to sign in, sign out and fetch the profile name
 * and picture.
 */
using UnityEngine;
using UnityEngine.Events;

namespace H.Common
{
    public interface ISocialController
    {
        UnityAction OnSignOut { get; set; }
        /// <summary>
        /// Receives a bool after a login attempt; the fetch callbacks receive the name or picture
        /// as strings.
        /// </summary>
        UnityAction<bool> OnLogInFBCompleted { get; set;}
        UnityAction<string> OnFBNameFetched { get; set; }
        UnityAction<string> OnFBPictureFetched { get; set; }

        void LogInFacebook();
        
        void FetchProfilePicture();
        
        void FetchProfileName();

        bool IsFBLoggedIn();

        void LogOutFacebook();
    }
}
