// Stand-in for the Xamarin.Essentials package: Preferences, kept in preferences.json in Platform.AppDataDirectory.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;

namespace Xamarin.Essentials
{
    /// <summary>
    /// Key/value settings. The file is read on first use (again after AppDataDirectory changes) and
    /// written on every change. Values are kept as invariant-culture text.
    /// </summary>
    public static class Preferences
    {
        static readonly object gate = new object();
        static Dictionary<string, string> values;

        static string FilePath => Path.Combine(Platform.AppDataDirectory, "preferences.json");

        public static bool ContainsKey(string key)
        {
            lock (gate) return Values.ContainsKey(key);
        }

        public static void Remove(string key)
        {
            lock (gate)
            {
                if (Values.Remove(key))
                    Save();
            }
        }

        public static void Clear()
        {
            lock (gate)
            {
                Values.Clear();
                Save();
            }
        }

        public static string Get(string key, string defaultValue) => Read(key, defaultValue, s => s);
        public static bool Get(string key, bool defaultValue) => Read(key, defaultValue, bool.Parse);
        public static int Get(string key, int defaultValue) => Read(key, defaultValue, s => int.Parse(s, CultureInfo.InvariantCulture));
        public static long Get(string key, long defaultValue) => Read(key, defaultValue, s => long.Parse(s, CultureInfo.InvariantCulture));
        public static double Get(string key, double defaultValue) => Read(key, defaultValue, s => double.Parse(s, CultureInfo.InvariantCulture));
        public static float Get(string key, float defaultValue) => Read(key, defaultValue, s => float.Parse(s, CultureInfo.InvariantCulture));
        public static DateTime Get(string key, DateTime defaultValue) =>
            Read(key, defaultValue, s => DateTime.Parse(s, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind));

        /// <summary>Setting null removes the key.</summary>
        public static void Set(string key, string value)
        {
            if (value == null)
                Remove(key);
            else
                Write(key, value);
        }

        public static void Set(string key, bool value) => Write(key, value.ToString());
        public static void Set(string key, int value) => Write(key, value.ToString(CultureInfo.InvariantCulture));
        public static void Set(string key, long value) => Write(key, value.ToString(CultureInfo.InvariantCulture));
        public static void Set(string key, double value) => Write(key, value.ToString("R", CultureInfo.InvariantCulture));
        public static void Set(string key, float value) => Write(key, value.ToString("R", CultureInfo.InvariantCulture));
        /// <summary>
        /// Dates are kept as round-trip "O" text, which Get parses back with RoundtripKind;
        /// Xamarin.Essentials itself stores a DateTime as its ToBinary long.
        /// </summary>
        public static void Set(string key, DateTime value) => Write(key, value.ToString("O", CultureInfo.InvariantCulture));

        /// <summary>Forgets what was read, so the next use reads the file of the current AppDataDirectory.</summary>
        internal static void Unload()
        {
            lock (gate) values = null;
        }

        static Dictionary<string, string> Values => values ??= Load();

        static Dictionary<string, string> Load()
        {
            try
            {
                if (File.Exists(FilePath))
                    return JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath)) ?? new Dictionary<string, string>();
            }
            catch (JsonException)
            {
                // A damaged file counts as empty, as a fresh install would be.
            }
            return new Dictionary<string, string>();
        }

        static void Save()
        {
            Directory.CreateDirectory(Platform.AppDataDirectory);
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values, Formatting.Indented));
        }

        static T Read<T>(string key, T defaultValue, Func<string, T> parse)
        {
            lock (gate)
            {
                if (key == null || !Values.TryGetValue(key, out var text))
                    return defaultValue;
                try
                {
                    return parse(text);
                }
                catch (FormatException)
                {
                    // Stored under another type: the caller gets its default, as on the phone.
                    return defaultValue;
                }
                catch (OverflowException)
                {
                    return defaultValue;
                }
            }
        }

        static void Write(string key, string text)
        {
            lock (gate)
            {
                Values[key] = text;
                Save();
            }
        }
    }
}
