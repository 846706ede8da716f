namespace BriteNo.Models
{
    /// <summary>A report of another player's behaviour, sent to the web API (SaveOtherUserComplaint).</summary>
    public class OtherUserComplaint
    {
        public int UserId { get; set; }
        public int ComplaintUserId { get; set; }
        public string ComplaintUserName { get; set; }
        public string ComplaintType { get; set; }
        public string Message { get; set; }
        public int SkinID { get; set; }
    }
}
