namespace BriteNo.Models
{
    /// <summary>One played hand as a row of the hand lists: hand number, winner, pot and the winner's cards
    /// (card codes separated by commas: the hole cards first, then the board).</summary>
    public class UGGameLog_HandHistoryList
    {
        public long HandID { get; set; }
        public string WinnerName { get; set; }
        public double PotValue { get; set; }
        public string WinnerCards { get; set; }
    }
}
