using System;

namespace H.Framework.Windows.Config
{
    /// <summary>
    /// A button of the result screen that opens a URL, with its image and analytics tag.
    /// </summary>
    [Serializable]
    public class UrlButtonData
    {
        public string url;
        public string imageUrl;
        public string analyticsTag;
    }
}
