/*
 * Tells a hand-history row whether to show its cards: a status containing SHOW in any letter case
 * gives true, other text gives false, and an error is logged and gives null.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace BriteNo.UtilityClasses
{
    /// <summary>Hand history: a showdown row ("SHOWDOWN", "SHOW") shows the cards' view.</summary>
    public class ShowdownView : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // A null or non-string value becomes an empty string here, so it gives false and
                // not an error.
                string status = (value as string ?? "").ToUpperInvariant();
                return status.Contains("SHOW");
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ShowdownView-Convert " + ex.Message);
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
