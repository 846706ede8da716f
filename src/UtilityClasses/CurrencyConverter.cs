/*
 * Formats an amount as money in App.CustCultureInfo, and parses such text back into a double.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace BriteNo.UtilityClasses
{
    /// <summary>An amount as money in the player's culture (App.CustCultureInfo): "₹1,250.00", or without the symbol for the parameter "WithoutSymbol" and for play money.</summary>
    public class CurrencyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // The amount is read with the invariant culture, before any player-culture
                // formatting.
                double amount = System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
                // The parameter must be exactly the string "WithoutSymbol". Play-money users never
                // get the symbol. Without the symbol, whole amounts drop their decimals: 1250
                // gives "1,250" and 1250.5 gives "1,250.50".
                if (Equals(parameter, "WithoutSymbol") || ModCommon.IsPlayMoneyUser)
                    return amount.ToString(amount % 1 == 0 ? "N0" : "N2", App.CustCultureInfo);
                // With the symbol, the amount always has two decimals.
                return App.CurrencySymbol + amount.ToString("N2", App.CustCultureInfo);
            }
            catch (Exception)
            {
                // A value that is not a number is shown unchanged.
                return value;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Strips the symbol and parses in the player's culture; text that fails to parse gives
            // 0.
            double.TryParse(System.Convert.ToString(value)?.Replace(App.CurrencySymbol, ""), NumberStyles.Any, App.CustCultureInfo, out double amount);
            return amount;
        }
    }
}
