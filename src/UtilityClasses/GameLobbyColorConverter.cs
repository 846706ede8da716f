/*
 * Turns a lobby row's hex colour code into a Color, falling back to white.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace BriteNo.UtilityClasses
{
    /// <summary>A lobby row's ColorCode ("#RRGGBB") as its table name's colour; white when it has none.</summary>
    public class GameLobbyColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // A value that is not a string gives white.
                string code = value as string;
                if (!string.IsNullOrWhiteSpace(code))
                    return Color.FromHex(code.Trim());
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameLobbyColorConverter-Convert " + ex.Message);
            }
            // Reached for a blank code or after a logged failure, so the name always has a colour.
            return Color.White;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
