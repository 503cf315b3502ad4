/*
 * Signs the player in through Firebase Auth, either anonymously or with a Facebook token, and
 * falls back to a local offline identity kept in PlayerPrefs. A failed anonymous sign-in switches
 * to offline mode. That mode sets a PlayerPrefs flag and retries anonymously every authRetryTimer
 * seconds until a try succeeds, and then the offline id's save data is merged. Facebook sign-in
 * links the token onto the current Firebase user. When that account is already linked elsewhere,
 * or no user exists, it signs in as the Facebook account and merges the previous id's data
 * instead. Callers learn of results only through the assignable UnityAction callbacks.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using H.Common;
using H.Framework.Utils;
using H.Common.Analytics;
using Firebase.Auth;
using Firebase.Extensions;
using System.Threading.Tasks;
using Facebook.Unity;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace H.Framework.Auth
{
	internal class FirebaseAuthService : MonoBehaviour, IAuthService
	{
        /// <summary>
        /// Message shown in the error window when a Facebook link or credential sign-in fails; as a
        /// public static field, other code can replace it.
        /// </summary>
        public static string FB_SIGNIN_ERROR = "Could not connect to Facebook. Check Your internet connection";


        /// <summary>
        /// PlayerPrefs key whose non-zero int marks offline mode; SignInOffline sets it and a
        /// successful anonymous sign-in deletes it. SignIn tests only that the key exists, while
        /// IsOfflineAuth also reads its value.
        /// </summary>
        private const string OFFLINE_FLAG_KEY = "hasOfflineUser";
        /// <summary>
        /// PlayerPrefs key holding the offline user's generated GUID; nothing here deletes it, so
        /// later offline sessions reuse the same id.
        /// </summary>
        private const string OFFLINE_UID = "offlineUID";

        /// <summary>
        /// Set in Awake from FirebaseAuth.DefaultInstance; members that use it before Awake has run
        /// would meet null.
        /// </summary>
        FirebaseAuth auth;

        UnityAction onSignIn;
        UnityAction<string> onSignInFromOffline;
        UnityAction<bool> onSignInFB;
        UnityAction<string> onFBMerge;
        UnityAction onSignOut;

        UnityAction<string> signInAnonError;
        UnityAction<string> signInFBError;

		/// <summary>
		/// Uid whose save data LogInFacebookAccount merges into the Facebook account; it is set
		/// just before a credential sign-in, cleared after the merge, and left as is when that
		/// sign-in fails.
		/// </summary>
		string oldUidToMerge;

        /// <summary>
        /// Seconds TryAuthAnon waits before each anonymous retry while offline; e.g. with 15, a
        /// failed attempt is tried again 15 seconds later.
        /// </summary>
        public float authRetryTimer = 15f;

        /// <summary>
        /// True only while the offline flag is stored with a non-zero value; reading it has no side
        /// effects, unlike CurrentUser.
        /// </summary>
        public bool IsOffline
        {
            get
            {
                return IsOfflineAuth();
            }
        }

        #region IAuthService implementation

        public UnityAction OnSignIn
        {
            get
            {
                return onSignIn;
            }
            set
            {
                onSignIn = value;
            }
        }

        /// <summary>
        /// Raised with true when Facebook was linked onto the current user, and with false when the
        /// service signed in as the Facebook account instead.
        /// </summary>
        public UnityAction<bool> OnSignInFB
        {
            get
            {
                return onSignInFB;
            }
            set
            {
                onSignInFB = value;
            }
        }

        public UnityAction<string> OnFBMerge
        {
            get
            {
                return onFBMerge;
            }

            set
            {
                onFBMerge = value;
            }
        }

        /// <summary>
        /// Raised by SignOut, and also by OnAuthStateChanged whenever Firebase reports no current
        /// user.
        /// </summary>
        public UnityAction OnSignOut
        {
            get
            {
                return onSignOut;
            }
            set
            {
                onSignOut = value;
            }
        }

        /// <summary>
        /// Handed to HandleTaskWarning when an anonymous sign-in fails; AnonAuthCompleted then
        /// still switches to offline mode.
        /// </summary>
        public UnityAction<string> OnSignInAnonError
        {
            get
            {
                return signInAnonError;
            }
            set
            {
                signInAnonError = value;
            }
        }

        /// <summary>
        /// Receives the error from the Facebook SDK path through FBSignInError, and from a failed
        /// Facebook credential sign-in.
        /// </summary>
        public UnityAction<string> OnSignInFBError
        {
            get
            {
                return signInFBError;
            }
            set
            {
                signInFBError = value;
            }
        }

        public UnityAction<string> OnSignInFromOffline
        {
            get
            {
                return onSignInFromOffline;
            }
            set
            {
                onSignInFromOffline = value;
            }
        }

        /// <summary>
        /// With a Firebase user already restored, this only announces sign-in. Otherwise it resumes
        /// offline mode if an earlier launch left the flag key, or starts an anonymous sign-in
        /// whose callback announces the result.
        /// </summary>
        public void SignIn()
        {
            if (auth.CurrentUser == null)
            {
                if (PlayerPrefs.HasKey(OFFLINE_FLAG_KEY))
                {
                    // SignInOffline tells of the offline user only on the switch to it, which an
                    // earlier launch made, so this launch tells of it here.
                    DispatchOnSignIn();
                    SignInOffline();
                }
                else
                {
                    SignInAnon();		
                }
            }
            else
            {
                DispatchOnSignIn();
            }
        }

        /// <summary>
        /// Only errors thrown while starting the task are caught here; a failed task is handled in
        /// AnonAuthCompleted.
        /// </summary>
        public void SignInAnon()
        {            
            try
            {
                // The continuation runs on Unity's main thread once the task finishes, as
                // AnonAuthCompleted starts coroutines and uses PlayerPrefs.
                auth.SignInAnonymouslyAsync().ContinueWithOnMainThread(AnonAuthCompleted);
            }
            catch (System.Exception ex)
            {
                Debug.LogWarning(ex.Message);
            }
        }

        public void SignInWithFacebook()
        {
            // FacebookManager calls back either FBSignInError or FacebookSignInComplete with the
            // access token.
            FacebookManager.SignInFacebook(FBSignInError, FacebookSignInComplete);
        }

        /// <summary>
        /// Logs the failed-connect event before passing the error on, so the event is sent even
        /// when no callback is assigned.
        /// </summary>
        void FBSignInError(string error)
        {
            HCommon.Analytics.LogCustomEvent(new CustomEventData("fb_connect_failed", AnalyticsConst.VALUE_MENU, AnalyticsConst.VALUE_OPTIONS,
                AnalyticsConst.VALUE_FACEBOOK, AnalyticsTarget.HBI | AnalyticsTarget.Firebase | AnalyticsTarget.AppsFlyer));

            if (signInFBError != null)
            {
                signInFBError(error);
            }
        }

        /// <summary>
        /// Acts only when a Firebase user exists and leaves the offline flag and id untouched; it
        /// signs out of Facebook before Firebase.
        /// </summary>
        public void SignOut()
        {
			if (auth.CurrentUser != null)
			{
	            FacebookManager.SignOutFacebook();
	            auth.SignOut();
	            if (onSignOut != null)
	            {
	                onSignOut();
	            }
			}
        }

        /// <summary>
        /// Reading this has side effects: with no Firebase user and offline mode off, it switches
        /// to offline mode, announcing sign-in and scheduling an anonymous retry, before returning
        /// the offline profile. A Firebase user yields a fresh HUser snapshot on each read; if
        /// building that throws, the offline branches run instead.
        /// </summary>
        public IUser CurrentUser
        {
            get
            {
                if (auth != null && auth.CurrentUser != null)
                {
                    try
                    {
                        return new HUser(auth.CurrentUser);
                    }
                    catch (System.Exception ex)
                    {
                        Debug.LogWarning(ex.Message);
                    }
                }
                if (IsOfflineAuth())
                {
                    return GetOfflineProfile();
                }
                SignInOffline();
                return GetOfflineProfile();
            }
        }

        /// <summary>
        /// Reads FirebaseAuth.DefaultInstance directly, the same instance Awake stores in auth, and
        /// is true when any provider entry of the user has the Facebook provider id.
        /// </summary>
        public bool IsFacebookAuthenticated
		{
			get
			{
				if (FirebaseAuth.DefaultInstance.CurrentUser == null)
				{
					return false;
				}

				foreach (var profile in FirebaseAuth.DefaultInstance.CurrentUser.ProviderData)
				{
					if (profile.ProviderId == FirebaseAuthConst.FB_PROVIDER_ID)
					{
						return true;
					}
				}
				return false;
			}
		}
        #endregion

        #region Internal Methods

        /// <summary>
        /// Must run before SignIn and the other members that use auth.
        /// </summary>
        void Awake()
        {
            auth = FirebaseAuth.DefaultInstance;
            auth.StateChanged += OnAuthStateChanged;
        }

        void OnAuthStateChanged(object sender, EventArgs e)
        {
            if (auth.CurrentUser == null && onSignOut != null)
            {
                onSignOut.Invoke();
            }
        }

        /// <summary>
        /// On failure, SignInOffline schedules another attempt, so failures repeat with one try per
        /// authRetryTimer seconds. On success after offline play, the flag is removed and
        /// PlayerSave merges the offline uid's data before sign-in is announced, so listeners get
        /// OnSignIn a second time, now with a Firebase user.
        /// </summary>
        void AnonAuthCompleted(Task<FirebaseUser> task)
        {
            bool isError = task.HandleTaskWarning(signInAnonError, 
                FirebaseAuthConst.FIREBASE_WARN_FAULTED, 
                FirebaseAuthConst.FIREBASE_WARN_CANCELED);
            
            if (isError)
            {
                SignInOffline();
                return;
            }
            if (PlayerPrefs.HasKey(OFFLINE_FLAG_KEY))
            {
                PlayerPrefs.DeleteKey(OFFLINE_FLAG_KEY);
                HFramework.PlayerSave.MergeAccountsFromOffline(GetOfflineProfile().UId);                
            }
            DispatchOnSignIn();
        }

        /// <summary>
        /// Each call starts its own TryAuthAnon coroutine, so calling it while a retry is pending
        /// leaves two attempts scheduled.
        /// </summary>
        public void SignInOffline()
        {
            if (!IsOfflineAuth())
            {
                PlayerPrefs.SetInt(OFFLINE_FLAG_KEY, 1);
                DispatchOnSignIn();
            }
            StartCoroutine(TryAuthAnon());
        }

        void DispatchOnSignIn()
        {
            if (onSignIn != null)
            {
                onSignIn.Invoke();
            }
        }

        /// <summary>
        /// WaitForSeconds uses scaled time, so while Time.timeScale is 0 the retry does not come
        /// due.
        /// </summary>
        IEnumerator TryAuthAnon()
        {
            yield return new WaitForSeconds(authRetryTimer);
            // A sign-in that went through meanwhile cleared the flag; another would sign in again.
            if (IsOfflineAuth())
            {
                SignInAnon();
            }
        }

        /// <summary>
        /// With a Firebase user, this tries to link the Facebook credential onto it. Without one,
        /// it notes the current uid for merging and signs in as the Facebook account; reading
        /// CurrentUser there yields the offline profile and switches offline mode on if it was off.
        /// </summary>
        void FacebookSignInComplete(string accessToken)
        {
            var credential = FacebookAuthProvider.GetCredential(accessToken);
            try
            {
				if (auth.CurrentUser != null)
				{
		            auth.CurrentUser.LinkWithCredentialAsync(credential).ContinueWithOnMainThread(LinkFacebookAccount);
				}
				else
				{
					oldUidToMerge = CurrentUser.UId;

					auth.SignInWithCredentialAsync(credential).ContinueWithOnMainThread(LogInFacebookAccount);
				}
            }
            catch (System.Exception ex)
            {
                Debug.LogWarning(ex.Message);
            }
        }

		void LinkFacebookAccount(Task<FirebaseUser> task)
		{
			// The link fails this way when the Facebook account already belongs to another
			// Firebase user; the service then signs in as that user and merges the current user's
			// data into it.
			if (IsUsedAccount(task))
			{
				// Rebuilt from the Facebook SDK's current access token, as the credential from
				// FacebookSignInComplete is not passed along.
				var FBcredential = FacebookAuthProvider.GetCredential(AccessToken.CurrentAccessToken.TokenString);

				oldUidToMerge = auth.CurrentUser.UserId;
				try
				{
					auth.SignInWithCredentialAsync(FBcredential).ContinueWithOnMainThread(LogInFacebookAccount);
				}
				catch (System.Exception ex)
				{
					Debug.LogWarning(ex.Message);
				}
			}
			else
			{
				// No callback is passed, so a failed link only logs a warning and opens the error
				// window; OnSignInFBError is not raised.
				bool isError = task.HandleTaskWarning(null, FirebaseAuthConst.FACEBOOK_WARN_FAULTED, FirebaseAuthConst.FACEBOOK_WARN_CANCELED);
	            if (!isError)
				{
					LogEventOnFacebookLoginSuccess(task);
					HUtils.DispatchHandler(onSignInFB, true);
					DispatchOnSignIn();
				}
				else
				{
					HCommon.Windows.OpenError("fbSignInError", FB_SIGNIN_ERROR, null, ()=>{});
				}
			}
		}

		/// <summary>
		/// Splits the Facebook display name on spaces and adds first name, last name and email only
		/// when there are at least two parts. E.g. "First Middle Last" gives first "First" and last
		/// "Middle", while a single word sends the event with no parameters.
		/// </summary>
		void LogEventOnFacebookLoginSuccess(Task<FirebaseUser> task)
		{
			var providerInfo =  task.Result.ProviderData.FirstOrDefault(x => x.ProviderId == FirebaseAuthConst.FB_PROVIDER_ID);
			string[] names = providerInfo.DisplayName.Split(' ');
			Dictionary<string,object> param = new Dictionary<string, object>();

			if (names.Count() >= 2)
			{
				param = new Dictionary<string, object>()
				{   
					{ AnalyticsConst.PARAM_FIRST_NAME, names[0] },
					{ AnalyticsConst.PARAM_LAST_NAME, names[1] },
					{ AnalyticsConst.PARAM_EMAIL, providerInfo.Email },
				};
			}

			HCommon.Analytics.LogCustomEvent(new CustomEventData("fb_connect_completed", AnalyticsConst.VALUE_MENU, AnalyticsConst.VALUE_OPTIONS,
				AnalyticsConst.VALUE_FACEBOOK, param, AnalyticsTarget.HBI | AnalyticsTarget.Firebase | AnalyticsTarget.AppsFlyer));
		}

		/// <summary>
		/// Detects the already-linked case by searching the exception text for
		/// FB_USER_ALREADY_LINKED, so it depends on the wording of Firebase's error.
		/// </summary>
		bool IsUsedAccount(Task<FirebaseUser> task)
		{
			if (task.IsFaulted || task.IsCanceled)
			{
				if (task.Exception != null && task.Exception.ToString().Contains(FirebaseAuthConst.FB_USER_ALREADY_LINKED))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Completion for both credential sign-ins. On failure it shows the error window and keeps
		/// oldUidToMerge. On success it merges that uid's data once and clears it, so a later
		/// sign-in does not merge again, then reports false to OnSignInFB.
		/// </summary>
		void LogInFacebookAccount(Task<FirebaseUser> task)
		{
			bool isError = task.HandleTaskWarning(signInFBError, 
				FirebaseAuthConst.FACEBOOK_WARN_FAULTED, 
				FirebaseAuthConst.FACEBOOK_WARN_CANCELED);

			if (isError)
			{
                HCommon.Windows.OpenError("fbSignInError", FB_SIGNIN_ERROR, null, ()=>{});
                return;
			}
            
            LogEventOnFacebookLoginSuccess(task);
			if (!string.IsNullOrEmpty(oldUidToMerge))
			{
				HFramework.PlayerSave.MergeAccountsFromFB(oldUidToMerge);
				oldUidToMerge = string.Empty;
			}

			HUtils.DispatchHandler(onSignInFB, false);
			DispatchOnSignIn();
		}

        /// <summary>
        /// PlayerPrefs.GetString returns an empty string for a missing key, so the first call
        /// creates and stores a new GUID and later calls return the same one; the profile has no
        /// display name or avatar.
        /// </summary>
        IUser GetOfflineProfile()
        {
            string uid = PlayerPrefs.GetString(OFFLINE_UID);
            if (uid == string.Empty)
            {
                uid = System.Guid.NewGuid().ToString();
                PlayerPrefs.SetString(OFFLINE_UID, uid);
            }
            return new HUser(uid);
        }

        /// <summary>
        /// False when the key is absent or stored as 0; Convert.ToBoolean treats any non-zero int
        /// as true.
        /// </summary>
        bool IsOfflineAuth()
        {
            if (PlayerPrefs.HasKey(OFFLINE_FLAG_KEY))
            {
                return Convert.ToBoolean(PlayerPrefs.GetInt(OFFLINE_FLAG_KEY));
            }
            return false;
        }

        /// <summary>
        /// Precondition: a Firebase user is signed in, as CurrentUser is used here without a check.
        /// </summary>
        public void DeleteUser()
        {
            auth.CurrentUser.DeleteAsync().ContinueWithOnMainThread((task) => {
                // A failed deletion, e.g. one that needs a recent login, is logged as a warning.
                if (!task.HandleTaskWarning(null, "Deleting the user encountered an error: ", "Deleting the user was canceled."))
                {
                    Debug.Log("User deleted");
                }
            });
        }
        #endregion
    }
}
