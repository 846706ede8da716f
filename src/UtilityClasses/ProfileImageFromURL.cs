using System;
using System.Globalization;
using Xamarin.Forms;

namespace BriteNo.UtilityClasses
{
    /// <summary>
    /// A player's avatar as the server names it: an http(s) address is loaded from there, any other
    /// name is one of the app's bundled avatars ("DefaultAvatar3").
    /// </summary>
    public class ProfileImageFromURL : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                string source = value as string;
                if (string.IsNullOrWhiteSpace(source))
                    return null;
                if (source.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || source.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                    return ImageSource.FromUri(new Uri(source));
                return ImageSource.FromFile(source);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ProfileImageFromURL-Convert " + ex.Message);
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
