namespace BriteNo.Models
{
    /// <summary>Another player's cards shown in a hand, by card image.</summary>
    public class OtherPlayerDetails
    {
        public string PlayerName { get; set; }
        public string MyCard1 { get; set; }
        public string MyCard2 { get; set; }
        public string MyCard3 { get; set; }
        public string MyCard4 { get; set; }
        public string MyCard5 { get; set; }
        public string MyCard6 { get; set; }
        public string MyCard7 { get; set; }
    }
}
