using System;
using System.Globalization;
using Xamarin.Forms;

namespace BriteNo.UtilityClasses
{
    /// <summary>
    /// An amount as money text: "₹1,234.5" (up to two decimals, grouped by the culture given);
    /// the parameter "WithoutSymbol" leaves the currency symbol out.
    /// </summary>
    public class CurrencyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                double amount = System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
                string text = amount.ToString("#,0.##", culture ?? App.CustCultureInfo);
                return Convert(parameter) == "WithoutSymbol" ? text : App.CurrencySymbol + text;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CurrencyConverter-Convert " + ex.Message);
                return value?.ToString() ?? "";
            }
        }

        static string Convert(object parameter) => parameter as string;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string text = (value as string ?? "").Replace(App.CurrencySymbol, "");
            return double.TryParse(text, NumberStyles.Any, culture ?? App.CustCultureInfo, out double amount) ? amount : 0;
        }
    }
}
