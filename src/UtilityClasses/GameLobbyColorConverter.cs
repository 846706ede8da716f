using System;
using System.Globalization;
using Xamarin.Forms;

namespace BriteNo.UtilityClasses
{
    /// <summary>A row's ColorCode ("#RRGGBB") as its name colour; white when it has none.</summary>
    public class GameLobbyColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string code = System.Convert.ToString(value);
            return string.IsNullOrWhiteSpace(code) ? Color.White : Color.FromHex(code);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
