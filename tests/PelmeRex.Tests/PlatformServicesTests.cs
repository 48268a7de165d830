/*
 * Tests three Android services after TestPhone.Start. SecureStorage values reach a new instance
 * only after Save. Dialog's progress dialog is driven on the UI thread through AndroidOS.Invoke
 * and read back through AndroidOS.Dialogs. DeviceImpl.GetImage opens a drawable as a stream.
 */
using System.Linq;
using System.Threading.Tasks;
using Android.OS;
using Android.Widget;
using PelmeRex.Droid;
using PelmeRex.Droid.Services;
using Xunit;

namespace PelmeRex.Tests
{
    /// <summary>
    /// The Android head's services on the phone stand-in, with the app started.
    /// </summary>
    public class PlatformServicesTests
    {
        [Fact]
        public async Task SecureStorageKeepsValuesAcrossInstancesOnlyOnceSaved()
        {
            await TestPhone.Start();
            var storage = new SecureStorage();
            // Values of any type go in under a key. Reading back with the same type gives an equal
            // array even before Save.
            storage.Insert(new[] { 1, 2 }, "numbers");
            storage.Insert("saved", "text");
            Assert.Equal(new[] { 1, 2 }, storage.FindValueForKey<int[]>("numbers", null));
            storage.Save();
            // This value is inserted after the last Save, so a new instance must still read
            // "saved".
            storage.Insert("later", "text");

            var reloaded = new SecureStorage();
            Assert.Equal(new[] { 1, 2 }, reloaded.FindValueForKey<int[]>("numbers", null));
            Assert.Equal("saved", reloaded.FindValueForKey("text", "none"));
            // A delete is saved like an insert. The third instance then gets the given default,
            // null.
            reloaded.Delete("numbers");
            reloaded.Save();
            Assert.Null(new SecureStorage().FindValueForKey<int[]>("numbers", null));
        }

        [Fact]
        public async Task ProgressDialogKeepsTheFirstMessageUntilHidden()
        {
            await TestPhone.Start();
            var dialog = new Dialog();
            AndroidOS.Invoke(() =>
            {
                dialog.ShowProgressDialog("Bezig met laden...");
                // A second call while a dialog is showing must not replace its message.
                dialog.ShowProgressDialog("Bezig met inloggen...");
            });
            Assert.Equal("Bezig met laden...", AndroidOS.Dialogs.Single().FindViewById<TextView>(Resource.Id.message).Text);

            // Dismissed: a dialog only hidden would stay attached.
            AndroidOS.Invoke(dialog.HideProgressDialog);
            Assert.Empty(AndroidOS.Dialogs);
        }

        [Fact]
        public async Task DrawableImageIsReadFromItsFirstByte()
        {
            await TestPhone.Start();
            using (var image = new DeviceImpl().GetImage("map_tracker"))
            {
                // Every PNG file begins with these four bytes, so the stream must start at the
                // image's first byte.
                Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, new System.IO.BinaryReader(image).ReadBytes(4));
            }
        }
    }
}
