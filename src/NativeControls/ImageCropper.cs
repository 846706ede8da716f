using System;
using System.IO;
using Xamarin.Forms;

namespace BriteNo.NativeControls
{
    /// <summary>Lets the player pick an image for a document; Success gets the file's path. AspectRatioX/Y 0 means free cropping.</summary>
    public class ImageCropper
    {
        public Action<string> Success { get; set; }
        public int AspectRatioX { get; set; }
        public int AspectRatioY { get; set; }

        public async void Show(Page page)
        {
            try
            {
                string path = await page.DisplayPromptAsync(App.translateExtension.TranslateTextValue("lblSelectImage"), App.translateExtension.TranslateTextValue("lblImagePath"));
                if (!string.IsNullOrWhiteSpace(path) && File.Exists(path.Trim()))
                {
                    Success?.Invoke(path.Trim());
                }
            }
            catch (Exception ex)
            {
                UtilityClasses.ModCommon.TraceLog("Error ImageCropper-Show " + ex.Message);
            }
        }
    }
}
