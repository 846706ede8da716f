using System;
using System.Collections.Generic;
using BriteNo.Models;

namespace BriteNo.UtilityClasses
{
    public static partial class AnimationCLS
    {
        /// <summary>The emojis a player can throw at another seat: key (as the table's EMOJI command names it) → sprite image.</summary>
        public static Dictionary<string, string> objEmojiSpriteBtn { get; } = new Dictionary<string, string>
        {
            ["1"] = "emoji_beer.png", ["2"] = "emoji_rose.png", ["3"] = "emoji_kiss.png", ["4"] = "emoji_tomato.png",
            ["5"] = "emoji_egg.png", ["6"] = "emoji_bomb.png", ["7"] = "emoji_cake.png", ["8"] = "emoji_thumbsup.png",
        };

        // The seats sit on an oval around the table's centre, position 1 at the bottom (the
        // player's own place) and the rest clockwise; offsets are from the centre, in layout units.
        const double SeatRadiusX = 150, SeatRadiusY = 250;

        static Dictionary<int, PlayerChipCoOrdinates> OnTableOval(int maxPlayers, double share)
        {
            var places = new Dictionary<int, PlayerChipCoOrdinates>();
            int count = Math.Max(2, maxPlayers);
            for (int position = 1; position <= count; position++)
            {
                double angle = Math.PI / 2 + 2 * Math.PI * (position - 1) / count;   // 1 straight down, then clockwise
                places[position] = new PlayerChipCoOrdinates
                {
                    X = Math.Round(Math.Cos(angle) * SeatRadiusX * share * App.DisplayScaleX, 1),
                    Y = Math.Round(Math.Sin(angle) * SeatRadiusY * share * App.DisplayScaleY, 1),
                };
            }
            return places;
        }

        /// <summary>Where each seat's player control sits, by position 1..maxPlayers.</summary>
        public static Dictionary<int, PlayerChipCoOrdinates> GetPlayerControlCordinateNew(int maxPlayers) => OnTableOval(maxPlayers, 1.0);

        /// <summary>Where each seat's bet lies: between the seat and the centre.</summary>
        public static Dictionary<int, PlayerChipCoOrdinates> GetPlayerChipCoordinateNew(int maxPlayers) => OnTableOval(maxPlayers, 0.6);

        /// <summary>Where the dealer button lies in front of each seat.</summary>
        public static Dictionary<int, PlayerChipCoOrdinates> GetPlayerDealerCordinateNew(int maxPlayers) => OnTableOval(maxPlayers, 0.75);
    }
}
