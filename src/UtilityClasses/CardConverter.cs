/*
 * Gives a hand-history board card's image name, or the blank card's image when no card is given.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace BriteNo.UtilityClasses
{
    /// <summary>Hand history: a board card's image, the blank card where the board did not reach.</summary>
    public class CardConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                string card = value as string;
                // A null or empty string, or any value that is not a string, gives BLANKIMAGE; any
                // other text passes through unchanged as the image name.
                return string.IsNullOrEmpty(card) ? Models.GameTableCard.BLANKIMAGE : card;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CardConverter-Convert " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// One-way only.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
