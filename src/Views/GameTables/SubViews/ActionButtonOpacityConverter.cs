/*
 * Maps a bound enabled flag to opacity: false dims to 0.5, and true or any non-bool gives 1.0.
 * Going back, only 1.0 or more reads as enabled.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace BriteNo.Views.GameTables.SubViews
{
    /// <summary>An enabled button is opaque, a disabled one dimmed.</summary>
    public class ActionButtonOpacityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value is bool enabled && !enabled ? 0.5 : 1.0;
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => value is double opacity && opacity >= 1.0;
    }
}
