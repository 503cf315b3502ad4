using System;

namespace H.Framework.CrossPromo
{
    /// <summary>
    /// A promoted game: its link, its icon, and the result screen button's two images.
    /// </summary>
    [Serializable]
    public class PromoGame
    {
        public string gameName;
        public string promoUrl;
        public string spriteUrl;
        public string resultButtonDownUrl;
        public string resultButtonUpUrl;

        public bool IsIconSet()
        {
            return !string.IsNullOrEmpty(spriteUrl);
        }

        public bool IsResultSet()
        {
            return !string.IsNullOrEmpty(resultButtonDownUrl) && !string.IsNullOrEmpty(resultButtonUpUrl);
        }
    }
}
