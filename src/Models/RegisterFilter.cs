namespace BriteNo.Models
{
    /// <summary>A new account, sent to the web API's RegisterPlayer.</summary>
    public class RegisterFilter
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public string EmailId { get; set; }
        public int SkinID { get; set; }
        public string DeviceType { get; set; }
    }
}
