namespace BriteNo.Models
{
    /// <summary>One feedback message of the player's, as FeedbackRecordList and DetailedFeedbackMessage show it.</summary>
    public class FeedBack
    {
        public string FeedbackTypeDetail { get; set; }
        public string Message { get; set; }
    }
}
