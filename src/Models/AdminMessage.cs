namespace BriteNo.Models
{
    /// <summary>A table server's notice (MESSAGE) shown among the chat.</summary>
    public class AdminMessage
    {
        public string Text { get; set; }
        public string Time { get; set; }
    }
}
