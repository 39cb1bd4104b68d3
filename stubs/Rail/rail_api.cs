// Stand-in for the Rail platform SDK (namespace rail): start-up succeeds; asynchronous requests
// queue their answer events, which RailFireEvents hands to the registered callbacks.
using System;
using System.Collections.Generic;

namespace rail
{
    public delegate void RailEventCallBackHandler(RAILEventID event_id, IntPtr data);

    public static class rail_api
    {
        static readonly Dictionary<RAILEventID, List<RailEventCallBackHandler>> handlers = new Dictionary<RAILEventID, List<RailEventCallBackHandler>>();
        static readonly Queue<RAILEventID> pending = new Queue<RAILEventID>();
        static readonly IRailFactory factory = new RailFactoryImpl();

        /// <summary>Whether the game must be started again through the platform: never here.</summary>
        public static bool RailNeedRestartAppForCheckingEnvironment(RailGameID game_id, int argc, string[] argv)
        {
            return false;
        }

        public static bool RailInitialize()
        {
            return true;
        }

        /// <summary>Shuts the SDK down: the callbacks and the unanswered events are dropped.</summary>
        public static void RailFinalize()
        {
            handlers.Clear();
            pending.Clear();
        }

        public static IRailFactory RailFactory()
        {
            return factory;
        }

        public static void CSharpRailRegisterEvent(RAILEventID event_id, RailEventCallBackHandler handler)
        {
            List<RailEventCallBackHandler> list;
            if (!handlers.TryGetValue(event_id, out list))
            {
                list = new List<RailEventCallBackHandler>();
                handlers.Add(event_id, list);
            }
            list.Add(handler);
        }

        /// <summary>Hands every queued event to its callbacks, in the order the requests were made.</summary>
        public static void RailFireEvents()
        {
            int count = pending.Count;
            for (int i = 0; i < count; i++)
            {
                RAILEventID event_id = pending.Dequeue();
                List<RailEventCallBackHandler> list;
                if (!handlers.TryGetValue(event_id, out list)) continue;
                // Every callback here gets IntPtr.Zero as its data, so a handler finds no event
                // data to read, unlike the Rail SDK, which hands the callback the event's data.
                foreach (RailEventCallBackHandler handler in list.ToArray())
                    handler(event_id, IntPtr.Zero);
            }
        }

        internal static void Post(RAILEventID event_id)
        {
            pending.Enqueue(event_id);
        }
    }

    public enum RailResult
    {
        kSuccess = 0,
        kFailure = 1,
    }

    public enum RAILEventID
    {
        kRailEventStatsPlayerStatsReceived = 1,
        kRailEventAchievementPlayerAchievementReceived = 2,
        kRailEventDlcCheckAllDlcsStateReadyResult = 3,
    }

    public class RailID
    {
        public ulong id_;
    }

    public class RailGameID
    {
        public ulong id_;
    }

    public class RailDlcID
    {
        public ulong id_;
    }

    public interface IRailFactory
    {
        IRailStatisticHelper RailStatisticHelper();
        IRailAchievementHelper RailAchievementHelper();
        IRailDlcHelper RailDlcHelper();
    }

    class RailFactoryImpl : IRailFactory
    {
        readonly IRailStatisticHelper stats = new RailStatisticHelperImpl();
        readonly IRailAchievementHelper achievements = new RailAchievementHelperImpl();
        readonly IRailDlcHelper dlcs = new RailDlcHelperImpl();

        public IRailStatisticHelper RailStatisticHelper() { return stats; }
        public IRailAchievementHelper RailAchievementHelper() { return achievements; }
        public IRailDlcHelper RailDlcHelper() { return dlcs; }
    }
}
