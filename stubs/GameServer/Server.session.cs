// Stands in for the game's servers: the app versions that the servers know (GetAppVersion).
using Newtonsoft.Json.Linq;

namespace BriteNo.GameServer
{
    public partial class Server
    {
        /// <summary>The newest app version and whether older ones must update, from data/version.json.</summary>
        public JObject AppVersion { get; private set; }

        void AddSessionMethods()
        {
            AppVersion = ReadJson<JObject>("version.json") ?? new JObject { ["LatestVersion"] = "1.0.0.0", ["IsForceUpdate"] = false };
            ApiMethods["GetAppVersion"] = body => AppVersion;
        }
    }
}
