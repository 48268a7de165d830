using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Plugins.Device;
using Xunit;

// The back end and the phone's data folder are one per test process, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PelmeRex.Tests
{
    /// <summary>
    /// Starts the back end stand-in once on a free loopback port, points PELMEREX_API at it and
    /// gives the phone a fresh data folder.
    /// </summary>
    internal static class TestBackEnd
    {
        private static WebApplication _server;

        public static string Url { get; private set; }

        /// <summary>The back end's state, as stored.</summary>
        public static PelmeRex.Server.Store Store => _server.Services.GetRequiredService<PelmeRex.Server.Store>();

        public static async Task EnsureStarted()
        {
            if (_server != null)
            {
                return;
            }
            Phone.DataDir = Path.Combine(Path.GetTempPath(), "pelmerex-tests-" + Guid.NewGuid().ToString("N"));
            await Start(Url ?? "http://127.0.0.1:0");
            Url = _server.Urls.First() + "/";
            Environment.SetEnvironmentVariable("PELMEREX_API", Url);
        }

        /// <summary>
        /// Stops the back end for the duration of the action, then starts it again on the same port
        /// with the seed's state.
        /// </summary>
        public static async Task WhileStopped(Func<Task> action)
        {
            await EnsureStarted();
            await _server.StopAsync();
            _server = null;
            try
            {
                await action();
            }
            finally
            {
                await Start(Url.TrimEnd('/'));
            }
        }

        private static async Task Start(string url)
        {
            _server = PelmeRex.Server.Program.Build(new[] { "--urls", url });
            await _server.StartAsync();
        }
    }
}
