// Stands in for GoogleMobileAds.Api (Google Mobile Ads Unity plugin 3.x): the types that the
// vendored interfaces in src/GoogleMobileAds/Common name; the ads themselves are in Ads.cs.
using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The targeting of an ad request; the game asks for no targeting.
    /// </summary>
    public class AdRequest
    {
        internal AdRequest()
        {
        }

        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    /// <summary>
    /// Payload of an ad loader's failure event.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Payload of an ad loader's custom native template event.
    /// </summary>
    public class CustomNativeEventArgs : EventArgs
    {
    }
}
