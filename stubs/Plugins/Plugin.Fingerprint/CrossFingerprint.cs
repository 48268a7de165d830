// Stand-in for Plugin.Fingerprint: only the members PelmeRex calls.
using System.Threading.Tasks;
using Plugin.Fingerprint.Abstractions;
using Plugins.Device;

namespace Plugin.Fingerprint
{
    public static class CrossFingerprint
    {
        public static IFingerprint Current { get; } = new PhoneFingerprint();
    }

    internal class PhoneFingerprint : IFingerprint
    {
        public Task<bool> IsAvailableAsync(bool allowAlternativeAuthentication = false) => Task.FromResult(true);

        /// <summary>Shows the prompt, then waits: a good touch succeeds, a bad one fails, dismissing cancels.</summary>
        public async Task<FingerprintAuthenticationResult> AuthenticateAsync(AuthenticationRequestConfiguration authRequestConfig)
        {
            var touch = await Phone.AskFingerprint(authRequestConfig?.Reason);
            var status = touch == null ? FingerprintAuthenticationResultStatus.Canceled
                : touch.Value ? FingerprintAuthenticationResultStatus.Succeeded : FingerprintAuthenticationResultStatus.Failed;
            return new FingerprintAuthenticationResult { Status = status };
        }
    }
}
