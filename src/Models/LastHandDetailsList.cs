using System.Collections.ObjectModel;

namespace BriteNo.Models
{
    /// <summary>
    /// The current (then last) hand at a table for the hand-history popup: its number, the user's
    /// cards, the board (and the run-it-twice board), and the cards other players showed.
    /// </summary>
    public class LastHandDetailsList
    {
        public long HandNumber { get; set; }
        public string PlayerName { get; set; }
        public string MyCard1 { get; set; }
        public string MyCard2 { get; set; }
        public string MyCard3 { get; set; }
        public string MyCard4 { get; set; }
        public string MyCard5 { get; set; }
        public string MyCard6 { get; set; }
        public string MyCard7 { get; set; }
        public string OpenCard1 { get; set; }
        public string OpenCard2 { get; set; }
        public string OpenCard3 { get; set; }
        public string OpenCard4 { get; set; }
        public string OpenCard5 { get; set; }
        public string OpenRITCard1 { get; set; }
        public string OpenRITCard2 { get; set; }
        public string OpenRITCard3 { get; set; }
        public string OpenRITCard4 { get; set; }
        public string OpenRITCard5 { get; set; }
        public ObservableCollection<OtherPlayerDetails> otherPlayerDetails { get; set; } = new ObservableCollection<OtherPlayerDetails>();
    }
}
