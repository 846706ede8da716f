// Stands in for the game's servers: a player account as the server keeps it (seeded from data/accounts.json).
using System.Globalization;

namespace BriteNo.GameServer
{
    public class Account
    {
        public int UserId { get; set; }
        public string UserEmail { get; set; } = "";
        public string Password { get; set; } = "";
        public string UserName { get; set; } = "";
        public int SkinID { get; set; } = 1;
        public bool IsPlayMoney { get; set; }
        public double PlayerChip { get; set; }
        public double VIPChips { get; set; }
        public double PlayerTourneyChips { get; set; }
        public int LoginDay { get; set; }
        public bool IsEmailVerified { get; set; }
        public string EmailId { get; set; } = "";
        public string ProfileImageSource { get; set; } = "";

        /// <summary>A number as it goes on the wire: invariant culture, no thousands separators.</summary>
        public static string Num(double value) => value.ToString(CultureInfo.InvariantCulture);

        public static string YN(bool value) => value ? "Y" : "N";
    }
}
