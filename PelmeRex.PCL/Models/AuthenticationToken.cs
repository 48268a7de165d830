using System;

namespace PelmeRex.PCL.Models
{
    /// <summary>
    /// The bearer token of the signed-in account, stored as JSON under the account's "token"
    /// property.
    /// </summary>
    public class AuthenticationToken
    {
        public string AccessToken { get; set; }

        public string TokenType { get; set; }

        public string RefreshToken { get; set; }

        /// <summary>
        /// In UTC: it is compared with DateTime.UtcNow.
        /// </summary>
        public DateTime ExpirationDate { get; set; }
    }
}
