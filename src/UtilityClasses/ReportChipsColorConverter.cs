using System;
using System.Globalization;
using Xamarin.Forms;

namespace BriteNo.UtilityClasses
{
    /// <summary>The colour of a report's chip balance: green for a win (or even), red for a loss.</summary>
    public class ReportChipsColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double balance = value == null ? 0 : System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
            return balance < 0 ? Color.FromHex("#E53935") : Color.FromHex("#3CB371");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
