/*
 * Turns a hand-history action name into its image file name.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace BriteNo.UtilityClasses
{
    /// <summary>Hand history: an action (FOLD, CHECK, CALL, BET, RAISE, ALLIN, WIN, …) as its image.</summary>
    public class HandHistoryPlayerAction : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // The action is lower-cased and its spaces are removed, so "ALL IN" gives
                // "hh_allin.png".
                string action = (value as string ?? "").ToLowerInvariant().Replace(" ", "");
                // An empty value, or one that is not a string, gives null.
                return string.IsNullOrEmpty(action) ? null : "hh_" + action + ".png";
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HandHistoryPlayerAction-Convert " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// One-way only.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
