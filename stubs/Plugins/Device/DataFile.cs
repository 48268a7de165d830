// Stand-in helper for the plugin stand-ins: JSON files in the phone's data folder.
using System.IO;
using Newtonsoft.Json;

namespace Plugins.Device
{
    /// <summary>
    /// Reads and writes one JSON file per store in <see cref="Phone.DataDir"/>. Read on every use, so a
    /// new instance (or a restarted app) sees what an earlier one wrote. A missing or unreadable file
    /// reads as empty.
    /// </summary>
    internal static class DataFile
    {
        internal static readonly object Lock = new object();

        internal static string PathOf(string name) => Path.Combine(Phone.DataDir, name);

        internal static T Read<T>(string name) where T : new()
        {
            lock (Lock)
            {
                try
                {
                    var path = PathOf(name);
                    return File.Exists(path) ? JsonConvert.DeserializeObject<T>(File.ReadAllText(path)) ?? new T() : new T();
                }
                catch (JsonException)
                {
                    return new T();
                }
            }
        }

        /// <summary>Read, change and write back as one step.</summary>
        internal static void Update<T>(string name, System.Action<T> change) where T : new()
        {
            lock (Lock)
            {
                var value = Read<T>(name);
                change(value);
                Write(name, value);
            }
        }

        internal static void Write(string name, object value)
        {
            lock (Lock)
            {
                File.WriteAllText(PathOf(name), JsonConvert.SerializeObject(value, Formatting.Indented));
            }
        }
    }
}
