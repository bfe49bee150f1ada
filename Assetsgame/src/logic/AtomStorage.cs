using System;
using System.Linq;
using System.Text.Json;
using Assets.utils;
using DraneTro.Async;
using DraneTro.Storage;

namespace Assets.game.logic
{
    /// <summary>
    /// Atoms whose value lives in a storage under a key. A key never written reads as the default,
    /// and the default itself is not written.
    /// </summary>
    public static class AtomStorage
    {
        public static Atom<int> IntValue(IStorage storage, string key, int defaultValue)
        {
            return new Atom<int>(() => storage.GetInt(key, defaultValue), v => storage.SetInt(key, v));
        }

        public static Atom<bool> BoolValue(IStorage storage, string key, bool defaultValue)
        {
            return new Atom<bool>(() => storage.GetInt(key, defaultValue ? 1 : 0) != 0, v => storage.SetInt(key, v ? 1 : 0));
        }

        public static Atom<string> StringValue(IStorage storage, string key, string defaultValue)
        {
            return new Atom<string>(() => storage.GetString(key, defaultValue), v => storage.SetString(key, v));
        }

        public static Atom<string[]> StringArrayValue(IStorage storage, string key, string[] defaultValue)
        {
            return new Atom<string[]>(
                () => storage.HasKey(key) ? JsonSerializer.Deserialize<string[]>(storage.GetString(key, "[]")) : defaultValue,
                v => storage.SetString(key, JsonSerializer.Serialize(v)));
        }

        public static Atom<DateTime> DateTimeValue(IStorage storage, string key, DateTime defaultValue)
        {
            return new Atom<DateTime>(
                () => storage.HasKey(key) ? DateTimeUtils.Parse(storage.GetString(key, string.Empty)) : defaultValue,
                v => storage.SetString(key, DateTimeUtils.Stringify(v)));
        }

        /// <summary>
        /// The inverse of Stringify: dates joined by commas; an empty string is no dates.
        /// </summary>
        public static DateTime[] ParseDateTimeArray(string str)
        {
            return str.Split(',', StringSplitOptions.RemoveEmptyEntries).Select(DateTimeUtils.Parse).ToArray();
        }

        public static string Stringify(DateTime[] arr)
        {
            return string.Join(",", arr.Select(DateTimeUtils.Stringify));
        }
    }
}
