// Stand-in for the GameAnalytics SDK (GameAnalyticsSDK.GameAnalytics): nothing is sent; every
// event is written to the log.
using UnityEngine;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static void Initialize()
        {
            Debug.Log("GameAnalytics: initialized");
        }

        public static void NewDesignEvent(string eventName)
        {
            Debug.Log("GameAnalytics: design event " + eventName);
        }

        public static void NewDesignEvent(string eventName, float eventValue)
        {
            Debug.Log("GameAnalytics: design event " + eventName + " = " + eventValue);
        }
    }
}
