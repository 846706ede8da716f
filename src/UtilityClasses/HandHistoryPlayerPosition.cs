/*
 * Turns a hand-history seat's position text into its marker image: "D", "SB" and "BB" each get
 * their own image, and any other text gets null so no image shows. An exception is traced and also
 * gives null. ConvertBack is not supported.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace BriteNo.UtilityClasses
{
    /// <summary>Hand history: the player's position (D, SB, BB) as its marker image; other seats show none.</summary>
    public class HandHistoryPlayerPosition : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // A null or non-string value becomes "" and goes to default. Upper-casing first
                // lets "sb" and "SB" reach the same case.
                switch ((value as string ?? "").ToUpperInvariant())
                {
                    case "D": return "dealer.png";
                    case "SB": return "hh_sb.png";
                    case "BB": return "hh_bb.png";
                    default: return null;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HandHistoryPlayerPosition-Convert " + ex.Message);
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
