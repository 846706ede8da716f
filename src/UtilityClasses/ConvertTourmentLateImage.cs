/*
 * Turns a late-registration flag into a bool for a badge's visibility.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace BriteNo.UtilityClasses
{
    /// <summary>Late registration ("Y"/true): its badge shows when it is open.</summary>
    public class ConvertTourmentLateImage : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A bool true becomes "True" here, and null becomes "", which gives false.
            string late = System.Convert.ToString(value);
            // Only an upper-case "Y" counts, while "true" matches in any case.
            return late == "Y" || string.Equals(late, "True", StringComparison.OrdinalIgnoreCase);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
