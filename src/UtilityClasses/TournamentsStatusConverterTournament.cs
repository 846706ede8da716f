using System;
using System.Globalization;
using Xamarin.Forms;

namespace BriteNo.UtilityClasses
{
    /// <summary>A tournament's status (Announced, Registering, Late Reg, Running, Cancelled, Finished) as its status icon.</summary>
    public class TournamentsStatusConverterTournament : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string status = System.Convert.ToString(value)?.Replace(" ", "");
            return string.IsNullOrEmpty(status) ? null : ImageSource.FromFile("TourStatus" + status);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
