/*
 * Colours a hand-history row by its result text: anything starting with "WIN" in any case, such as
 * "Winner" or "win", is gold. Everything else, null included, is white, and an exception is traced
 * and gives null.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace BriteNo.UtilityClasses
{
    /// <summary>Hand history: a winning row in gold, the others in white.</summary>
    public class HandHistoryWinnerText : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                return (value as string ?? "").ToUpperInvariant().StartsWith("WIN") ? Color.Gold : Color.White;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HandHistoryWinnerText-Convert " + ex.Message);
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
