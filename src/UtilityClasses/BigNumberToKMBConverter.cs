/*
 * Shortens a number for display by dividing it by the largest of a billion, a million or a
 * thousand that it reaches, then adding that unit's letter.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace BriteNo.UtilityClasses
{
    /// <summary>A number shortened with K (thousands), M (millions) or B (billions): 1500 → "1.5K".</summary>
    public class BigNumberToKMBConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // The invariant culture means a string such as "1500.5" must use a dot, and a null
                // value converts to 0.
                double number = System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
                // The size test uses the absolute value, so negative numbers shorten too: -2500000
                // becomes "-2.5M".
                double size = Math.Abs(number);
                // The "0.##" format keeps at most two rounded decimals, so 1234567 becomes "1.23M"
                // and 1000000 becomes "1M".
                if (size >= 1000000000) return (number / 1000000000).ToString("0.##") + "B";
                if (size >= 1000000) return (number / 1000000).ToString("0.##") + "M";
                if (size >= 1000) return (number / 1000).ToString("0.##") + "K";
                return number.ToString("0.##");
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error BigNumberToKMBConverter-Convert " + ex.Message);
                // A value that can't be read as a number is shown unchanged.
                return value;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
