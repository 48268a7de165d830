// Stand-in for Xamarin.Auth: only the members PelmeRex calls.
using System.Collections.Generic;

namespace Xamarin.Auth
{
    /// <summary>A user name with a string-to-string map of values stored with it.</summary>
    public class Account
    {
        public Account(string username)
            : this(username, null)
        {
        }

        public Account(string username, IDictionary<string, string> properties)
        {
            Username = username ?? string.Empty;
            Properties = properties == null ? new Dictionary<string, string>() : new Dictionary<string, string>(properties);
        }

        public string Username { get; set; }

        public Dictionary<string, string> Properties { get; }
    }
}
