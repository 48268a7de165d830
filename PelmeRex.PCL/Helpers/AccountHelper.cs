/*
 * Extension methods read the stored token and the setup state from a Xamarin.Auth account.
 * CheckToken keeps the app's bearer token usable: a token that has not expired passes, and an
 * expired one is renewed by logging in again with the account's username and stored password. The
 * outcome is written back to the account.
 */
using System;
using System.Security;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Xamarin.Auth;
using PelmeRex.PCL.Models;

namespace PelmeRex.PCL.Helpers
{
    public static class AccountHelper
    {
        #region Methods

        internal static AuthenticationToken GetToken(this Account account)
        {
            // The token is kept as JSON under the "token" key. Without that key the result is
            // null.
            return account.Properties.ContainsKey("token") == false ? null : JsonConvert.DeserializeObject<AuthenticationToken>(account.Properties["token"]);
        }

        internal static bool IsInitialized(this Account account)
        {
            // The account counts as set up once a device id has been stored under "device_id".
            return account.Properties.ContainsKey("device_id");
        }

        internal static async Task<bool> CheckToken()
        {
            try
            {
                // With no token at all, this returns false and makes no login attempt.
                if (App.Token == null)
                {
                    return false;
                }

                if (App.Token.ExpirationDate > DateTime.UtcNow)
                {
                    return true;
                }

                Account account = App.Account;

                if (account == null)
                {
                    // Thrown only to reach the catch below, which turns it into false.
                    throw new SecurityException();
                }

                // A missing "password" property throws KeyNotFoundException, which also ends in
                // false.
                var token = await AppServices.Login(account.Username, account.Properties["password"]);

                if (token != null)
                {
                    account.Properties["token"] = JsonConvert.SerializeObject(token);

                    await App.UpdateAccount(account);

                    // Success is judged from App.Token as read after the account update, not from
                    // the token returned by the login.
                    return App.Token?.TokenType != null && !string.IsNullOrEmpty(App.Token?.AccessToken);
                }

                // A failed login removes the stored token before the account is saved.
                account.Properties.Remove("token");

                await App.UpdateAccount(account);

                return false;

            }
            catch (Exception ex)
            {
                // Every exception, including failures of the login call, is written to the console
                // and reported as false.
                Console.WriteLine(ex);
                return false;    
            }
        }
        #endregion
    }
}
