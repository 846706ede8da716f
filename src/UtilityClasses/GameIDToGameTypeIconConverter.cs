using System;
using System.Globalization;
using Xamarin.Forms;

namespace BriteNo.UtilityClasses
{
    /// <summary>A table's GameID as the icon of its game ("GameTypeIconPLO5").</summary>
    public class GameIDToGameTypeIconConverter : IValueConverter
    {
        /// <summary>
        /// The game of a GameID as the lobby names it: 2, 14, 10 and 11 are PLO4, 18 and 19 PLO5, 23 and
        /// 24 PLO6, 25 and 26 PLO7, every other id NLH.
        /// </summary>
        public static string GameName(object gameId)
        {
            switch (gameId?.ToString())
            {
                case "2": case "14": case "10": case "11": return "PLO4";
                case "18": case "19": return "PLO5";
                case "23": case "24": return "PLO6";
                case "25": case "26": return "PLO7";
                default: return "NLH";
            }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value == null ? null : ImageSource.FromFile("GameTypeIcon" + GameName(value));

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
