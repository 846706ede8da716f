namespace BriteNo.Models
{
    /// <summary>The replayer's search for the player's own hands (API GetHandVisualizerData).</summary>
    public class HandVizualizerFilter
    {
        public int SkinID { get; set; }
        public int GameID { get; set; }
        public int UserId { get; set; }
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public bool WonHands { get; set; }
        public bool LostHands { get; set; }
        public int SessionId { get; set; }
        public int TableId { get; set; }
    }
}
