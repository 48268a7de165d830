// Stand-in for Java.Security.KeyStore (Mono.Android): a password-protected store of secret keys.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Javax.Crypto;

namespace Java.Security
{
    /// <summary>
    /// Usable once loaded (from a stream, or from null: empty). Store writes alias, algorithm, format
    /// and encoded key of each entry, then an HMAC keyed by the password; Load throws
    /// Java.IO.IOException when that does not match. Reloaded keys are plain key objects.
    /// </summary>
    public class KeyStore : Java.Lang.Object
    {
        private Dictionary<string, IEntry> _entries;

        public static string DefaultType => "BKS";

        private Dictionary<string, IEntry> Loaded => _entries ?? throw new KeyStoreException("Uninitialized keystore");

        /// <summary>
        /// The type is ignored, so any name gives a store; Java throws KeyStoreException for a type
        /// it does not know.
        /// </summary>
        public static KeyStore GetInstance(string type) => new KeyStore();

        public void Load(Stream stream, char[] password)
        {
            var entries = new Dictionary<string, IEntry>();
            if (stream != null)
            {
                var data = new MemoryStream();
                stream.CopyTo(data);
                var body = data.ToArray().SkipLast(32).ToArray();
                if (data.Length < 32 || !Mac(body, password).SequenceEqual(data.ToArray().Skip(body.Length)))
                    throw new Java.IO.IOException("KeyStore integrity check failed.");
                var reader = new BinaryReader(new MemoryStream(body));
                for (var count = reader.ReadInt32(); count > 0; count--)
                    entries[reader.ReadString()] = new SecretKeyEntry(new Key(reader.ReadString(), reader.ReadString(), reader.ReadBytes(reader.ReadInt32())));
            }
            _entries = entries;
        }

        public void Store(Stream stream, char[] password)
        {
            var body = new MemoryStream();
            var writer = new BinaryWriter(body);
            writer.Write(Loaded.Count);
            foreach (var entry in Loaded)
            {
                var key = ((SecretKeyEntry)entry.Value).SecretKey;
                writer.Write(entry.Key);
                writer.Write(key.Algorithm ?? "");
                writer.Write(key.Format ?? "");
                writer.Write(key.GetEncoded().Length);
                writer.Write(key.GetEncoded());
            }
            stream.Write(body.ToArray(), 0, (int)body.Length);
            stream.Write(Mac(body.ToArray(), password), 0, 32);
        }

        /// <summary>Null for an unknown alias.</summary>
        public IEntry GetEntry(string alias, IProtectionParameter protParam) => Loaded.TryGetValue(alias, out var entry) ? entry : null;

        /// <summary>
        /// The protection parameter is ignored here and in GetEntry, and any entry other than a
        /// SecretKeyEntry fails the cast with InvalidCastException; Java's KeyStore accepts its
        /// other entry types.
        /// </summary>
        public void SetEntry(string alias, IEntry entry, IProtectionParameter protParam) => Loaded[alias] = (SecretKeyEntry)entry;

        public void DeleteEntry(string alias) => Loaded.Remove(alias);

        private static byte[] Mac(byte[] data, char[] password)
        {
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(password)))
                return hmac.ComputeHash(data);
        }

        public interface IEntry
        {
        }

        public interface IProtectionParameter
        {
        }

        public class PasswordProtection : Java.Lang.Object, IProtectionParameter
        {
            /// <summary>
            /// The password is dropped here; Java's PasswordProtection keeps it and returns it from
            /// GetPassword.
            /// </summary>
            public PasswordProtection(char[] password)
            {
            }
        }

        public sealed class SecretKeyEntry : Java.Lang.Object, IEntry
        {
            public SecretKeyEntry(ISecretKey secretKey) => SecretKey = secretKey;

            public ISecretKey SecretKey { get; }
        }

        private sealed class Key : Java.Lang.Object, ISecretKey
        {
            private readonly byte[] _encoded;

            public Key(string algorithm, string format, byte[] encoded)
            {
                Algorithm = algorithm;
                Format = format;
                _encoded = encoded;
            }

            public string Algorithm { get; }

            public string Format { get; }

            public byte[] GetEncoded() => _encoded;
        }
    }

    public class KeyStoreException : Java.Lang.Exception
    {
        public KeyStoreException(string message) : base(message) { }
    }
}
