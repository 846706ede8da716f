// Stands in for the game's servers: the profile tab's API (avatar and nickname, nickname changes and
// their cost, the settings menu, the game's sounds, the player's feedback), seeded from data/profile.json.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace BriteNo.GameServer
{
    public partial class Server
    {
        class ProfileData
        {
            public List<double> NickNameCosts { get; set; } = new List<double>();
            public List<ProfilePlayer> Players { get; set; } = new List<ProfilePlayer>();
            public List<SettingsMenuEntry> SettingsMenu { get; set; } = new List<SettingsMenuEntry>();
            public List<Dictionary<string, string>> Sounds { get; set; } = new List<Dictionary<string, string>>();
            public List<FeedbackEntry> Feedback { get; set; } = new List<FeedbackEntry>();
        }
        class ProfilePlayer { public int UserId { get; set; } public string NickName { get; set; } = ""; public int NickNameChanges { get; set; } }
        /// <summary>Who sees an entry: "All", "RealMoney", "PlayMoney" or "EmailNotVerified".</summary>
        class SettingsMenuEntry { public string SMenuName { get; set; } public Dictionary<string, string> Names { get; set; } public string ImageUrl { get; set; } public string For { get; set; } = "All"; }
        class FeedbackEntry { public int UserId { get; set; } public string FeedbackTypeDetail { get; set; } public string Message { get; set; } }

        ProfileData profile;
        static readonly Regex NickNameRule = new Regex("^[A-Za-z0-9_]{6,12}$");

        void AddProfileMethods()
        {
            profile = ReadJson<ProfileData>("profile.json") ?? new ProfileData();
            ApiMethods["GetProfileImage"] = GetProfileImage;
            ApiMethods["GetSettingsMenu"] = GetSettingsMenu;
            ApiMethods["GetSoundList"] = GetSoundList;
            ApiMethods["GetNickNameChangeCount"] = GetNickNameChangeCount;
            ApiMethods["UpdateNickName"] = UpdateNickName;
            ApiMethods["GetFeedBackList"] = GetFeedBackList;
        }

        Account AccountOf(JObject body)
        {
            int userId = (int?)body["UserId"] ?? 0;
            lock (accounts) return accounts.FirstOrDefault(a => a.UserId == userId);
        }

        ProfilePlayer ProfileOf(Account account)
        {
            lock (profile)
            {
                var player = profile.Players.FirstOrDefault(p => p.UserId == account.UserId);
                if (player == null) profile.Players.Add(player = new ProfilePlayer { UserId = account.UserId });
                return player;
            }
        }

        static string Lang(JObject body) => (string)body["Lang"] ?? "en";

        object GetProfileImage(JObject body)
        {
            var account = AccountOf(body);
            if (account == null) return Fail("Unknown player.");
            return new { Status = true, Message = "", account.ProfileImageSource, ProfileOf(account).NickName };
        }

        object GetSettingsMenu(JObject body)
        {
            var account = AccountOf(body);
            if (account == null) return new object[0];
            string lang = Lang(body);
            return profile.SettingsMenu
                .Where(m => m.For == "All" || (m.For == "RealMoney" && !account.IsPlayMoney) || (m.For == "PlayMoney" && account.IsPlayMoney)
                            || (m.For == "EmailNotVerified" && !account.IsEmailVerified))
                .Select(m => new { m.SMenuName, SettingMenuName = m.Names.TryGetValue(lang, out var n) ? n : m.Names["en"], m.ImageUrl })
                .ToList();
        }

        object GetSoundList(JObject body)
        {
            string lang = Lang(body);
            return profile.Sounds.Select(s => new { SoundID = s["SoundID"], SoundName = s.TryGetValue(lang, out var n) ? n : s["en"] }).ToList();
        }

        /// <summary>The cost of the player's next change: the list's entry for the changes made so far, its last entry after that.</summary>
        double NextNickNameCost(ProfilePlayer player) =>
            profile.NickNameCosts.Count == 0 ? 0 : profile.NickNameCosts[Math.Min(player.NickNameChanges, profile.NickNameCosts.Count - 1)];

        object GetNickNameChangeCount(JObject body)
        {
            var account = AccountOf(body);
            if (account == null) return Fail("Unknown player.");
            var player = ProfileOf(account);
            double cost = NextNickNameCost(player);
            string message = cost == 0 ? "Changes made: " + player.NickNameChanges + ". This change is free."
                                       : "Changes made: " + player.NickNameChanges + ". This change costs " + Account.Num(cost) + " chips.";
            return new { ChangeCount = player.NickNameChanges, Cost = cost, CostMessage = message };
        }

        object UpdateNickName(JObject body)
        {
            var account = AccountOf(body);
            if (account == null) return Fail("Unknown player.");
            string nickName = ((string)body["NickName"] ?? "").Trim();
            if (!NickNameRule.IsMatch(nickName)) return Fail("The nickname must be 6 to 12 letters, digits or '_'.");
            lock (profile)
            {
                if (profile.Players.Any(p => p.UserId != account.UserId && string.Equals(p.NickName, nickName, StringComparison.OrdinalIgnoreCase)))
                    return Fail("This nickname is already taken.");
                var player = ProfileOf(account);
                double cost = NextNickNameCost(player);
                if (account.PlayerChip < cost) return Fail("You do not have enough chips to change your nickname.");
                account.PlayerChip -= cost;
                player.NickName = nickName;
                player.NickNameChanges++;
            }
            return new { Status = true, Message = "Nickname updated." };
        }

        object GetFeedBackList(JObject body)
        {
            var account = AccountOf(body);
            var list = account == null ? new List<FeedbackEntry>() : profile.Feedback.Where(f => f.UserId == account.UserId).ToList();
            return new { ObjFeedBackList = list.Select(f => new { f.FeedbackTypeDetail, f.Message }) };
        }
    }
}
