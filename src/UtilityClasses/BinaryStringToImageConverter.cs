using System;
using System.Globalization;
using System.IO;
using Xamarin.Forms;

namespace BriteNo.UtilityClasses
{
    /// <summary>A picture sent as a base64 string (an uploaded avatar) as an image; any other text as the image of that name.</summary>
    public class BinaryStringToImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string text = value as string;
            if (string.IsNullOrEmpty(text))
                return null;
            try
            {
                byte[] bytes = System.Convert.FromBase64String(text);
                return ImageSource.FromStream(() => new MemoryStream(bytes));
            }
            catch (FormatException)
            {
                return ImageSource.FromFile(text);
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
