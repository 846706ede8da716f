namespace BriteNo.Models
{
    /// <summary>The reply of the web API's GetProfileImage: the player's avatar and nickname.</summary>
    public class PlayerProfile : OnSuccesCall
    {
        public string ProfileImageSource { get; set; }
        public string NickName { get; set; }
    }
}
