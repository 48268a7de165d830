/*
 * Checks which page the app opens on at launch. With no stored account, the root of the
 * NavigationPage is the login page. After a real login and a stored account, a fresh Android start
 * opens the pincode page instead.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.OS;
using Newtonsoft.Json;
using PelmeRex.Droid;
using PelmeRex.PCL;
using PelmeRex.PCL.Views;
using Xamarin.Auth;
using Xamarin.Forms;
using Xunit;

namespace PelmeRex.Tests
{
    public class StartTests
    {
        [Fact]
        public async Task LauncherShowsLoginWithoutAccountAndPincodeWithOne()
        {
            await TestPhone.Start();
            Assert.IsType<LoginPage>(Assert.IsAssignableFrom<NavigationPage>(Xamarin.Forms.Application.Current.MainPage).RootPage);

            var token = await AppServices.Login("agent@politie.nl", "Welkom01");
            // The token is serialized to JSON because account properties form a string-to-string
            // dictionary.
            await App.UpdateAccount(new Account("agent@politie.nl", new Dictionary<string, string>
            {
                { "password", "Welkom01" },
                { "token", JsonConvert.SerializeObject(token) }
            }));

            // The app is started again so that the first page is chosen anew, now with an account
            // present.
            AndroidOS.Start(typeof(MainActivity).Assembly);
            Assert.IsType<PincodePage>(Assert.IsAssignableFrom<NavigationPage>(Xamarin.Forms.Application.Current.MainPage).RootPage);
        }
    }
}
