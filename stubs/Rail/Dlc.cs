// Stand-in for the Rail SDK's DLC helper: no DLC is owned unless a test's own call says so with
// RailDlcOwnership.Set; nothing in the game calls that.
using System.Collections.Generic;

namespace rail
{
    public interface IRailDlcHelper
    {
        RailResult AsyncCheckAllDlcsStateReady(string user_data);
        bool IsOwnedDlc(RailDlcID dlc_id);
    }

    /// <summary>For tests only: which DLCs the player owns.</summary>
    public static class RailDlcOwnership
    {
        internal static readonly HashSet<ulong> owned = new HashSet<ulong>();

        public static void Set(ulong dlc_id, bool isOwned)
        {
            if (isOwned) owned.Add(dlc_id);
            else owned.Remove(dlc_id);
        }
    }

    class RailDlcHelperImpl : IRailDlcHelper
    {
        public RailResult AsyncCheckAllDlcsStateReady(string user_data)
        {
            rail_api.Post(RAILEventID.kRailEventDlcCheckAllDlcsStateReadyResult);
            return RailResult.kSuccess;
        }

        public bool IsOwnedDlc(RailDlcID dlc_id)
        {
            return dlc_id != null && RailDlcOwnership.owned.Contains(dlc_id.id_);
        }
    }
}
