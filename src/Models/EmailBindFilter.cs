namespace BriteNo.Models
{
    /// <summary>The e-mail binding calls of the web API: the address, and the code sent to it once the player enters it.</summary>
    public class EmailBindFilter
    {
        public int UserId { get; set; }
        public int SkinID { get; set; }
        public string EmailId { get; set; }
        public string OTP { get; set; }
    }
}
