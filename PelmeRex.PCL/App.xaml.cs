/*
 * Sets up the app shell. It registers the navigation pages with the Prism container, then at
 * start-up sends the user to a login page or a pincode page depending on whether a stored account
 * with a token exists. It also starts App Center analytics, crash reporting and push. The
 * signed-in account is kept as static state: Account lazily loads and caches it from the platform
 * account store under the service id "login". UpdateAccount and Signout keep that cache in step
 * with the store, and Role and Token are worked out from the cached account on each read.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Xamarin.Auth;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Prism;
using Prism.Ioc;
using Prism.Unity;
using PelmeRex.PCL.Views;
using PelmeRex.PCL.BaseClasses;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using PelmeRex.PCL.Models;
using PelmeRex.PCL.Enums;
using System.Threading.Tasks;
using PelmeRex.PCL.Helpers;
using Plugin.LocalNotifications.Abstractions;
using Microsoft.AppCenter.Push;

namespace PelmeRex.PCL
{
    public partial class App : PrismApplication
    {
        /// <summary>
        /// Created once and shared by Account, Signout and UpdateAccount, which all use the same
        /// service id, so an account saved by one is found by the others.
        /// </summary>
        internal static AccountStore AccountStore = AccountStore.Create();
        internal static List<KeyValuePair<string, string>> Devices = new List<KeyValuePair<string, string>>();
        public static int MaxWidth = 414;
        public static int MaxHeight = 736;

        /// <summary>
        /// Cache behind Account; null means either not loaded yet or no stored account.
        /// </summary>
        private static Account _account;

        public static Account Account
        {
            get
            {
                // While no account is stored this stays null, so the store is queried again on
                // every read until one is saved; if several accounts exist, the first one returned
                // wins.
                if (_account == null)
                {
                    _account = AccountStore.FindAccountsForService("login")?.FirstOrDefault();
                }

                return _account;
            }
        }

        public static Role Role
        {
            get
            {
                // Only the exact string "1" maps to Admin; any other value, or no account at all
                // (the null-conditional then yields null), gives User.
                if (Account?.Properties["Role"] == "1")
                {
                    return Role.Admin;
                }

                return Role.User;
            }
        }

        public static void Signout()
        {
            // Clearing the cache after the delete makes the next Account read go back to the
            // store.
            AccountStore.Delete(_account, serviceId: "login");
            _account = null;
        }

        public static async Task UpdateAccount(Account account)
        {
            // The cache is updated only after the save completes, so if saving throws, the
            // previous account stays cached.
            await AccountStore.SaveAsync(account, serviceId: "login");
            _account = account;
        }

        internal static AuthenticationToken Token
        {
            get
            {
                var account = App.Account;
                if (account == null)
                {
                    return null;
                }

                // Computed on each read and not cached, so it always reflects the currently cached
                // account.
                return AccountHelper.GetToken(account);
            }
        }

        /// <summary>
        /// Used when a platform project supplies its own initializer for container registrations;
        /// the parameterless constructor below passes null instead.
        /// </summary>
        public App(IPlatformInitializer initializer = null) : base(initializer)
        {
            InitializeComponent();
        }

        public App() : base(null)
        {
            InitializeComponent();
        }

        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // The key "NavigationPage" lets navigation URIs such as "NavigationPage/LoginPage" in
            // OnInitialized resolve to this base page; the other pages are registered under their
            // own type names.
            containerRegistry.RegisterForNavigation<NavigationPageBase>("NavigationPage");
            containerRegistry.RegisterForNavigation<DevicesListPage>();
            containerRegistry.RegisterForNavigation<DeviceMapPage>();
            containerRegistry.RegisterForNavigation<POIMapPage>();
            containerRegistry.RegisterForNavigation<SettingsPage>();
            containerRegistry.RegisterForNavigation<DeviceDetailsPage>();
            containerRegistry.RegisterForNavigation<POIDetailsPage>();
            containerRegistry.RegisterForNavigation<POISelectDaysPage>();
            containerRegistry.RegisterForNavigation<POITypePage>();
            containerRegistry.RegisterForNavigation<PincodePage>();
            containerRegistry.RegisterForNavigation<GeofenceDetailsPage>();
            containerRegistry.RegisterForNavigation<LoginPage>();
            containerRegistry.RegisterForNavigation<Onboarding1Page>();
            containerRegistry.RegisterForNavigation<GeofenceMapPage>();
            containerRegistry.RegisterForNavigation<PincodeHelpPage>();
            containerRegistry.RegisterForNavigation<MainTabPage>();
            containerRegistry.RegisterForNavigation<MapTypeSelectorPage>();
            containerRegistry.RegisterForNavigation<DeviceLogOverviewPage>();
            containerRegistry.RegisterForNavigation<Onboarding2Page>();
            containerRegistry.RegisterForNavigation<LocateDevicePage>();
            containerRegistry.RegisterForNavigation<GeofencesListPage>();
            containerRegistry.RegisterForNavigation<DeviceDayOverviewPage>();
            containerRegistry.RegisterForNavigation<TicketsListPage>();
            containerRegistry.RegisterForNavigation<TicketDetailsPage>();
            containerRegistry.RegisterForNavigation<ItemSelectPage>();
            containerRegistry.RegisterForNavigation<TicketMessagesListPage>();
            containerRegistry.RegisterForNavigation<TicketNewPage>();
        }

        protected override async void OnInitialized()
        {
            InitializeComponent();
            var account = Account;

            // A stored account without a token is treated the same as no account and sent to
            // login; otherwise the user must enter the pincode.
            if (account == null || AccountHelper.GetToken(account) == null)
            {
                //no account
                await NavigationService.NavigateAsync("NavigationPage/LoginPage");
            }
            else if (Account != null)
            {
                //display pincode
                await NavigationService.NavigateAsync("NavigationPage/PincodePage");
            }

            Push.PushNotificationReceived += (sender, e) =>
             {
                 // Add the notification message and title to the summary
                 var summary = $"Push notification received:" +
                                     $"\n\tNotification title: { e.Title }" +
                                     $"\n\tMessage: {e.Message}";

                 // If there is custom data associated with the notification,
                 // add the entries
                 if (e.CustomData != null)
                 {
                     summary += "\n\tCustom data:\n";
                     foreach (var key in e.CustomData.Keys)
                     {
                         summary += $"\t\t{key} : {e.CustomData[key]}\n";
                     }
                 }
             };

            // The push handler is attached above, before App Center is started with the Analytics,
            // Crashes and Push services.
            AppCenter.Start("ios=<ios-app-secret>;" +
                   "android=<android-app-secret>",
                   typeof(Analytics), typeof(Crashes), typeof(Push));
            AppCenter.LogLevel = Microsoft.AppCenter.LogLevel.Verbose;
            LogHelper.Event("App started");
        }
    }
}
