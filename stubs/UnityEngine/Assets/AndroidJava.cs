// Stand-in for UnityEngine.AndroidJavaObject and AndroidJavaClass (Unity can't be had here): the
// game never runs on Android, so there is no Java VM. A handle names a Java class and keeps its
// fields; the few Android calls that src makes are answered as on a device where no other app is
// installed and no default home launcher is chosen (the system's chooser, package "android",
// answers the home intent). Any other call does nothing, returns null and logs a warning.
namespace UnityEngine
{
    using System;
    using System.Collections.Generic;

    public class AndroidJavaObject : IDisposable
    {
        private const string UnityPlayer = "com.unity3d.player.UnityPlayer";
        private const string Activity = "com.unity3d.player.UnityPlayerActivity";
        private const string Context = "android.app.Application";
        private const string PackageManager = "android.content.pm.PackageManager";
        private const string Intent = "android.content.Intent";

        private readonly Dictionary<string, object> fields = new Dictionary<string, object>();

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            if (className == Intent && args != null && args.Length > 0)
            {
                this.fields["action"] = args[0];
            }
        }

        /// <summary>The Java class that the handle names.</summary>
        internal string className { get; private set; }

        public void Call(string methodName, params object[] args)
        {
            this.Invoke(methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return As<T>(this.Invoke(methodName, args));
        }

        public T Get<T>(string fieldName)
        {
            object value;
            if (!this.fields.TryGetValue(fieldName, out value))
            {
                Debug.LogWarning("AndroidJavaObject: no field " + this.className + "." + fieldName + " off Android.");
            }

            return As<T>(value);
        }

        public void Dispose()
        {
        }

        internal static T As<T>(object value)
        {
            return value is T ? (T)value : default(T);
        }

        /// <summary>The Android calls that src makes, as on a device with nothing else installed.</summary>
        private object Invoke(string methodName, object[] args)
        {
            object first = args != null && args.Length > 0 ? args[0] : null;
            switch (this.className + "." + methodName)
            {
                case Activity + ".getApplicationContext":
                    return new AndroidJavaObject(Context);
                case Activity + ".getPackageManager":
                case Context + ".getPackageManager":
                    return new AndroidJavaObject(PackageManager);
                case Activity + ".startActivity":
                    Debug.Log("startActivity: " + Describe(first));
                    return null;
                case Intent + ".addCategory":
                    this.fields["category"] = first;
                    return this;
                case PackageManager + ".getLaunchIntentForPackage":
                    // Only this app is installed.
                    if (first as string == Application.identifier)
                    {
                        AndroidJavaObject launch = new AndroidJavaObject(Intent, "android.intent.action.MAIN");
                        launch.fields["package"] = first;
                        return launch;
                    }

                    return null;
                case PackageManager + ".resolveActivity":
                    AndroidJavaObject activityInfo = new AndroidJavaObject("android.content.pm.ActivityInfo");
                    activityInfo.fields["packageName"] = "android";
                    AndroidJavaObject resolveInfo = new AndroidJavaObject("android.content.pm.ResolveInfo");
                    resolveInfo.fields["activityInfo"] = activityInfo;
                    return resolveInfo;
                default:
                    Debug.LogWarning("AndroidJavaObject: " + this.className + "." + methodName + " can't be called off Android.");
                    return null;
            }
        }

        private static string Describe(object value)
        {
            AndroidJavaObject o = value as AndroidJavaObject;
            if (o == null)
            {
                return value == null ? "null" : value.ToString();
            }

            object package;
            o.fields.TryGetValue("package", out package);
            return o.className + (package != null ? " " + package : string.Empty);
        }

        /// <summary>The static fields of a class; only UnityPlayer.currentActivity exists.</summary>
        internal static object GetStaticField(string className, string fieldName)
        {
            if (className == UnityPlayer && fieldName == "currentActivity")
            {
                return new AndroidJavaObject(Activity);
            }

            Debug.LogWarning("AndroidJavaClass: no static field " + className + "." + fieldName + " off Android.");
            return null;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        public T GetStatic<T>(string fieldName)
        {
            return As<T>(GetStaticField(this.className, fieldName));
        }
    }
}
