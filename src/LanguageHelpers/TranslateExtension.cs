using System;
using BriteNo.UtilityClasses;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BriteNo.LanguageHelpers
{
    /// <summary>
    /// {i18n:Translate Text=KEY} in XAML, and App.translateExtension.TranslateTextValue(KEY) in code:
    /// the text of KEY in the language the player chose (App.MultiLangCultureInfo).
    /// </summary>
    [ContentProperty("Text")]
    public class TranslateExtension : IMarkupExtension
    {
        public string Text { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return TranslateTextValue(Text);
        }

        public string TranslateTextValue(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return "";
            }
            try
            {
                string text = MultilingualResource.ResourceManager.GetString(key, App.MultiLangCultureInfo);
                if (text != null)
                {
                    return text;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TranslateExtension-TranslateTextValue " + ex.Message);
            }
            // A key with no text shows as itself, so a missing string is seen at once.
            return key;
        }
    }
}
