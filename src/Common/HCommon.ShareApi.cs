using H.Internal;

namespace H.Common
{
    public static partial class HCommon
    {
        /// <summary>
        /// Access share related api using this Share junction.
        /// </summary>
        public static class Share
        {
            /// <summary>
            /// Call sharing screenshot with right text.
            /// </summary>
            public static void ShareScreenshot()
            {
                // Assigned once by the format call below.
                string text;
                // Uses the score shown in the UI, not a stored best.
                long score = Common.HCommon.GameplayInterface.GetScore();
                // The app URL comes from HInternal.
                string url = HInternal.App.GetCurrentAppURL();
                // {0:0} prints the long with no decimals, e.g. 1234 stays "1234".
                text = string.Format("Check this out! I can't believe I just scored {0:0}. Download it and see if you can beat me! {1}", score, url);
                // Text and screenshot are shared together.
                H.Framework.HFramework.Share.ShareScreenshot(text);
            }
        }
    }
}
