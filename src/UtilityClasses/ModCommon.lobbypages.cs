using Xamarin.Forms;

namespace BriteNo.UtilityClasses
{
    public static partial class ModCommon
    {
        /// <summary>The player's position when a location-checked table was last opened ("0.0" when unknown).</summary>
        public static string MYLATITUDE = "0.0", MYLONGITUDE = "0.0";
        /// <summary>The eight seat points NewGameLobby.ArrangeSeatCoordinates lays out clockwise.</summary>
        public static Point[] ScallingArray = new Point[8];
    }
}
