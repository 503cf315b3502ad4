// Stand-in for UnityEngine.Debug (Unity can't be had here): each message is one line of the log,
// which the stand-in engine prints and keeps.
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Log(Text(message));
        }

        public static void LogWarning(object message)
        {
            Engine.Log("Warning: " + Text(message));
        }

        public static void LogError(object message)
        {
            Engine.Log("Error: " + Text(message));
        }

        public static void LogFormat(string format, params object[] args)
        {
            Log(string.Format(format, args));
        }

        public static void LogWarningFormat(string format, params object[] args)
        {
            LogWarning(string.Format(format, args));
        }

        public static void LogErrorFormat(string format, params object[] args)
        {
            LogError(string.Format(format, args));
        }

        private static string Text(object message)
        {
            return message == null ? "Null" : message.ToString();
        }
    }
}
