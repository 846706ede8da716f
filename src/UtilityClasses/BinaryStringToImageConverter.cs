using System;
using System.Globalization;
using System.IO;
using Xamarin.Forms;

namespace BriteNo.UtilityClasses
{
    /// <summary>An image sent as a base64 string (an uploaded avatar) as an ImageSource; none for an empty or broken string.</summary>
    public class BinaryStringToImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                string data = value as string;
                if (string.IsNullOrWhiteSpace(data))
                    return null;
                int comma = data.IndexOf(',');
                byte[] bytes = System.Convert.FromBase64String(data.StartsWith("data:") && comma > 0 ? data.Substring(comma + 1) : data);
                return ImageSource.FromStream(() => new MemoryStream(bytes));
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error BinaryStringToImageConverter-Convert " + ex.Message);
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
