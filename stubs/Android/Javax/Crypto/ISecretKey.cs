// Stand-in for Javax.Crypto.ISecretKey (Mono.Android).
namespace Javax.Crypto
{
    public interface ISecretKey : Java.Security.IKey
    {
    }
}
