using System.Collections.Generic;

namespace BriteNo.UtilityClasses
{
    public static partial class AnimationCLS
    {
        /// <summary>The default avatars the app carries: the avatar's name (what the server keeps) → its image.</summary>
        public static readonly Dictionary<string, string> ObjDefaultAvatar = new Dictionary<string, string>
        {
            { "DefaultAvatar1", "DefaultAvatar1" }, { "DefaultAvatar2", "DefaultAvatar2" }, { "DefaultAvatar3", "DefaultAvatar3" }, { "DefaultAvatar4", "DefaultAvatar4" },
            { "DefaultAvatar5", "DefaultAvatar5" }, { "DefaultAvatar6", "DefaultAvatar6" }, { "DefaultAvatar7", "DefaultAvatar7" }, { "DefaultAvatar8", "DefaultAvatar8" }
        };
    }
}
