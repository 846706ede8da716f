namespace BriteNo.Models
{
    /// <summary>A player's figures as the table's profile popups show them (GetProfileDataOnTable).</summary>
    public class ProfileDataOnTable
    {
        public int UserId { get; set; }
        public string NickName { get; set; }
        public string ProfileImage { get; set; }
        public int TotalHands { get; set; }
        public int TotalGames { get; set; }
        public int Winner { get; set; }
        public int Fish { get; set; }
        public double VPIP { get; set; }
    }
}
