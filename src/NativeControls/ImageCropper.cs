using System;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace BriteNo.NativeControls
{
    /// <summary>Lets the player pick an image for a document; Success gets the file's path. AspectRatioX/Y 0 means free cropping.</summary>
    public class ImageCropper : IDisposable
    {
        public Action<string> Success { get; set; }
        public int AspectRatioX { get; set; }
        public int AspectRatioY { get; set; }

        public async void Show(Page page)
        {
            await ShowGallary(page, null);
        }

        /// <summary>A picture from the camera: on this phone, as from the gallery, the picture's file.</summary>
        public Task ShowCamera(Page page, object options) => ShowGallary(page, options);

        /// <summary>A picture from the gallery; Success gets its file once picked.</summary>
        public async Task ShowGallary(Page page, object options)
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

        public void Dispose()
        {
            Success = null;
        }
    }
}
