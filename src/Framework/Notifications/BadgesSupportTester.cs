/*
 * Decides whether notification badges should be shown on this device. In the editor it answers
 * false. Otherwise it asks Android which package handles the HOME intent, that is the current
 * launcher, and rejects the launchers in a fixed list. It relies on the Unity Android player,
 * since the context comes from UnityPlayer.currentActivity.
 */
using System.Collections.Generic;
using UnityEngine;

namespace H.Framework.Notifications
{
    public static class BadgesSupportTester
    {
        private static readonly List<string> unsupportedLaunchers = new List<string>()
        {
            "com.lge.launcher", "com.lge.launcher2", "com.lge.launcher3",
        };

        public static bool TestDevice()
        {
            if (Application.isEditor)
            {
                return false;
            }

            return IsLauncherSupported(GetLauncher());
        }

        private static bool IsLauncherSupported(string launcher)
        {
            // Exact string match, so any launcher package not in the list, including a variant
            // name, counts as supported.
            return !unsupportedLaunchers.Contains(launcher);
        }

        private static string GetLauncher()
        {
            AndroidJavaObject context = GetAndroidContext();
            var packageManager = context.Call<AndroidJavaObject>("getPackageManager");

            AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent", "android.intent.action.MAIN");
            // addCategory returns the same Intent, so the reassignment keeps the object that now
            // carries the HOME category.
            intent = intent.Call<AndroidJavaObject>("addCategory", "android.intent.category.HOME");

            AndroidJavaObject resolveInfo = packageManager.Call<AndroidJavaObject>("resolveActivity", new object[] {intent, 65536});
            AndroidJavaObject activityInfo = resolveInfo.Get<AndroidJavaObject>("activityInfo");

            return activityInfo.Get<string>("packageName");
        }

        private static AndroidJavaObject GetAndroidContext()
        {
            AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activityObject = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
            return activityObject.Call<AndroidJavaObject>("getApplicationContext");
        }
    }
}
