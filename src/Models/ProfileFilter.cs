namespace BriteNo.Models
{
    /// <summary>The player a profile call is about, sent to the web API's profile methods.</summary>
    public class ProfileFilter
    {
        public int UserId { get; set; }
        public int SkinID { get; set; }
        public string Lang { get; set; }
        public string NickName { get; set; }
    }
}
