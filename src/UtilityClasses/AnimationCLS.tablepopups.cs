using System.Collections.Generic;

namespace BriteNo.UtilityClasses
{
    public static partial class AnimationCLS
    {
        /// <summary>The emojis a player shows on his own seat (own profile popup): key as the table's EMOJI command names it → sprite image.</summary>
        public static Dictionary<string, string> objOwnEmojiSpriteBtn { get; } = new Dictionary<string, string>
        {
            ["101"] = "emoji_happy.png", ["102"] = "emoji_sad.png", ["103"] = "emoji_angry.png", ["104"] = "emoji_cool.png",
            ["105"] = "emoji_laugh.png", ["106"] = "emoji_cry.png", ["107"] = "emoji_wink.png", ["108"] = "emoji_think.png",
        };
    }
}
