/*
 * Signs in to Facebook through the framework's auth service, then fetches the signed-in user's
 * name, profile picture and age range from the Graph API. Awake subscribes to the framework's
 * Facebook sign-in event. On each sign-in the three profile requests start, the saved statistics
 * ID type is set to the Facebook value, and the login callback runs. Callers receive the name and
 * picture URL through the public UnityAction properties. The age range goes only to analytics, as
 * a bucket.
 */
using H.Common.Analytics;
using H.Framework;
using H.Internal;
using Facebook.MiniJSON;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;

namespace H.Common
{
    public class SocialController : MonoBehaviour, ISocialController
    {
        const string TEEN = "teen";
        const string YOUNG_ADULT = "young_adult";
        const string ADULT = "adult";

        private UnityAction<string> onFBNameFetched;
        private UnityAction<string> onFBImageFetched;
        private UnityAction<bool> onLogInFBCompleted;

        public UnityAction<bool> OnLogInFBCompleted
        {
            get { return onLogInFBCompleted; }
            set { onLogInFBCompleted = value; }
        }

        public UnityAction<string> OnFBNameFetched
        {
            get { return onFBNameFetched; }
            set { onFBNameFetched = value; }
        }

        public UnityAction<string> OnFBPictureFetched
        {
            get { return onFBImageFetched; }
            set { onFBImageFetched = value; }
        }

        /// <summary>
        /// Reads and writes the auth service's sign-out handler directly, so setting it replaces
        /// any handler already there.
        /// </summary>
        public UnityAction OnSignOut
        {
            get { return HFramework.Auth.SignOutHandler; }

            set { HFramework.Auth.SignOutHandler = value; }
        }

        public void LogInFacebook()
        {
            HFramework.Auth.SignInFacebook();            
        }

        public void FetchProfilePicture()
        {
            // Requests a 256 by 256 square picture; OnFBGetPicture reads the link from the nested
            // picture.data.url field of the reply.
            FB.API("/me?fields=picture.type(square).width(256).height(256)", HttpMethod.GET, OnFBGetPicture);
        }

        public void FetchProfileName()
        {
            FB.API("/me?fields=name", HttpMethod.GET, OnFBGetName);
        }

        public void FetchProfileAgeRange()
        {
            FB.API("me?fields=age_range", HttpMethod.GET, OnFBGetAgeRange);
        }

        public bool IsFBLoggedIn()
        {
            return HFramework.Auth.IsFBAuthenticated;
        }

        public void LogOutFacebook()
        {
            HFramework.Auth.SignOut();
        }

        void Awake()
        {
            // Sign-ins started by LogInFacebook report back through this handler.
            HFramework.Auth.SignInFBHandler += OnFbSignInCompleted;
        }

        private void OnFbSignInCompleted(bool firstTimeSignIn)
        {
            FetchProfileName();
            FetchProfilePicture();
            FetchProfileAgeRange();
            // Marks the saved profile statistics as belonging to a Facebook ID, which MergeSave
            // later ranks above every other ID type.
            HInternal.Save.GetProfileStatisticsSave().IDType = AnalyticsConst.VALUE_FACEBOOK_ID;

            // The three Graph requests above are asynchronous, so this callback runs without
            // waiting for their results.
            if(onLogInFBCompleted != null)
            {
                onLogInFBCompleted(firstTimeSignIn);
            }            
        }

        /// <summary>
        /// Walks picture.data.url in the response. A failed request is skipped, so the saved
        /// picture stays.
        /// </summary>
        private void OnFBGetPicture(IGraphResult result)
        {
            if (result.Error != null) return;
            // picture.type=square
            var responseDict = Json.Deserialize(result.RawResult) as Dictionary<string, object>;
            responseDict = responseDict["picture"] as Dictionary<string, object>;
            responseDict = responseDict["data"] as Dictionary<string, object>;
            string imageUrl = responseDict["url"].ToString();
            if (onFBImageFetched != null)
            {
                onFBImageFetched(imageUrl);
            }            
        }

        private void OnFBGetName(IGraphResult result)
        {
            var responseDict = Json.Deserialize(result.RawResult) as Dictionary<string, object>;
            if(onFBNameFetched != null)
            {
                // A failed request carries an error instead of the name: an empty string.
                onFBNameFetched(result.Error == null ? responseDict["name"].ToString() : "");
            }            
        }

        private void OnFBGetAgeRange(IGraphResult result)
        {
            // A failed request carries no age range to log.
            if (result.Error != null) return;
            // The range arrives as a nested object; only its lower bound, min, is used.
            var responseDict = Json.Deserialize(result.RawResult) as Dictionary<string, object>;
            var age_range = responseDict["age_range"] as Dictionary<string, object>;
            int min_age = int.Parse(age_range["min"].ToString());

            // Buckets by that lower bound: a min below 18 gives teen, 18 to 20 gives young_adult,
            // and 21 or more gives adult. For example, min 18 becomes young_adult and min 21
            // becomes adult.
            string age = TEEN;
            if(min_age >= 18) age = YOUNG_ADULT;
            if(min_age >= 21) age = ADULT;

            // The single bucket parameter is sent once, with the three analytics targets combined
            // as flags.
            Dictionary<string, object> parameters = new Dictionary<string, object> { { AnalyticsConst.PARAM_AGE_RANGE, age } };
            HCommon.Analytics.LogCustomEvent(new CustomEventData(AnalyticsEventConst.FB_CONNECT_AGE_RANGE, AnalyticsConst.VALUE_MENU,
                                                                            AnalyticsConst.VALUE_OPTIONS, AnalyticsConst.VALUE_FACEBOOK,
                                                                            parameters, AnalyticsTarget.HBI | AnalyticsTarget.Firebase | AnalyticsTarget.AppsFlyer));
        }
    }
}
