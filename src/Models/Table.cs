namespace BriteNo.Models
{
    /// <summary>
    /// A cash table as the lobby lists it (and the base of the rows built from it): ids, game,
    /// stakes, limits, seats and the table's rules.
    /// </summary>
    public class Table : ChangePropertyClass
    {
        public string tableid { get; set; }
        public string TableName { get; set; }
        public string GameID { get; set; }
        public string GameName { get; set; }
        public string ShowGameType { get; set; }
        public string MoneyType { get; set; }
        public string SmallBlind { get; set; }
        public string BigBlind { get; set; }
        public string Blinds { get; set; }
        public string StakeType { get; set; }
        public string StakeAmt { get; set; }
        public string Min_Limit { get; set; }
        public string Max_Limit { get; set; }
        public string Maxplayers { get; set; }
        public string TotalPlayers { get; set; }
        public string AvlPlayers { get; set; }
        public string WaitingPlrs { get; set; }
        public string AvgPot { get; set; }
        public string GameSpeed { get; set; }
        public string RPercent { get; set; }
        public string MRake { get; set; }
        public string Images { get; set; }
        public string ColorCode { get; set; }
        public string Password { get; set; }
        public bool IsBadBeatJackpot { get; set; }
        public bool IsAnonymous { get; set; }
        public bool IsForceFullyRIT { get; set; }
        public bool IsGPSEnable { get; set; }
        public bool IsWatcher { get; set; }
        /// <summary>The tournament table server of a tournament row, "ip" and "port".</summary>
        public string TourneyIP { get; set; }
        public string TourneyPORT { get; set; }
        /// <summary>The tournament a tournament table belongs to, its name and its current blinds "small/big".</summary>
        public string Tournamentid { get; set; }
        public string TournamentName { get; set; }
        public string CurrentLevel { get; set; }
    }
}
