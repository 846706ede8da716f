using System.Threading.Tasks;

namespace BriteNo.Models
{
    /// <summary>The phone takes a picture of the screen (DependencyService; the Android head implements it).</summary>
    public interface IScreenshotManager
    {
        Task<byte[]> CaptureAsync();
    }
}
