// Stand-in for Plugin.Settings: only the members PelmeRex calls.
namespace Plugin.Settings.Abstractions
{
    /// <summary>Key-value settings that survive app restarts.</summary>
    public interface ISettings
    {
        string GetValueOrDefault(string key, string defaultValue);

        int GetValueOrDefault(string key, int defaultValue);

        bool GetValueOrDefault(string key, bool defaultValue);

        bool AddOrUpdateValue(string key, string value);

        bool AddOrUpdateValue(string key, int value);

        bool AddOrUpdateValue(string key, bool value);
    }
}
