using System;
using System.Globalization;
using Xamarin.Forms;

namespace BriteNo.UtilityClasses
{
    /// <summary>A tournament's header image: its URL from the server, or the default header when it has none.</summary>
    public class TourneyListHeaderImageFromURL : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string url = System.Convert.ToString(value);
            if (string.IsNullOrWhiteSpace(url))
                return ImageSource.FromFile("TourneyHeader");
            return Uri.TryCreate(url, UriKind.Absolute, out Uri uri) ? ImageSource.FromUri(uri) : ImageSource.FromFile(url);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
