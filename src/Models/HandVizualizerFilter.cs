namespace BriteNo.Models
{
    /// <summary>The hand replayer's search, sent to the web API's GetHandVisualizerData. Dates are yyyy-MM-dd;
    /// GameID 0 is every game; neither WonHands nor LostHands is every hand; a SessionId/TableId above 0 keeps that table session only.</summary>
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
