/*
 * Colours a tournament player's name by chip count: text that parses as a positive number gives
 * white, and anything else gives grey.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace BriteNo.UtilityClasses
{
    /// <summary>A tournament player's name: white while the player holds chips, grey once out of them.</summary>
    public class WinnerTextColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // Only strings are parsed, with the invariant culture and any number style.
                // "1,500" gives 1500 and white, while "0", "-5", "" or a value that isn't a string
                // gives grey.
                return double.TryParse(value as string, NumberStyles.Any, CultureInfo.InvariantCulture, out double chips) && chips > 0 ? Color.White : Color.Gray;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error WinnerTextColorConverter-Convert " + ex.Message);
                return Color.White;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
