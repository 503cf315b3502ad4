/*
 * Names the four kinds of ad a caller can ask an ad service to check or show.
 */
namespace H.Common.Ads
{
    public enum AdType
    {
        Death,
        Restart,
        Rewarded,
        Currency
    }
}
