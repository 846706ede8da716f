namespace BriteNo.Models
{
    /// <summary>The user's note on another player: its colour, its tag and whether his chat is muted.</summary>
    public class PlayerNoteDetails
    {
        public string PlayerColorCode { get; set; } = "";
        public string PlayerTagText { get; set; } = "";
        public bool IsMutePlayer { get; set; }
    }
}
