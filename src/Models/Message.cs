namespace BriteNo.Models
{
    /// <summary>One line of the table chat: who wrote it, when, and whether it came from another player.</summary>
    public class Message
    {
        public string Text { get; set; }
        public string ChatFontSize { get; set; }
        public string TimeNPlayerName { get; set; }
        public string PlayerImage { get; set; }
        public bool IsIncoming { get; set; }
    }
}
