using System;
using System.Collections.Generic;
using System.Linq;

namespace BriteNo.Models
{
    /// <summary>
    /// The tournament lobby's filter state: the tab (GameType "AT" all, "TX" Texas, "OH" Omaha) and the
    /// filter panel's checks. A tournament shows when it passes the tab and every group of checks.
    /// </summary>
    public static class TournamentFilters
    {
        public static string GameType = "AT";
        public static bool b_TexasSng = true, b_OmahaSng = true, b_TexasMtt = true, b_OmahaMtt = true;
        public static bool b_FreeRoll = true, b_GuranantedTour = true, b_NonGauranted = true;
        public static bool b_AnnouncedStatus = true, b_RegisteringStatus = true, b_RunningStatus = true, b_CancelledStatus = true, b_FinishStatus = true;
        public static bool b_LateRegistration, b_HideFullTourn;

        /// <summary>The statuses that show, rebuilt from the checks by ApplyFilters.</summary>
        public static List<string> l_Status { get; } = new List<string>();

        public static void SetGameType() => GameType = "AT";
        public static void SetTexasTab() => GameType = "TX";
        public static void SetOmahaTab() => GameType = "OH";

        /// <summary>Rebuilds the status list from the status checks.</summary>
        public static void ApplyFilters()
        {
            l_Status.Clear();
            if (b_AnnouncedStatus) l_Status.Add("Announced");
            if (b_RegisteringStatus) { l_Status.Add("Registering"); l_Status.Add("Late Reg"); }
            if (b_RunningStatus) l_Status.Add("Running");
            if (b_CancelledStatus) l_Status.Add("Cancelled");
            if (b_FinishStatus) l_Status.Add("Finished");
        }

        static bool IsOmaha(TournamentInfo t) => (t.GameType ?? "").StartsWith("PLO", StringComparison.OrdinalIgnoreCase) || (t.GameType ?? "").StartsWith("OH", StringComparison.OrdinalIgnoreCase);

        /// <summary>Whether a tournament shows under the current tab and checks.</summary>
        public static bool IsShown(TournamentInfo t)
        {
            bool omaha = IsOmaha(t);
            if (GameType == "TX" && omaha || GameType == "OH" && !omaha) return false;
            if (!(t.IsSTT ? (omaha ? b_OmahaSng : b_TexasSng) : (omaha ? b_OmahaMtt : b_TexasMtt))) return false;
            bool freeroll = t.IsFreeRoll == "Y";
            if (!(freeroll && b_FreeRoll || !freeroll && t.IsGuaranteed && b_GuranantedTour || !freeroll && !t.IsGuaranteed && b_NonGauranted)) return false;
            if (l_Status.Count == 0) ApplyFilters();
            if (!l_Status.Contains(t.Status ?? "", StringComparer.OrdinalIgnoreCase)) return false;
            if (b_LateRegistration && !t.IsLateReg) return false;
            return !(b_HideFullTourn && t.IsFull);
        }

        public static List<TournamentInfo> Filter(IEnumerable<TournamentInfo> list) => (list ?? Enumerable.Empty<TournamentInfo>()).Where(IsShown).ToList();
    }
}
