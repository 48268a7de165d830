// Stand-in for Plugin.Connectivity: only the members PelmeRex calls.
using System;
using System.Net.Sockets;
using System.Threading.Tasks;
using Plugin.Connectivity.Abstractions;

namespace Plugin.Connectivity
{
    public static class CrossConnectivity
    {
        public static IConnectivity Current { get; } = new TcpConnectivity();
    }

    internal class TcpConnectivity : IConnectivity
    {
        /// <summary>
        /// Any failure (unknown host, refused, bad port, timeout) answers false. As on a phone, the
        /// answer never comes before the caller has returned, even where a refused connect fails at
        /// once (a page that loads in OnNavigatingTo is pushed first).
        /// </summary>
        public async Task<bool> IsRemoteReachable(string host, int port = 80, int msTimeout = 5000)
        {
            await Task.Yield();
            host = HostOf(host);
            if (string.IsNullOrEmpty(host))
            {
                return false;
            }
            using (var client = new TcpClient())
            {
                try
                {
                    var connect = client.ConnectAsync(host, port);
                    var finished = await Task.WhenAny(connect, Task.Delay(Math.Max(0, msTimeout))).ConfigureAwait(false);
                    if (finished != connect)
                    {
                        _ = connect.ContinueWith(t => t.Exception, TaskContinuationOptions.OnlyOnFaulted);
                        return false;
                    }
                    await connect.ConfigureAwait(false);
                    return client.Connected;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>"https://x:1/path" and "x/path" both give "x".</summary>
        private static string HostOf(string host)
        {
            host = host?.Trim() ?? string.Empty;
            if (host.Contains("://") && Uri.TryCreate(host, UriKind.Absolute, out var uri))
            {
                return uri.DnsSafeHost;
            }
            var slash = host.IndexOf('/');
            return slash < 0 ? host : host.Substring(0, slash);
        }
    }
}
