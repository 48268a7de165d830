// Stand-in for Microsoft.AppCenter.Crashes: only the members PelmeRex calls.
namespace Microsoft.AppCenter.Crashes
{
    /// <summary>Only named in AppCenter.Start.</summary>
    public static class Crashes
    {
    }
}
