/*
 * Lists the three outcomes reported when an ad attempt ends: failed, finished or skipped.
 */
namespace H.Common.Ads
{
    public enum AdsResult
    {
        Failed,
        Finished,
        Skipped
    }
}
