// Stand-in for Microsoft.AppCenter: only the members PelmeRex calls.
using System;
using System.IO;
using System.Threading.Tasks;
using Plugins.Device;

namespace Microsoft.AppCenter
{
    /// <summary>No service is contacted; only the install id is real (a Guid kept in the data folder).</summary>
    public static class AppCenter
    {
        private const string InstallIdFile = "appcenter-installid";

        public static LogLevel LogLevel { get; set; } = LogLevel.Assert;

        public static void Start(string appSecret, params Type[] services)
        {
        }

        /// <summary>The same Guid on every call and after restarts; null when the data folder cannot be used.</summary>
        public static Task<Guid?> GetInstallIdAsync()
        {
            try
            {
                lock (DataFile.Lock)
                {
                    var path = DataFile.PathOf(InstallIdFile);
                    if (File.Exists(path) && Guid.TryParse(File.ReadAllText(path).Trim(), out var id))
                    {
                        return Task.FromResult<Guid?>(id);
                    }
                    id = Guid.NewGuid();
                    File.WriteAllText(path, id.ToString());
                    return Task.FromResult<Guid?>(id);
                }
            }
            catch (Exception)
            {
                return Task.FromResult<Guid?>(null);
            }
        }
    }
}
