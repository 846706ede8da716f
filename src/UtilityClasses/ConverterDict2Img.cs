using System;
using System.Collections;
using System.Globalization;
using Xamarin.Forms;

namespace BriteNo.UtilityClasses
{
    /// <summary>
    /// The image named by one entry of a dictionary: the entry under the parameter's key (a
    /// dictionary value itself when the value is an entry's image name).
    /// </summary>
    public class ConverterDict2Img : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                object name = value is IDictionary dict ? (parameter != null && dict.Contains(parameter) ? dict[parameter] : null) : value;
                if (name != null && !string.IsNullOrWhiteSpace(name.ToString()))
                    return ImageSource.FromFile(name.ToString());
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ConverterDict2Img-Convert " + ex.Message);
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
