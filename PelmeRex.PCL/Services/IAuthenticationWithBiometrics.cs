/*
 * Reports, through one read-only flag, whether biometric authentication is supported.
 */
namespace PelmeRex.PCL.Services
{
    public interface IAuthenticationWithBiometrics
    {
        bool IsSupported { get; }
    }
}
