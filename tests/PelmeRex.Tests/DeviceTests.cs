/*
 * Checks that the device list shows the three seed devices in key order. Typing 1002 into control
 * 4 and tapping Zoek must narrow the list to that one row. Tapping a row must open that device's
 * map page.
 */
using System.Linq;
using System.Threading.Tasks;
using PelmeRex.PCL;
using Xunit;

namespace PelmeRex.Tests
{
    /// <summary>
    /// The device jobs on the screen, signed in with the admin seed account.
    /// </summary>
    public class DeviceTests
    {
        [Fact]
        public async Task DevicesListSearchesAndOpensTheDeviceMap()
        {
            var screen = await TestPhone.MainTabs();
            Assert.Contains("rows 1-3 of 3", screen.Render());
            Assert.Equal(new[] { "1001", "1002", "1003" }, App.Devices.Select(device => device.Key));

            screen.Run("type 4 1002");
            var page = screen.Tap("Zoek");
            Assert.Contains("rows 1-1 of 1", page);
            Assert.Contains("PR-T3-1002", page);

            Assert.Contains("== DeviceMapPage: PR-T3-1002", screen.Tap("PR-T3-1002"));
        }
    }
}
