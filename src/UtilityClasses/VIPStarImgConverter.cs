using System;
using System.Globalization;
using Xamarin.Forms;

namespace BriteNo.UtilityClasses
{
    /// <summary>A VIP level (0 none, 1, 2, …) as its star image ("VIPStar1"); no image below level 1.</summary>
    public class VIPStarImgConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int level;
            if (value == null || !int.TryParse(value.ToString(), out level) || level < 1)
                return null;
            return ImageSource.FromFile("VIPStar" + level);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
