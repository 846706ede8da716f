using System;
using System.Globalization;
using Xamarin.Forms;

namespace BriteNo.UtilityClasses
{
    /// <summary>A table's GameID as the background of its tile in the lobby's grid view ("GameTableBGPLO5").</summary>
    public class GameIDToGameBGImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value == null ? null : ImageSource.FromFile("GameTableBG" + GameIDToGameTypeIconConverter.GameName(value));

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
