// Stand-in for the GameAnalytics SDK's native wrapper (GameAnalyticsSDK.Wrapper.GA_Wrapper), which
// GA_Progression calls: nothing is sent; every event is written to the log.
using System.Collections.Generic;
using UnityEngine;

namespace GameAnalyticsSDK.Wrapper
{
    public static class GA_Wrapper
    {
        /// <summary>
        /// The fields argument is ignored, so custom fields never appear in the log, while the
        /// GameAnalytics SDK sends them with the event.
        /// </summary>
        public static void AddProgressionEvent(GAProgressionStatus progressionStatus, string progression01, string progression02, string progression03, IDictionary<string, object> fields)
        {
            Debug.Log("GameAnalytics: progression event " + progressionStatus + " " + Levels(progression01, progression02, progression03));
        }

        public static void AddProgressionEventWithScore(GAProgressionStatus progressionStatus, string progression01, string progression02, string progression03, int score, IDictionary<string, object> fields)
        {
            Debug.Log("GameAnalytics: progression event " + progressionStatus + " " + Levels(progression01, progression02, progression03) + " score " + score);
        }

        static string Levels(string progression01, string progression02, string progression03)
        {
            string levels = progression01;
            if (!string.IsNullOrEmpty(progression02)) levels += ":" + progression02;
            if (!string.IsNullOrEmpty(progression03)) levels += ":" + progression03;
            return levels;
        }
    }
}
