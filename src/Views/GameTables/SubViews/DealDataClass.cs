namespace BriteNo.Views.GameTables.SubViews
{
    /// <summary>One row of the tournament deal (ICM) list: place, player, payout and text colour.</summary>
    public class DealDataClass
    {
        public string PlayerSrNo { get; set; }
        public string PlayerName { get; set; }
        public string PlayerPayout { get; set; }
        public string PlayerColor { get; set; }
    }
}
