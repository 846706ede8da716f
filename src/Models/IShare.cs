using System.Threading.Tasks;

namespace BriteNo.Models
{
    /// <summary>The phone shares an image with another app (DependencyService; the Android head implements it).</summary>
    public interface IShare
    {
        Task ShareAsync(byte[] image);
    }
}
