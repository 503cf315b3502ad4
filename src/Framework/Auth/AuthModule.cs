using H.Framework.Utils;
using UnityEngine;
using UnityEngine.Events;

namespace H.Framework.Auth
{
    /// <summary>
    /// Facade over the Firebase sign-in service. HFramework adds its listeners to these fields
    /// after the module is made, so the service's events call the fields as they stand then.
    /// </summary>
    public class AuthModule : MonoBehaviour
    {
        public UnityAction onSignIn;
        public UnityAction<bool> onFBSignIn;
        public UnityAction<string> onFBMerge;
        public UnityAction onSignOut;
        public UnityAction<string> onSignInFromOffline;

        private IAuthService authService;

        public IUser CurrentUser { get { return authService.CurrentUser; } }
        public bool IsFBAuthenticated { get { return authService.IsFacebookAuthenticated; } }
        public bool IsOffline { get { return authService.IsOffline; } }

        /// <summary>
        /// The service sits on this object, so its offline retry coroutine runs as long as the
        /// module lives.
        /// </summary>
        private void Awake()
        {
            authService = gameObject.AddComponent<FirebaseAuthService>();
            authService.OnSignIn = () => Dispatch(onSignIn);
            authService.OnSignOut = () => Dispatch(onSignOut);
            authService.OnSignInFB = linked => HUtils.DispatchHandler(onFBSignIn, linked);
            authService.OnFBMerge = oldUid => HUtils.DispatchHandler(onFBMerge, oldUid);
            authService.OnSignInFromOffline = oldUid => HUtils.DispatchHandler(onSignInFromOffline, oldUid);
        }

        public void SignIn()
        {
            authService.SignIn();
        }

        public void SignInAnon()
        {
            authService.SignInAnon();
        }

        public void SignInFacebook()
        {
            authService.SignInWithFacebook();
        }

        public void SignOut()
        {
            authService.SignOut();
        }

        public void DeleteUser()
        {
            authService.DeleteUser();
        }

        private static void Dispatch(UnityAction handler)
        {
            if (handler != null)
            {
                handler();
            }
        }
    }
}
