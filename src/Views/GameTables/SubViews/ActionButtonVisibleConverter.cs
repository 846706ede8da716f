using System;
using System.Globalization;
using Xamarin.Forms;

namespace BriteNo.Views.GameTables.SubViews
{
    /// <summary>An action button is visible while it has an action type to show.</summary>
    public class ActionButtonVisibleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => !string.IsNullOrEmpty(value as string);
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
