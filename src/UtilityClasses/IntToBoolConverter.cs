/*
 * Turns a count into a visibility flag that is true only when the value, read with invariant
 * culture, is above zero.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace BriteNo.UtilityClasses
{
    /// <summary>Hand history: a count shows its view when above zero.</summary>
    public class IntToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // Null converts to 0 and so gives false. A value that cannot be converted, such as
                // "abc", is traced and returns null rather than a bool.
                return System.Convert.ToInt32(value, CultureInfo.InvariantCulture) > 0;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error IntToBoolConverter-Convert " + ex.Message);
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
