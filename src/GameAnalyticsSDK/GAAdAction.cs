/*
 * Ad action kinds for GameAnalytics, numbered from 0, Undefined first.
 */
namespace GameAnalyticsSDK
{
    public enum GAAdAction
    {
        Undefined,
        Clicked,
        Show,
        FailedShow,
        RewardReceived,
        Request,
        Loaded
    }
}
