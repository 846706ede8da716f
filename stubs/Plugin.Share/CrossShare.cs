// Stand-in for Plugin.Share's CrossShare: a phone without other apps keeps what it was asked to
// share, so the sharing can be seen (Shared; the phone prints it).
using System.Collections.Concurrent;
using System.IO;
using System.Threading.Tasks;

namespace Plugin.Share
{
    public class CrossShare
    {
        public static CrossShare Current { get; } = new CrossShare();

        // The paths of the files shared, until the phone prints them.
        public static ConcurrentQueue<string> Shared { get; } = new ConcurrentQueue<string>();

        /// <summary>Hands a file to the share sheet; false when there is no such file.</summary>
        public Task<bool> ShareLocalFile(string localFilePath, string title = "")
        {
            if (!File.Exists(localFilePath)) return Task.FromResult(false);
            Shared.Enqueue(localFilePath);
            return Task.FromResult(true);
        }
    }
}
