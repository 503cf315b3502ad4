/*
 * Launches another Android app by package name, or opens its store page through the app-URL lookup
 * when the package has no launch intent. The Java references it creates are disposed at the end.
 */
using UnityEngine;
using H.Internal;

namespace H.Common
{
    public static class BundleHelper
    {
        public static void OpenApp(string appBundle)
        {
            bool isAppInstalled = false;

            AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject globalPackageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");

            AndroidJavaObject launchIntent = null;

            launchIntent = globalPackageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", appBundle);
            // Android returns null when no launchable package with that name is installed.
            isAppInstalled = launchIntent != null;

            if (!isAppInstalled)
            {
                var url = HInternal.App.GetAppURL(appBundle);
                Application.OpenURL(url);
            }
            else
                currentActivity.Call("startActivity", launchIntent);

            unityPlayerClass.Dispose(); currentActivity.Dispose(); globalPackageManager.Dispose(); if (launchIntent != null) launchIntent.Dispose();
        }
    }   
}
