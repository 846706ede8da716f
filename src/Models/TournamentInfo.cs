/*
 * Plain data holder with no logic of its own. Its first block keeps the tournament's identity,
 * server endpoint, stakes and level details, all as text. The second block is what
 * TournamentFilters.IsShown reads to decide whether a lobby row shows: GameType, IsSTT,
 * IsFreeRoll, IsGuaranteed, Status, IsLateReg and IsFull.
 */
using System.Collections.Generic;

namespace BriteNo.Models
{
    /// <summary>A tournament as the lobby and the tournament pages know it: its table server, stakes and levels.</summary>
    public class TournamentInfo
    {
        public string Tournamentid { get; set; }
        public string tableid { get; set; }
        public string TournamentName { get; set; }
        public string TourType { get; set; }
        public string GameID { get; set; }
        /// <summary>
        /// TournamentFilters counts a value beginning with "PLO" or "OH", in any case, as Omaha;
        /// anything else, null included, counts as Texas.
        /// </summary>
        public string GameType { get; set; }
        public string MoneyType { get; set; }
        public string StakeType { get; set; }
        public string Maxplayers { get; set; }
        /// <summary>
        /// Endpoint and port are both kept as strings, so any reader must parse the port itself.
        /// </summary>
        public string TourneyIP { get; set; }
        public string TourneyPORT { get; set; }
        public string TourStart { get; set; }
        public string CurrentLevel { get; set; }
        public string LevelTime { get; set; }
        public string ReBuyChips { get; set; }
        public string AddonChips { get; set; }
        // The lobby row and the registration popup: what the tournament is, costs and shows.
        public long TourID { get; set; }
        public string Password { get; set; }
        public string TourName { get; set; }
        public string ColorCode { get; set; }
        public string HeaderImageURL { get; set; }
        public string ShowGameType { get; set; }
        /// <summary>
        /// Matched, ignoring case, against TournamentFilters.l_Status; a null status is compared as
        /// an empty string and so never shows.
        /// </summary>
        public string Status { get; set; }
        public string StartAndTime { get; set; }
        public string Players { get; set; }
        public string WinningAmt { get; set; }
        public string BuyInPts { get; set; }
        public string BuyIn { get; set; }
        public double TourneyChips { get; set; }
        public double VipPoints { get; set; }
        /// <summary>
        /// A string flag: only exactly "Y" counts as a freeroll, and a freeroll is then judged by
        /// b_FreeRoll alone, not by IsGuaranteed.
        /// </summary>
        public string IsFreeRoll { get; set; }
        public string AcceptTicket { get; set; }
        public string GenericTicket { get; set; }
        public string SpecificTicket { get; set; }
        public bool IsAllowRegWithVIPPoints { get; set; }
        public bool IsAllowRegWithTournyChip { get; set; }
        public int ReBuys { get; set; }
        public int AddOns { get; set; }
        /// <summary>
        /// Chooses whether IsShown checks the sit-and-go flags or the Mtt flags for the
        /// tournament's game.
        /// </summary>
        public bool IsSTT { get; set; }
        public bool IsGuaranteed { get; set; }
        public bool IsFull { get; set; }
        public bool IsLateReg { get; set; }
        public bool IsPassword { get; set; }
        public bool IsTourbo { get; set; }
        public bool IsFast { get; set; }
        public bool IsReEntry { get; set; }
        public bool IsBounty { get; set; }
        public bool IsDoubleUp { get; set; }
    }
}
