/*
 * Checks how AccountHelper.CheckToken treats the token stored with an account, and what the
 * AppServices calls return when the server answers with an error or cannot be reached. Each test
 * first stores an account through App.UpdateAccount, carrying a password and a JSON token.
 * CheckToken then keeps a token that is still in date, renews an expired one with the stored
 * password, or removes the token when renewal is refused. The last test reads a geofence that
 * exists, one that does not, and the existing one again while the back end is stopped.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using PelmeRex.PCL;
using PelmeRex.PCL.Helpers;
using PelmeRex.PCL.Models;
using Xamarin.Auth;
using Xunit;

namespace PelmeRex.Tests
{
    /// <summary>
    /// Token renewal and the default answers of HttpHelper, against the back end stand-in.
    /// </summary>
    public class AccountRulesTests
    {
        private const string Email = "agent@politie.nl";

        /// <summary>
        /// The back end must be running before the account is stored, because the later CheckToken
        /// calls renew against it. The token goes in as JSON under "token", next to the password
        /// that renewal uses.
        /// </summary>
        private static async Task SignIn(string password, AuthenticationToken token)
        {
            await TestBackEnd.EnsureStarted();
            await App.UpdateAccount(new Account(Email, new Dictionary<string, string>
            {
                { "password", password },
                { "token", JsonConvert.SerializeObject(token) }
            }));
        }

        /// <summary>
        /// Expired one minute ago in UTC, so CheckToken must treat it as out of date. The access
        /// token "old" lets a test see that it was replaced.
        /// </summary>
        private static AuthenticationToken Expired() => new AuthenticationToken
        {
            AccessToken = "old",
            TokenType = "Bearer",
            ExpirationDate = DateTime.UtcNow.AddMinutes(-1)
        };

        [Fact]
        public async Task ValidTokenIsKept()
        {
            var token = new AuthenticationToken { AccessToken = "a", TokenType = "Bearer", ExpirationDate = DateTime.UtcNow.AddHours(1) };
            await SignIn("unused", token);

            Assert.True(await AccountHelper.CheckToken());
            Assert.Equal("a", App.Token.AccessToken);
        }

        [Fact]
        public async Task ExpiredTokenIsRenewedWithTheStoredPassword()
        {
            await SignIn("Welkom01", Expired());

            Assert.True(await AccountHelper.CheckToken());
            Assert.NotEqual("old", App.Token.AccessToken);
            Assert.True(App.Token.ExpirationDate > DateTime.UtcNow);
            // The renewed token must also be accepted by the back end, not just carry a later
            // expiry date.
            Assert.NotNull(await AppServices.GetAccountDetails());
        }

        [Fact]
        public async Task RefusedRenewalRemovesTheToken()
        {
            await SignIn("fout", Expired());

            Assert.False(await AccountHelper.CheckToken());
            Assert.Null(App.Token);
            Assert.False(App.Account.Properties.ContainsKey("token"));
        }

        [Fact]
        public async Task SendAsyncGivesDefaultOnAnErrorStatusAndWhenUnreachable()
        {
            await SignIn("Welkom01", Expired());

            Assert.NotNull(await AppServices.GetGeofence("g1"));
            Assert.Null(await AppServices.GetGeofence("onbekend"));
            // With the back end stopped, the same call that returned a fence above must give null.
            await TestBackEnd.WhileStopped(async () => Assert.Null(await AppServices.GetGeofence("g1")));
        }
    }
}
