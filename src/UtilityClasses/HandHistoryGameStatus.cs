/*
 * Shows a hand-history street key as the player's language names it.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace BriteNo.UtilityClasses
{
    /// <summary>Hand history: the street's key (PreFlopS, FlopS, TurnS, RiverS) as translated text.</summary>
    public class HandHistoryGameStatus : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                string status = value as string;
                // A null or empty key gives an empty text. When there is no translation, the key
                // itself is shown.
                return string.IsNullOrEmpty(status) ? "" : App.translateExtension.TranslateTextValue(status) ?? status;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HandHistoryGameStatus-Convert " + ex.Message);
                // Reached if the translation call throws; the label then gets null.
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
