using System.IO;
using System.Threading.Tasks;
using Android.Graphics;
using BriteNo.Models;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.Dependency(typeof(BriteNo.Droid.ScreenShotManager))]
namespace BriteNo.Droid
{
    /// <summary>Draws a view (its native view, at the screen's density) into a bitmap, read as a PNG file.</summary>
    public class ScreenShotManager : IScreenShotManager
    {
        public IScreenShotFile CaptureAsFile(Xamarin.Forms.View view)
        {
            double scale = Xamarin.Forms.Device.Info.ScalingFactor;
            Bitmap bitmap = Bitmap.CreateBitmap((int)(view.Width * scale), (int)(view.Height * scale), Bitmap.Config.Argb8888);
            Platform.GetRenderer(view)?.View.Draw(new Canvas(bitmap));
            return new ScreenShotFile(bitmap);
        }
    }

    /// <summary>The picture taken, compressed to PNG when read.</summary>
    public class ScreenShotFile : IScreenShotFile
    {
        readonly Bitmap _bitmap;

        public ScreenShotFile(Bitmap bitmap)
        {
            _bitmap = bitmap;
        }

        public Task<Stream> OpenReadAsync()
        {
            var stream = new MemoryStream();
            _bitmap.Compress(Bitmap.CompressFormat.Png, 100, stream);
            stream.Position = 0;
            return Task.FromResult<Stream>(stream);
        }
    }
}
