using Xamarin.Forms;
using BriteNo.Views.Lobby;

namespace BriteNo.UtilityClasses
{
    public static partial class ModCommon
    {
        /// <summary>How many tables a player may have open at a time.</summary>
        public static int MaxTableOpenCount = 4;
        /// <summary>The channel through which the lobby pages hand a table to open to MultiGameTable.</summary>
        public static ObjInvokeGameTable ImplemultiTable = new ObjInvokeGameTable();
        /// <summary>The player's position when a location-checked table was last opened ("0.0" when unknown).</summary>
        public static string MYLATITUDE = "0.0", MYLONGITUDE = "0.0";
        /// <summary>The eight seat points NewGameLobby.ArrangeSeatCoordinates lays out clockwise.</summary>
        public static Point[] ScallingArray = new Point[8];
    }
}
