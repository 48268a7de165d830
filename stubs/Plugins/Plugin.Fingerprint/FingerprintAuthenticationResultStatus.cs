// Stand-in for Plugin.Fingerprint: only the members PelmeRex calls.
namespace Plugin.Fingerprint.Abstractions
{
    public enum FingerprintAuthenticationResultStatus
    {
        Unknown,
        Succeeded,
        Failed,
        Canceled
    }
}
