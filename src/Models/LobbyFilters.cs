using System.Collections.Generic;

namespace BriteNo.Models
{
    /// <summary>
    /// The cash-game lobby's filter state: the game tab (GameType), the filter panel's checks (b_…)
    /// and the lists sent to the server (l_…), which ApplyFilters builds from the checks. An empty
    /// list means "any".
    /// </summary>
    public static class LobbyFilters
    {
        /// <summary>The tab: "AT" all, "TX", "OH", "HILO", "5CARD", "6CARD", "7CARD".</summary>
        public static string GameType = "AT";
        public static string Moneytype = "R";

        public static bool b_TexasTbl, b_TexasRITTbl, b_OmahaTbl, b_OmahaRITTbl, b_Omaha5CardTbl, b_Omaha5CardRITTbl,
            b_Omaha6CardTbl, b_Omaha6CardTblRITTbl, b_Omaha7CardTbl, b_Omaha7CardTblRITTbl;
        public static bool b_SpeedNormal, b_SpeedTurbo, b_SpeedSuperTurbo;
        public static bool b_NoLimit, b_PotLimit, b_BetLimit;
        public static bool b_NinePlayers, b_EightPlayers, b_SixPlayers, b_FourPlayers, b_TwoPlayers;
        public static bool b_MicroStakes, b_LowStakes, b_MediumStakes, b_HighStakes;
        public static bool b_PrivateTbl, b_HideFullTbl, b_HideEmptyTbl, b_BadBeatsTbl, b_AnonymousTbl;

        public static List<string> l_GameType { get; } = new List<string>();
        public static List<string> l_GameSpeed { get; } = new List<string>();
        public static List<string> l_LimitType { get; } = new List<string>();
        public static List<string> l_PlayersType { get; } = new List<string>();
        public static List<string> l_StakesType { get; } = new List<string>();

        /// <summary>The "All" tab: no game is singled out.</summary>
        public static void SetGameType() => SetTab();
        public static void SetTexasTab() => SetTab(texas: true);
        public static void SetOmahaTab() => SetTab(omaha: true);
        public static void SetOmahaHILOTab() => SetTab();
        public static void SetOmaha5CardTab() => SetTab(omaha5: true);
        public static void SetOmaha6CardTab() => SetTab(omaha6: true);
        public static void SetOmaha7CardTab() => SetTab(omaha7: true);

        /// <summary>A tab checks its game (with its run-it-twice variant) and unchecks the others.</summary>
        static void SetTab(bool texas = false, bool omaha = false, bool omaha5 = false, bool omaha6 = false, bool omaha7 = false)
        {
            b_TexasTbl = b_TexasRITTbl = texas;
            b_OmahaTbl = b_OmahaRITTbl = omaha;
            b_Omaha5CardTbl = b_Omaha5CardRITTbl = omaha5;
            b_Omaha6CardTbl = b_Omaha6CardTblRITTbl = omaha6;
            b_Omaha7CardTbl = b_Omaha7CardTblRITTbl = omaha7;
            ApplyFilters();
        }

        /// <summary>Rebuilds the lists sent to the server from the checks.</summary>
        public static void ApplyFilters()
        {
            Fill(l_GameType, (b_TexasTbl, "TX"), (b_TexasRITTbl, "TXRIT"), (b_OmahaTbl, "OH"), (b_OmahaRITTbl, "OHRIT"),
                (b_Omaha5CardTbl, "O5"), (b_Omaha5CardRITTbl, "O5RIT"), (b_Omaha6CardTbl, "O6"), (b_Omaha6CardTblRITTbl, "O6RIT"),
                (b_Omaha7CardTbl, "O7"), (b_Omaha7CardTblRITTbl, "O7RIT"), (GameType == "HILO", "HILO"));
            Fill(l_GameSpeed, (b_SpeedNormal, "N"), (b_SpeedTurbo, "T"), (b_SpeedSuperTurbo, "ST"));
            Fill(l_LimitType, (b_NoLimit, "NL"), (b_PotLimit, "PL"), (b_BetLimit, "FL"));
            Fill(l_PlayersType, (b_NinePlayers, "9"), (b_EightPlayers, "8"), (b_SixPlayers, "6"), (b_FourPlayers, "4"), (b_TwoPlayers, "2"));
            Fill(l_StakesType, (b_MicroStakes, "MICRO"), (b_LowStakes, "LOW"), (b_MediumStakes, "MEDIUM"), (b_HighStakes, "HIGH"));
        }

        static void Fill(List<string> list, params (bool on, string code)[] options)
        {
            list.Clear();
            foreach (var option in options)
                if (option.on) list.Add(option.code);
        }
    }
}
