// Stand-in for Plugin.Share's CrossShare: a phone without other apps keeps what it was asked to
// share, so the sharing can be seen (SharedFiles).
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Plugin.Share
{
    public class CrossShare
    {
        public static CrossShare Current { get; } = new CrossShare();

        readonly List<string> sharedFiles = new List<string>();
        public IReadOnlyList<string> SharedFiles { get { lock (sharedFiles) return sharedFiles.ToArray(); } }

        /// <summary>Hands a file to the share sheet; false when there is no such file.</summary>
        public Task<bool> ShareLocalFile(string localFilePath, string title = "")
        {
            if (!File.Exists(localFilePath)) return Task.FromResult(false);
            lock (sharedFiles) sharedFiles.Add(localFilePath);
            return Task.FromResult(true);
        }
    }
}
