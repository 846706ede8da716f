using System;
using System.Globalization;
using Xamarin.Forms;

namespace BriteNo.UtilityClasses
{
    /// <summary>The table sponsor's logo: an http(s) address is loaded from the web, another name is an app image; none shows nothing.</summary>
    public class GameTableSPONSERLOGOFromURL : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string logo = value as string;
            if (string.IsNullOrWhiteSpace(logo)) return null;
            return logo.StartsWith("http", StringComparison.OrdinalIgnoreCase) ? ImageSource.FromUri(new Uri(logo)) : ImageSource.FromFile(logo);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
