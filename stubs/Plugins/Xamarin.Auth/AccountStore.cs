// Stand-in for Xamarin.Auth: only the members PelmeRex calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Plugins.Device;

namespace Xamarin.Auth
{
    /// <summary>
    /// Accounts per service in accounts.json in the phone's data folder (service -> user name -> properties).
    /// Saving an account whose user name is already stored for the service replaces it.
    /// </summary>
    public class AccountStore
    {
        private const string FileName = "accounts.json";

        private AccountStore()
        {
        }

        /// <summary>Touches no file, so it cannot fail.</summary>
        public static AccountStore Create() => new AccountStore();

        public IEnumerable<Account> FindAccountsForService(string serviceId) =>
            DataFile.Read<Accounts>(FileName).TryGetValue(serviceId ?? string.Empty, out var stored)
                ? stored.Select(a => new Account(a.Key, a.Value)).ToList()
                : new List<Account>();

        public Task SaveAsync(Account account, string serviceId)
        {
            var properties = new Dictionary<string, string>(account.Properties);
            Change(serviceId, stored => stored[account.Username] = properties);
            return Task.CompletedTask;
        }

        /// <summary>Removes the account with this user name; a null account deletes nothing.</summary>
        public void Delete(Account account, string serviceId)
        {
            if (account != null)
            {
                Change(serviceId, stored => stored.Remove(account.Username));
            }
        }

        private static void Change(string serviceId, Action<Dictionary<string, Dictionary<string, string>>> change) =>
            DataFile.Update<Accounts>(FileName, all =>
            {
                var key = serviceId ?? string.Empty;
                if (!all.TryGetValue(key, out var stored))
                {
                    all[key] = stored = new Dictionary<string, Dictionary<string, string>>();
                }
                change(stored);
            });

        private class Accounts : Dictionary<string, Dictionary<string, Dictionary<string, string>>>
        {
        }
    }
}
