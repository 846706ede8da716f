/*
 * Partial static class holding image sources shared across pages.
 */
using Xamarin.Forms;

namespace BriteNo.UtilityClasses
{
    /// <summary>
    /// The images that popups and lobby rows share.
    /// </summary>
    public static partial class AnimationCLS
    {
        /// <summary>
        /// Each string is converted implicitly to a file ImageSource once, at type initialisation,
        /// and that same instance is shared by every caller.
        /// </summary>
        public static ImageSource Icon_PopupBackground { get; } = "PopupBackground";
        public static ImageSource Icon_PopupHeader { get; } = "PopupHeader";
        public static ImageSource Icon_PopupFooter { get; } = "PopupFooter";
        public static ImageSource Icon_PopupPageClose { get; } = "PopupClose";
        public static ImageSource IconCircle_PopupPageClose { get; } = "PopupCircleClose";
    }
}
