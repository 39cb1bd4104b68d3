// Stand-in for the Rail SDK's statistic and achievement helpers: a player's stats and achievement
// progress are kept in memory for the run; a request answers through its event.
using System.Collections.Generic;

namespace rail
{
    public interface IRailStatisticHelper
    {
        IRailPlayerStats CreatePlayerStats(RailID player);
    }

    public interface IRailPlayerStats
    {
        RailResult AsyncRequestStats(string user_data);
    }

    public interface IRailAchievementHelper
    {
        IRailPlayerAchievement CreatePlayerAchievement(RailID player);
    }

    public interface IRailPlayerAchievement
    {
        RailResult AsyncRequestAchievement(string user_data);
        RailResult AsyncTriggerAchievementProgress(string name, uint current_value);
        RailResult GetAchievementInfo(string name, ref string achievement_info);
    }

    class RailStatisticHelperImpl : IRailStatisticHelper
    {
        public IRailPlayerStats CreatePlayerStats(RailID player) { return new RailPlayerStatsImpl(); }
    }

    class RailPlayerStatsImpl : IRailPlayerStats
    {
        public RailResult AsyncRequestStats(string user_data)
        {
            rail_api.Post(RAILEventID.kRailEventStatsPlayerStatsReceived);
            return RailResult.kSuccess;
        }
    }

    class RailAchievementHelperImpl : IRailAchievementHelper
    {
        public IRailPlayerAchievement CreatePlayerAchievement(RailID player) { return new RailPlayerAchievementImpl(); }
    }

    class RailPlayerAchievementImpl : IRailPlayerAchievement
    {
        // Progress by achievement name, shared by every handle for the run.
        static readonly Dictionary<string, uint> progress = new Dictionary<string, uint>();

        public RailResult AsyncRequestAchievement(string user_data)
        {
            rail_api.Post(RAILEventID.kRailEventAchievementPlayerAchievementReceived);
            return RailResult.kSuccess;
        }

        public RailResult AsyncTriggerAchievementProgress(string name, uint current_value)
        {
            progress[name] = current_value;
            return RailResult.kSuccess;
        }

        /// <summary>The achievement's progress as JSON ({"name":..., "cur_value":...}); an achievement never triggered is unknown.</summary>
        public RailResult GetAchievementInfo(string name, ref string achievement_info)
        {
            uint value;
            if (!progress.TryGetValue(name, out value)) return RailResult.kFailure;
            achievement_info = "{\"name\":\"" + name + "\",\"cur_value\":" + value + "}";
            return RailResult.kSuccess;
        }
    }
}
