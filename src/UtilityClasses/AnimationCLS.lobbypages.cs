using Xamarin.Forms;

namespace BriteNo.UtilityClasses
{
    public static partial class AnimationCLS
    {
        /// <summary>The cash lobby rows' own badges (bad-beat jackpot, anonymous, run it twice, waiting players, bomb pot).</summary>
        public static ImageSource Image_Badbeat { get; } = "LobbyBadbeat";
        public static ImageSource Image_Anonymous { get; } = "LobbyAnonymous";
        public static ImageSource Image_Runittwice { get; } = "LobbyRunittwice";
        public static ImageSource Image_Waiting { get; } = "LobbyWaiting";
        public static ImageSource Image_BombPot { get; } = "LobbyBombPot";
    }
}
