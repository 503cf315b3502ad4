using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// These settings apply to the whole ad SDK, not to one ad, so any change reaches every ad
    /// shown afterwards.
    /// </summary>
    public interface IMobileAdsClient
    {
        ///Initialize MobileAds program with the given app ID.
        void Initialize(string appId);

        /// Sets the app's volume with the given value, from 0.0 through 1.0
        void SetApplicationVolume(float volume);

        /// Sets whether the app's audio should be muted
        void SetApplicationMuted(bool muted);

        /// Sets whether the app should pause on background while an ad is showing.
        /// This is iOS only.
        void SetiOSAppPauseOnBackground(bool pause);
    }
}
