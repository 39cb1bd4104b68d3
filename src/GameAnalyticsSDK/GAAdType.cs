/*
 * Ad types for GameAnalytics, numbered from 0 with Undefined first.
 */
namespace GameAnalyticsSDK
{
    public enum GAAdType
    {
        Undefined,
        Video,
        RewardedVideo,
        Playable,
        Interstitial,
        OfferWall,
        Banner
    }
}
