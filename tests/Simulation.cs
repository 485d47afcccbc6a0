/*
 * Shared setup for the tests. OpenDongle drops any connection and scan, points CYSMART_DEVICES at
 * devices.xml beside the test binaries, connects the dongle and empties scanResults; Connect then
 * connects and pairs with an address, and Advertises reports whether an address shows up in a 2.5
 * second scan. Parallel test runs are off for the assembly because every test works on the same
 * static BleDongle state.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using CySmart.DongleCommunicator.API;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FentaNo.Tests
{
    /// <summary>Opens the simulated dongle on tests/devices.xml, as FindFirstDongle opens a port.</summary>
    internal static class Simulation
    {
        public const ulong Ct868Ble161Old = 0x00A050000001, Ct868Ble161Current = 0x00A050000002,
                           Ct868Ble105 = 0x00A050000003, Beacon201 = 0x00A050000004, RefusesPairing = 0x00A050000005;

        public static void OpenDongle()
        {
            // Return values are ignored, since there may be no peer or scan to stop.
            BleDongle.DisconnectFromPeer();
            BleDongle.StopScan();
            Environment.SetEnvironmentVariable("CYSMART_DEVICES", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "devices.xml"));
            Assert.True(BleDongle.ConnectToDongle("/dev/null", CyDongleInfo.CySmartDongleType.CYSMART_USB_DONGLE_V1).IsOK);
            BleDongle.scanResults.Clear();
        }

        public static void Connect(ulong address)
        {
            OpenDongle();
            Assert.True(BleDongle.ConnectPairAndDiscover(address, null).IsOK);
        }

        public static bool Advertises(ulong address)
        {
            BleDongle.scanResults.Clear();
            Assert.True(BleDongle.StartScan(CyScanType.GENERIC_SCAN_TYPE).IsOK);
            Thread.Sleep(2500);
            Assert.True(BleDongle.StopScan().IsOK);
            return BleDongle.scanResults.ToArray().Any(r => r.PeerDeviceAddress.Address == address);
        }
    }
}
