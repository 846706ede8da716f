using System;
using System.Globalization;
using Xamarin.Forms;

namespace BriteNo.UtilityClasses
{
    /// <summary>A report's date as text: the day only for the parameter "Date", else the day and the time.</summary>
    public class ReportDateAndTimeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is DateTime date))
                return "";
            return date.ToString((parameter as string) == "Date" ? "dd MMM yyyy" : "dd MMM yyyy HH:mm", App.CustCultureInfo ?? culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
