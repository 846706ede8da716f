using Xamarin.Forms;

namespace BriteNo.Models
{
    /// <summary>The phone draws a view into an image file (DependencyService; the Android head implements it). (Its file name differs from IScreenshotManager.cs only because the build folds case.)</summary>
    public interface IScreenShotManager
    {
        IScreenShotFile CaptureAsFile(View view);
    }
}
