/*
 * Tells a binding whether the card slot named by the parameter exists in a comma-separated card
 * list, so slots past the last card stay hidden. Empty entries are dropped before counting.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace BriteNo.UtilityClasses
{
    /// <summary>Whether a hand's WinnerCards ("AS,KD,...") has a card at the index given as parameter ("0".."6").</summary>
    public class HandVisualizerWinCardsVisibility : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // For example, "AS,KD,,7H" splits into three cards, so parameter "2" gives true
                // and "3" gives false. A parameter that is not a number throws and ends as false.
                return System.Convert.ToInt32(parameter) < (value as string ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Length;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HandVisualizerWinCardsVisibility-Convert " + ex.Message);
                return false;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
