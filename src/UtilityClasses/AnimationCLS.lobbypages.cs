using Xamarin.Forms;

namespace BriteNo.UtilityClasses
{
    public static partial class AnimationCLS
    {
        /// <summary>The lobby pages' background.</summary>
        public static ImageSource HomeLobbyBG { get; } = "HomeLobbyBG";
        /// <summary>The badges of a lobby row (bad-beat jackpot, password, anonymous, run it twice, fast, turbo, waiting players, bomb pot) and the players icon of a tile.</summary>
        public static ImageSource Image_Badbeat { get; } = "LobbyBadbeat";
        public static ImageSource Image_Private { get; } = "LobbyPrivateTable";
        public static ImageSource Image_Anonymous { get; } = "LobbyAnonymous";
        public static ImageSource Image_Runittwice { get; } = "LobbyRunittwice";
        public static ImageSource Image_Fast { get; } = "LobbyFast";
        public static ImageSource Image_Turbo { get; } = "LobbyTurbo";
        public static ImageSource Image_Waiting { get; } = "LobbyWaiting";
        public static ImageSource Image_BombPot { get; } = "LobbyBombPot";
        public static ImageSource Image_User1 { get; } = "LobbyUser";
    }
}
