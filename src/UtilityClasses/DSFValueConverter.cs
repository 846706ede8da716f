using System;
using System.Globalization;
using Xamarin.Forms;

namespace BriteNo.UtilityClasses
{
    /// <summary>
    /// A size in pixels of the design canvas, in dp on this phone: parameter "W" scales it as a width,
    /// "H" as a height, none divides it by the display's density (App.DSF). A GridLength target gets an
    /// absolute GridLength.
    /// </summary>
    public class DSFValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                float pixels = System.Convert.ToSingle(value, CultureInfo.InvariantCulture);
                double size = Equals(parameter, "W") ? App.ConvertWidthPixelsToDp(pixels)
                            : Equals(parameter, "H") ? App.ConvertHeightPixelsToDp(pixels)
                            : pixels / App.DSF;
                if (targetType == typeof(GridLength))
                    return new GridLength(size, GridUnitType.Absolute);
                return size;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error DSFValueConverter-Convert " + ex.Message);
                return value;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
