// Stand-in for Plugin.Fingerprint: only the members PelmeRex calls.
namespace Plugin.Fingerprint.Abstractions
{
    /// <summary>
    /// Only Reason reaches this stub's fingerprint prompt; the cancel and fallback titles and the
    /// other settings go unused, unlike in the library.
    /// </summary>
    public class AuthenticationRequestConfiguration
    {
        public AuthenticationRequestConfiguration(string reason)
        {
            Reason = reason;
        }

        public string Reason { get; }

        public string CancelTitle { get; set; }

        public string FallbackTitle { get; set; }

        public bool AllowAlternativeAuthentication { get; set; }

        public bool UseDialog { get; set; } = true;
    }
}
