/*
 * Converts between pixels and layout units using App.DSF.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace BriteNo.UtilityClasses
{
    /// <summary>A size given in pixels as layout units: divided by the screen's density (App.DSF).</summary>
    public class DSFValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // For example, 300 pixels at a DSF of 3 give 100. A DSF of zero or less counts as
                // 1, so the value is passed through rather than divided by zero.
                return System.Convert.ToDouble(value, CultureInfo.InvariantCulture) / (App.DSF > 0 ? App.DSF : 1);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error DSFValueConverter-Convert " + ex.Message);
                // The value -1 marks an input that is not a number.
                return -1d;
            }
        }

        /// <summary>
        /// The inverse of Convert: it multiplies by the same factor, which again falls back to 1.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => System.Convert.ToDouble(value, CultureInfo.InvariantCulture) * (App.DSF > 0 ? App.DSF : 1);
    }
}
