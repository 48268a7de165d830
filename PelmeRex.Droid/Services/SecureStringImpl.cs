/*
 * Keeps two SecureString slots, chosen by index 0 or 1, that callers fill one digit at a time and
 * read back as plain strings; any other index throws from the list indexer.
 */
using PelmeRex.PCL.DependencyServices;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security;

namespace PelmeRex.Droid.Services
{
    public class SecureStringImpl : ISecureString
    {
        private readonly List<SecureString> _ss;

        public void AppendChar(int number, int index = 0)
        {
            // number goes through its decimal text, so only 0–9 work: 7 gives '7', 12 throws
            // FormatException.
            _ss[index].AppendChar(Convert.ToChar(number.ToString()));
        }

        public void RemoveChar(int charIndex, int index = 0)
        {
            _ss[index].RemoveAt(charIndex);
        }

        public string GetValue(int index = 0)
        {
            return SecureStringToString(_ss[index]);
        }

        public void Clear(int index = 0)
        {
            _ss[index].Clear();
        }

        private static string SecureStringToString(SecureString value)
        {
            var valuePtr = IntPtr.Zero;
            try
            {
                // The SecureString is copied to an unmanaged UTF-16 buffer and read into a managed
                // string; the finally block zeroes and frees the buffer even if reading fails.
                valuePtr = Marshal.SecureStringToGlobalAllocUnicode(value);
                return Marshal.PtrToStringUni(valuePtr);
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(valuePtr);
            }
        }

        public SecureStringImpl()
        {
            _ss = new List<SecureString> { new SecureString(), new SecureString() };
        }
    }
}
