// Stand-in for Plugin.Settings: only the members PelmeRex calls.
using System.Collections.Generic;
using System.Globalization;
using Plugin.Settings.Abstractions;
using Plugins.Device;

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        public static ISettings Current { get; } = new FileSettings();
    }

    /// <summary>
    /// Values kept as invariant strings in settings.json in the phone's data folder; a missing key, or a
    /// value of another type, reads as the default.
    /// </summary>
    internal class FileSettings : ISettings
    {
        private const string FileName = "settings.json";

        public string GetValueOrDefault(string key, string defaultValue) => Get(key) ?? defaultValue;

        public int GetValueOrDefault(string key, int defaultValue) =>
            int.TryParse(Get(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) ? value : defaultValue;

        public bool GetValueOrDefault(string key, bool defaultValue) =>
            bool.TryParse(Get(key), out var value) ? value : defaultValue;

        public bool AddOrUpdateValue(string key, string value) => Set(key, value);

        public bool AddOrUpdateValue(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));

        public bool AddOrUpdateValue(string key, bool value) => Set(key, value ? "true" : "false");

        private static string Get(string key) =>
            DataFile.Read<Dictionary<string, string>>(FileName).TryGetValue(key, out var value) ? value : null;

        /// <summary>Returns whether the stored value changed.</summary>
        private static bool Set(string key, string value)
        {
            var changed = false;
            DataFile.Update<Dictionary<string, string>>(FileName, all =>
            {
                changed = !all.TryGetValue(key, out var old) || old != value;
                if (value == null)
                {
                    all.Remove(key);
                }
                else
                {
                    all[key] = value;
                }
            });
            return changed;
        }
    }
}
