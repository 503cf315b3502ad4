// Stand-in for UnityEngine.Screen (Unity can't be had here): the size in pixels of a portrait
// phone screen, 1080 x 1920 unless the start or a test sets another; back to that on Engine.Reset.
namespace UnityEngine
{
    public static class Screen
    {
        internal const int DefaultWidth = 1080;
        internal const int DefaultHeight = 1920;

        static Screen()
        {
            width = DefaultWidth;
            height = DefaultHeight;
            Engine.Resetting += () =>
            {
                width = DefaultWidth;
                height = DefaultHeight;
            };
        }

        public static int width { get; internal set; }

        public static int height { get; internal set; }
    }
}
