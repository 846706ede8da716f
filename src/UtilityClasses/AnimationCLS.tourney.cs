/*
 * Holds the tournament lobby's images as static, get-only ImageSource properties. Each is built
 * once from an image name through Xamarin.Forms' implicit conversion from string, so every lobby
 * row that binds to one shares the same instance.
 */
using Xamarin.Forms;

namespace BriteNo.UtilityClasses
{
    /// <summary>The tournament lobby's shared images: the background, the row background and the rows' badges.</summary>
    public static partial class AnimationCLS
    {
        /// <summary>
        /// A bare image name, which Xamarin.Forms loads as a file; it must match an image resource
        /// of the platform head.
        /// </summary>
        public static ImageSource HomeLobbyBG { get; } = "HomeLobbyBG";
        public static ImageSource Tourneyrowbg { get; } = "Tourneyrowbg";
        /// <summary>
        /// The badges' image names start with "Tourney" and the property names do not; bindings use
        /// the property names.
        /// </summary>
        public static ImageSource Image_SNG { get; } = "TourneySNG";
        public static ImageSource Image_LateReg { get; } = "TourneyLateReg";
        public static ImageSource Image_Private { get; } = "TourneyPrivate";
        public static ImageSource Image_Turbo { get; } = "TourneyTurbo";
        public static ImageSource Image_Fast { get; } = "TourneyFast";
        public static ImageSource Image_Reentry { get; } = "TourneyReentry";
        public static ImageSource Image_Bounty { get; } = "TourneyBounty";
        public static ImageSource Image_DoubleUp { get; } = "TourneyDoubleUp";
        public static ImageSource Image_Cup { get; } = "TourneyCup";
        public static ImageSource Image_User { get; } = "TourneyUser";
        /// <summary>
        /// Image_User1 loads "TourneyUsers", which is a different image from Image_User's
        /// "TourneyUser".
        /// </summary>
        public static ImageSource Image_User1 { get; } = "TourneyUsers";
        public static ImageSource Image_Clock { get; } = "TourneyClock";
        public static ImageSource Image_TourneyR { get; } = "TourneyR";
        public static ImageSource Image_TourneyA { get; } = "TourneyA";
    }
}
