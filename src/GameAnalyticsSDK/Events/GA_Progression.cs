/*
 * Gives GameAnalytics progression events a single entry point. Each NewEvent overload fills the
 * progression tiers it lacks with null and, where it takes an int score, turns it into a nullable,
 * then hands everything to CreateEvent. CreateEvent picks the wrapper call with a score when one
 * was given and the plain call otherwise, passing fields on as given.
 */
using System.Collections.Generic;


namespace GameAnalyticsSDK.Events
{
    
    public static class GA_Progression
    {
        /// <summary>
        /// Only the first tier is set here; the other two tiers and the score go on as null.
        /// </summary>
        public static void NewEvent(GAProgressionStatus progressionStatus, string progression01, IDictionary<string, object> fields)
        {
            GA_Progression.CreateEvent(progressionStatus, progression01, null, null, null, fields);
        }

        public static void NewEvent(GAProgressionStatus progressionStatus, string progression01, string progression02, IDictionary<string, object> fields)
        {
            GA_Progression.CreateEvent(progressionStatus, progression01, progression02, null, null, fields);
        }

        public static void NewEvent(GAProgressionStatus progressionStatus, string progression01, string progression02, string progression03, IDictionary<string, object> fields)
        {
            GA_Progression.CreateEvent(progressionStatus, progression01, progression02, progression03, null, fields);
        }

        public static void NewEvent(GAProgressionStatus progressionStatus, string progression01, int score, IDictionary<string, object> fields)
        {
            GA_Progression.CreateEvent(progressionStatus, progression01, null, null, score, fields);
        }

        public static void NewEvent(GAProgressionStatus progressionStatus, string progression01, string progression02, int score, IDictionary<string, object> fields)
        {
            GA_Progression.CreateEvent(progressionStatus, progression01, progression02, null, score, fields);
        }

        public static void NewEvent(GAProgressionStatus progressionStatus, string progression01, string progression02, string progression03, int score, IDictionary<string, object> fields)
        {
            GA_Progression.CreateEvent(progressionStatus, progression01, progression02, progression03, score, fields);
        }

        /// <summary>
        /// A score of 0 still counts as present, since the choice rests on HasValue and not on the
        /// value; the early return keeps the plain call from also running.
        /// </summary>
        private static void CreateEvent(GAProgressionStatus progressionStatus, string progression01, string progression02, string progression03, int? score, IDictionary<string, object> fields)
        {
            if (score.HasValue)
            {
                Wrapper.GA_Wrapper.AddProgressionEventWithScore(progressionStatus, progression01, progression02, progression03, score.Value, fields);
                return;
            }
            Wrapper.GA_Wrapper.AddProgressionEvent(progressionStatus, progression01, progression02, progression03, fields);
        }
    }
}
