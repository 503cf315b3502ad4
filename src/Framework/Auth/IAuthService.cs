/*
 * Authentication contract for anonymous, offline and Facebook sign-in, sign-out and user deletion,
 * reporting results through settable callbacks.
 */
using UnityEngine.Events;

namespace H.Framework.Auth
{
	public interface IAuthService
	{
		UnityAction OnSignIn { get; set; }
		UnityAction<bool> OnSignInFB { get; set; }
		/// <summary>
		/// The merge, offline and error callbacks each receive a string, and OnSignInFB receives a
		/// bool.
		/// </summary>
		UnityAction<string> OnFBMerge { get; set; }
		UnityAction OnSignOut { get; set; }
		UnityAction<string> OnSignInFromOffline { get; set; }
		UnityAction<string> OnSignInAnonError { get; set;}
		UnityAction<string> OnSignInFBError { get; set;}

		IUser CurrentUser { get; }
		bool IsFacebookAuthenticated { get; }
		bool IsOffline { get; }

		void SignIn();
		void SignInAnon();
		void SignInOffline();
		void SignInWithFacebook();
		void SignOut();
		void DeleteUser();
	}
}
