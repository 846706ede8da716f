using System.IO;
using System.Threading.Tasks;

namespace BriteNo.Models
{
    /// <summary>An image IScreenShotManager took, to be read.</summary>
    public interface IScreenShotFile
    {
        Task<Stream> OpenReadAsync();
    }
}
