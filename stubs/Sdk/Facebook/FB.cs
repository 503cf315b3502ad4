// Stands in for the Facebook SDK for Unity (Facebook.Unity.FB): init, read-permission login,
// logout and Graph API calls, answered by the local stand-in account of FacebookStandIn.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    /// <summary>
    /// Called once FB.Init has finished.
    /// </summary>
    public delegate void InitDelegate();

    /// <summary>
    /// Called with the result of a login or Graph request, on the frame after the call.
    /// </summary>
    public delegate void FacebookDelegate<T>(T result);

    /// <summary>
    /// The HTTP verb of a Graph request; the stand-in answers GET.
    /// </summary>
    public enum HttpMethod
    {
        GET,
    }

    public static class FB
    {
        /// <summary>
        /// True once Init has completed (false again after an engine reset, like a new launch).
        /// </summary>
        public static bool IsInitialized
        {
            get { return FacebookStandIn.Initialized; }
        }

        /// <summary>
        /// True when initialized and an access token is held (one kept from an earlier run counts).
        /// </summary>
        public static bool IsLoggedIn
        {
            get { return AccessToken.CurrentAccessToken != null; }
        }

        /// <summary>
        /// Initializes the SDK on the next frame, restoring a token kept from an earlier login,
        /// then calls onInit.
        /// </summary>
        public static void Init(InitDelegate onInit)
        {
            Engine.Post(() =>
            {
                FacebookStandIn.Initialized = true;
                if (onInit != null)
                {
                    onInit();
                }
            });
        }

        /// <summary>
        /// Signs the device's stand-in Facebook account in (making it on first use) with a fresh
        /// token holding the given permissions; the callback runs on the next frame.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            FacebookStandIn.RequireInit("LogInWithReadPermissions");
            List<string> granted = permissions != null ? new List<string>(permissions) : new List<string>();
            Engine.Post(() =>
            {
                LoginResult result = FacebookStandIn.LogIn(granted);
                if (callback != null)
                {
                    callback(result);
                }
            });
        }

        /// <summary>
        /// Forgets the access token at once.
        /// </summary>
        public static void LogOut()
        {
            FacebookStandIn.RequireInit("LogOut");
            FacebookStandIn.LogOut();
        }

        /// <summary>
        /// Sends a Graph request such as "/me?fields=name,picture.width(256)" for the signed-in
        /// account; the result (JSON or an error) arrives on the next frame.
        /// </summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
        {
            FacebookStandIn.RequireInit("API");
            string token = FacebookStandIn.Token;
            Engine.Post(() =>
            {
                GraphResult result = FacebookStandIn.Graph(query, method, token);
                if (callback != null)
                {
                    callback(result);
                }
            });
        }
    }
}
