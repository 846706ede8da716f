/*
 * Picks one card from a hand-history card list and returns its deck image.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace BriteNo.UtilityClasses
{
    /// <summary>Hand history: one card (ConverterParameter = index) of a comma-separated card list, as its image.</summary>
    public class HandHistoryFaceCards : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // Commas and spaces both separate cards and empty entries are dropped, so "12,
                // 25,40" gives three cards.
                string[] cards = (value as string ?? "").Split(new[] { ",", " " }, StringSplitOptions.RemoveEmptyEntries);
                // The parameter is a 0-based index.
                int index = System.Convert.ToInt32(parameter, CultureInfo.InvariantCulture);
                // An index past the end or a card that is not an integer gives null; a negative
                // index throws and also ends up as null.
                return index < cards.Length && int.TryParse(cards[index], out int card) ? ModCommon.GetDeckCard(card) : null;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HandHistoryFaceCards-Convert " + ex.Message);
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
