/*
 * Reformats a hand's start time, sent as text in invariant format, into the short "g"
 * date-and-time pattern of App.CustCultureInfo. Text that fails to parse is returned unchanged,
 * and an exception is traced and gives null.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace BriteNo.UtilityClasses
{
    /// <summary>Hand history: the hand's start (server time, invariant) in the phone's culture.</summary>
    public class HandHistoryStartDate : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // A null or non-string value fails TryParse, so the value itself (null) comes
                // back.
                return DateTime.TryParse(value as string, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime start) ? start.ToString("g", App.CustCultureInfo) : value;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HandHistoryStartDate-Convert " + ex.Message);
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
