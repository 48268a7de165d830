// Stand-in for Android.OS.Bundle, Build and RemoteException (Mono.Android).
namespace Android.OS
{
    /// <summary>Saved state; the stand-in OS always starts activities without one (null).</summary>
    public sealed class Bundle : Java.Lang.Object
    {
    }

    public static class Build
    {
        public static string Model => "PelmeRex stand-in phone";
    }

    public class RemoteException : Android.Util.AndroidException
    {
        public RemoteException(string message) : base(message) { }
    }
}
