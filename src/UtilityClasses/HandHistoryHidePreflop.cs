/*
 * Tells whether the hand history's street has passed the parameter's street index.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace BriteNo.UtilityClasses
{
    /// <summary>Hand history: the board's view shows after the pre-flop (the street at ConverterParameter).</summary>
    public class HandHistoryHidePreflop : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // The array's order gives PreFlopS 0, FlopS 1, TurnS 2 and RiverS 3.
                string[] streets = { "PreFlopS", "FlopS", "TurnS", "RiverS" };
                // An unknown street gives -1. For example, "TurnS" (2) with parameter 1 gives true
                // and "FlopS" with 1 gives false. A null parameter compares with 0.
                return Array.IndexOf(streets, value as string) > System.Convert.ToInt32(parameter ?? "0", CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HandHistoryHidePreflop-Convert " + ex.Message);
                // A parameter that is not a number gives null.
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
