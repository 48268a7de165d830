// Stand-in for Microsoft.AppCenter: only the members PelmeRex calls.
namespace Microsoft.AppCenter
{
    public enum LogLevel
    {
        Verbose,
        Debug,
        Info,
        Warn,
        Error,
        Assert,
        None
    }
}
