namespace H.Framework.Utils
{
    /// <summary>
    /// The store page of an app, by its bundle identifier.
    /// </summary>
    public static class StoreURL
    {
        private const string PLAY_STORE_URL = "https://play.google.com/store/apps/details?id={0}";

        public static string GetStoreURL(string bundleIdentifier)
        {
            return string.Format(PLAY_STORE_URL, bundleIdentifier);
        }
    }
}
