using Xamarin.Forms;

namespace BriteNo.UtilityClasses
{
    public static partial class AnimationCLS
    {
        /// <summary>The background of the lobby tabs (home, games, tournaments, active tables).</summary>
        public static ImageSource HomeLobbyBG { get; } = "HomeLobbyBG";
    }
}
