using System;
using System.Globalization;
using Xamarin.Forms;

namespace BriteNo.UtilityClasses
{
    /// <summary>A status from the server in the player's language (the key TourStatus+status), else as it came.</summary>
    public class SpanishTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string text = System.Convert.ToString(value);
            if (string.IsNullOrEmpty(text)) return "";
            string key = "TourStatus" + text.Replace(" ", "");
            string translated = App.translateExtension.TranslateTextValue(key);
            return translated == key ? text : translated;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
