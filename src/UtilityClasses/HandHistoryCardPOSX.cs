/*
 * Gives a hand-history hole card's horizontal offset from the card's number and the GameID.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace BriteNo.UtilityClasses
{
    /// <summary>Hand history: a hole card's place in the fanned hand; Omaha games (2, 3, 6, 14, 18 …) fan more cards closer.</summary>
    public class HandHistoryCardPOSX : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // The parameter is the card's 1-based number in the hand.
                int cardNumber = System.Convert.ToInt32(parameter, CultureInfo.InvariantCulture);
                string game = System.Convert.ToString(value);
                // These GameIDs use the tighter 22-unit spacing; every other id uses 40.
                bool omaha = game == "2" || game == "3" || game == "6" || game == "14" || game == "18" || game == "19" || game == "20" || game == "21";
                // Card 1 always sits at 0. Card 3 sits at 44 in one of the listed games and at 80
                // otherwise.
                return (cardNumber - 1) * (omaha ? 22d : 40d);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HandHistoryCardPOSX-Convert " + ex.Message);
                // A parameter that is not a number gives null.
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
