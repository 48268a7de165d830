// Stand-in for Java.Security.IKey and Javax.Crypto.ISecretKey (Mono.Android).
using Android.Runtime;

namespace Java.Security
{
    public interface IKey : IJavaObject
    {
        string Algorithm { get; }

        string Format { get; }

        byte[] GetEncoded();
    }
}
