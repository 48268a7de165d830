/*
 * Persists key/value pairs in an Android KeyStore saved as a private app file, each value
 * serialized to JSON and wrapped in a raw secret-key entry. The constructor loads the file or, if
 * none exists, starts an empty store. Insert and Delete change only the in-memory store until Save
 * writes the whole store back. FileLock guards the file for all instances during load and save.
 */
using Android.Content;
using Android.Runtime;
using Java.IO;
using Java.Security;
using Javax.Crypto;
using Newtonsoft.Json;
using System;
using System.Text;

namespace PelmeRex.Droid.Services
{
    class SecureStorage : PCL.Services.ISecureStorage
    {
        private readonly Context _context;
        private readonly KeyStore _keyStore;
        private readonly KeyStore.PasswordProtection _keyStoreProtection;

        public static readonly object FileLock = new object();

        public const string FileName = "PelmeRex.SecureStorage.Data";
        static readonly char[] Password = "KEYSTORE_PASSWORD_PLACEHOLDER".ToCharArray();

        /// <summary>
        /// Cached JNI method ID for KeyStore.load, looked up once per process by LoadEmptyKeyStore.
        /// </summary>
        public static IntPtr IdLoadLjavaIoInputStreamArrayC;

        public SecureStorage()
        {
            _context = MainActivity.Instance;
            _keyStore = KeyStore.GetInstance(KeyStore.DefaultType);
            _keyStoreProtection = new KeyStore.PasswordProtection(Password);

            // Open KeyStore file if exists, otherwise create new
            try
            {
                lock (FileLock)
                    using (var stream = _context.OpenFileInput(FileName))
                    {
                        _keyStore.Load(stream, Password);
                    }
            }
            catch (FileNotFoundException)
            {
                LoadEmptyKeyStore(Password);
            }
        }

        public T FindValueForKey<T>(string key, T defaultValue)
        {
            // A missing alias or an entry of another type yields defaultValue.
            if (_keyStore.GetEntry(key, _keyStoreProtection) is KeyStore.SecretKeyEntry entry)
            {
                var dataBytes = entry.SecretKey.GetEncoded();
                // Insert serializes twice (the value to JSON, then that JSON string again in
                // SecretAccount), so the bytes hold a quoted, escaped string; this unescapes
                // quotes and strips the outer pair. Example: 5 becomes 5, then "5"; stripping the
                // quotes leaves 5, which deserializes back to 5.
                var valueString = Encoding.UTF8.GetString(dataBytes).Replace("\\\"", "\"").Remove(0, 1);
                return JsonConvert.DeserializeObject<T>(valueString.Remove(valueString.Length -1, 1));
            }
            return defaultValue;
        }

        public void Insert(object value, string key)
        {
            // Not written to disk here; Save must be called to persist it.
            var secretEntry = new KeyStore.SecretKeyEntry(new SecretAccount<string>(JsonConvert.SerializeObject(value)));
            _keyStore.SetEntry(key, secretEntry, _keyStoreProtection);
        }

        public void Save()
        {
            lock (FileLock)
                try
                {
                    using (var stream = _context.OpenFileOutput(FileName, FileCreationMode.Private))
                    {
                        _keyStore.Store(stream, Password);
                    }
                }
                catch (Exception)
                {
                }
        }

        public void Delete(string key)
        {
            _keyStore.DeleteEntry(key);
        }

        private void LoadEmptyKeyStore(char[] password)
        {
            // KeyStore.load is invoked through JNI with a null stream argument, which makes it
            // initialize an empty store.
            if (IdLoadLjavaIoInputStreamArrayC == IntPtr.Zero)
                IdLoadLjavaIoInputStreamArrayC = JNIEnv.GetMethodID(_keyStore.Class.Handle, "load", "(Ljava/io/InputStream;[C)V");
            IntPtr nullStream = IntPtr.Zero;
            IntPtr passwordArray = JNIEnv.NewArray(password);
            JNIEnv.CallVoidMethod(_keyStore.Handle, IdLoadLjavaIoInputStreamArrayC, new JValue[] { new JValue(nullStream), new JValue(passwordArray) });
            JNIEnv.DeleteLocalRef(nullStream);
            if (password != null)
            {
                // Copies the Java array back into password, then releases the local reference.
                JNIEnv.CopyArray(passwordArray, password);
                JNIEnv.DeleteLocalRef(passwordArray);
            }
        }

        private class SecretAccount<T> : Java.Lang.Object, ISecretKey
        {
            private readonly byte[] _bytes;

            public SecretAccount(T account)
            {
                _bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(account));
            }

            public byte[] GetEncoded()
            {
                return _bytes;
            }

            public string Algorithm => "RAW";

            public string Format => "RAW";
        }
    }
}
