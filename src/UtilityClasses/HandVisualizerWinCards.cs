using System;
using System.Globalization;
using Xamarin.Forms;

namespace BriteNo.UtilityClasses
{
    /// <summary>The image of the winner's card at the index given as parameter ("0".."6") of a hand's WinnerCards
    /// ("AS,KD,..."); nothing when the hand has no card there.</summary>
    public class HandVisualizerWinCards : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                string[] cards = (value as string ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                int index = System.Convert.ToInt32(parameter);
                return index < cards.Length ? cards[index].Trim() + ".png" : null;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HandVisualizerWinCards-Convert " + ex.Message);
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
