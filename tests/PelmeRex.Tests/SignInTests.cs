/*
 * Walks a freshly started phone through signing in. It covers the login form, choosing and
 * repeating a pin, the two onboarding pages, signing in again by pin or fingerprint after
 * TestPhone.Restart, and signing out. The admin seed account goes from the location page straight
 * to the device list. The agent account also gets the personal number page. Results are checked on
 * the screen, in App.Account and App.Token, and against the back end.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using PelmeRex.PCL;
using PelmeRex.PCL.Enums;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Xunit;

namespace PelmeRex.Tests
{
    /// <summary>
    /// The sign-in jobs on the screen of a new phone, against the back end stand-in.
    /// </summary>
    public class SignInTests
    {
        private const string Agent = "agent@politie.nl", AgentPassword = "Welkom01";
        private const string Admin = "beheer@pelmerex.nl", AdminPassword = "Beheer01";

        [Fact]
        public async Task EmptyOrRefusedLoginShowsTheErrorAndAGoodOneTheChoiceOfPin()
        {
            var screen = await TestPhone.Start();
            // No error is shown before the first attempt.
            Assert.DoesNotContain("Onjuist e-mailadres", screen.Render());

            // Empty fields give the error. A wrong password keeps the login page and stores no
            // account.
            Assert.Contains("Onjuist e-mailadres", screen.Tap("Inloggen"));
            screen.Run("type 1 " + Agent);
            screen.Run("type 2 fout");
            Assert.Contains("== LoginPage", screen.Tap("Inloggen"));
            Assert.Null(App.Account);

            screen.Run("type 2 " + AgentPassword);
            // A good login stores the password in the account, which token renewal later uses, and
            // then asks for a pin.
            Assert.Contains("Kies een pincode", screen.Tap("Inloggen"));
            Assert.Equal(AgentPassword, App.Account.Properties["password"]);
            Assert.NotNull(App.Token.AccessToken);
        }

        [Fact]
        public async Task ChosenPinRegistersThePhoneAndKeepsTheAdminRole()
        {
            var screen = await TestPhone.Start();

            // Once the pin is chosen, the account holds a device_id and App.Role is Admin.
            Assert.Contains("== Onboarding1Page", screen.SignIn(Admin, AdminPassword));
            Assert.True(App.Account.Properties.ContainsKey("device_id"));
            Assert.Equal(Role.Admin, App.Role);
        }

        [Fact]
        public async Task PinRulesRefuseAscendingDescendingSameAndADifferentRepeat()
        {
            var screen = await TestPhone.Start();
            screen.Run("type 1 " + Agent);
            screen.Run("type 2 " + AgentPassword);
            screen.Tap("Inloggen");

            // Six digits counting up, counting down or all the same are refused. An allowed pin
            // asks for a repeat, and a different repeat is refused without registering the phone.
            Assert.Contains("Pincode niet oplopend", screen.EnterPin("123456"));
            Assert.Contains("Pincode niet aflopend", screen.EnterPin("654321"));
            Assert.Contains("Pincode niet 6 keer dezelfde", screen.EnterPin("777777"));
            Assert.Contains("Herhaal uw pincode", screen.EnterPin(TestPhone.Pin));
            Assert.Contains("Pincode is niet gelijk", screen.EnterPin("135791"));
            Assert.False(App.Account.Properties.ContainsKey("device_id"));
        }

        [Fact]
        public async Task Onboarding1RequestsLocationThenShowsTheMainTabs()
        {
            var screen = await TestPhone.Start();
            screen.SignIn(Admin, AdminPassword);

            Assert.Contains("== DevicesListPage", screen.Tap("Toestaan"));
            // After Toestaan the permissions plugin must report the location permission as
            // granted.
            Assert.Equal(PermissionStatus.Granted, await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Location));
        }

        [Fact]
        public async Task Onboarding2SavesThePersonalNumberOfAPoliceAccount()
        {
            var screen = await TestPhone.Start();
            screen.SignIn(Agent, AgentPassword);
            Assert.Contains("== Onboarding2Page", screen.Tap("Toestaan"));

            // Control 1 is the personal number. btn_next saves it to AppSettings and opens the
            // device list.
            screen.Run("type 1 A-1234");
            Assert.Contains("== DevicesListPage", screen.Tap("btn_next"));
            Assert.Equal("A-1234", AppSettings.Instance.PersonalNumber);
        }

        [Fact]
        public async Task PinSignInWithWrongPinDeleteKeyCloseAndInfo()
        {
            var screen = await TestPhone.Start();
            screen.SignIn(Admin, AdminPassword);
            // After a restart, the stored session opens the pin page with a fingerprint panel on
            // top, which shows again after the help page closes. Back closes that panel so the
            // keypad can be used.
            screen = TestPhone.Restart();
            screen.Run("back");

            Assert.Contains("Pincode onjuist", screen.EnterPin("246802"));
            Assert.Contains("== PincodeHelpPage", screen.Tap("icon_info"));
            Assert.Contains("+-- fingerprint", screen.Tap("icon_close"));
            screen.Run("back");
            // 13579 with one digit removed by pin_back, then 99, gives 135799, which is expected
            // to sign in.
            screen.EnterPin("13579");
            screen.Tap("pin_back");
            Assert.Contains("== Onboarding1Page", screen.EnterPin("99"));

            screen = TestPhone.Restart();
            screen.Run("back");
            // Closing the pin page on a new start leads to the login form.
            Assert.Contains("== LoginPage", screen.Tap("icon_close"));
        }

        [Fact]
        public async Task FingerprintSignsInAfterAFailedTouch()
        {
            var screen = await TestPhone.Start();
            screen.SignIn(Admin, AdminPassword);
            screen.Tap("Toestaan");
            screen = TestPhone.Restart();

            // A failed fingerprint keeps the pin page. pin_touchid asks again, and a good finger
            // opens the device list.
            Assert.Contains("== PincodePage", screen.Run("finger fail"));
            screen.Tap("pin_touchid");
            Assert.Contains("== DevicesListPage", screen.Run("finger ok"));
        }

        [Fact]
        public async Task SignOutEndsTheSessionAndTheNextStartShowsLogin()
        {
            var screen = await TestPhone.Start();
            screen.SignIn(Admin, AdminPassword);
            screen.Tap("Toestaan");
            // The token is kept so the test can check that the back end refuses it after sign-out.
            var token = App.Token.AccessToken;

            screen.Tap("Instellingen");
            Assert.Contains("== LoginPage", screen.Tap("Uitloggen"));
            Assert.Null(App.Account);
            using (var client = new HttpClient())
            {
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
                // A direct call with the old token must get 401, which shows the session also
                // ended on the server.
                Assert.Equal(HttpStatusCode.Unauthorized, (await client.GetAsync(TestBackEnd.Url + "api/devices")).StatusCode);
            }
            // A restart after signing out shows the login form, not the pin page.
            Assert.Contains("== LoginPage", TestPhone.Restart().Render());
        }
    }
}
