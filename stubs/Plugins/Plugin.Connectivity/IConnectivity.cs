// Stand-in for Plugin.Connectivity: only the members PelmeRex calls.
using System.Threading.Tasks;

namespace Plugin.Connectivity.Abstractions
{
    public interface IConnectivity
    {
        /// <summary>
        /// Whether a TCP connection to host:port opens within msTimeout milliseconds. The host may be a
        /// URL ("https://x/" means host x).
        /// </summary>
        Task<bool> IsRemoteReachable(string host, int port = 80, int msTimeout = 5000);
    }
}
