/*
 * Hashes the UTF-8 bytes of a string with SHA-256 and returns the 32-byte digest as a 44-character
 * Base64 string. A null value throws.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace PelmeRex.PCL.Helpers
{
    public class HashingHelper
    {
        #region Methods

        internal static string HashValue(string value)
        {
            using (SHA256 hash = SHA256.Create())
            {
                return Convert.ToBase64String(hash.ComputeHash(Encoding.UTF8.GetBytes(value)));
            }
        }
        #endregion
    }
}
