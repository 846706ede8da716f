/*
 * Takes the hand name from a hand-history action value.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace BriteNo.UtilityClasses
{
    /// <summary>Hand history: the cards' hand name at showdown (the text after "|" in the action values).</summary>
    public class HandHistoryHandStrength : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                string values = value as string ?? "";
                // The first "|" splits the value, so later bars stay in the result: "CALL|Two
                // Pair" gives "Two Pair".
                int bar = values.IndexOf("|");
                // Without a bar, or for a value that is not a string, the result is empty text.
                return bar < 0 ? "" : values.Substring(bar + 1);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HandHistoryHandStrength-Convert " + ex.Message);
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
