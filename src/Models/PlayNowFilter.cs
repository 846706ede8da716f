namespace BriteNo.Models
{
    /// <summary>The player (and, for a home game, its chosen table) that QuickPlayNow, HomeGameTable and JoinPrivateTable are asked for.</summary>
    public class PlayNowFilter
    {
        public int SkinId { get; set; }
        public int UserId { get; set; }
        public double PlayerChips { get; set; }
        public string TableId { get; set; }
        public string TableName { get; set; }
        public string Blinds { get; set; }
        public double MinLimit { get; set; }
        public double MaxLimit { get; set; }
        public double TotalTime { get; set; }
    }
}
