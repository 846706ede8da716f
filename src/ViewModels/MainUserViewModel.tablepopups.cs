namespace BriteNo.ViewModels
{
    public partial class MainUserViewModel
    {
        /// <summary>The user's picture as the table's winner card shows it.</summary>
        public string PlayerProfilePic => ProfileImageSource;
    }
}
