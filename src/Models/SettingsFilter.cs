namespace BriteNo.Models
{
    /// <summary>A settings call of the player sent to the web API: themes, chat colours, avatar, password.</summary>
    public class SettingsFilter : ProfileFilter
    {
        /// <summary>"TABLE", "FACECARD" or "BACKCARD".</summary>
        public string ThemeType { get; set; }
        /// <summary>"DEALER", "PLAYER" or "WINNINGTEXT".</summary>
        public string ColorType { get; set; }
        public string AvatarName { get; set; }
        /// <summary>The uploaded picture, base64.</summary>
        public string ProfileImage { get; set; }
        public string OldPassword { get; set; }
        public string NewPassword { get; set; }
    }
}
