/*
 * Tests that drive the shared static BleDongle against the simulated dongle. They cover scanning
 * for a known device and decoding its manufacturer data, reading device information after
 * connecting, pairing at a stricter security level, a device that refuses pairing, and reading an
 * absent handle.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using CySmart.DongleCommunicator.API;
using Xunit;

namespace FentaNo.Tests
{
    /// <summary>Finding devices and connecting to them through the simulated dongle.</summary>
    public class ScanAndConnectTests
    {
        [Fact]
        public void Scan_DeliversTheMakersDevicesWithTheirMessage_AndStops()
        {
            Simulation.OpenDongle();
            Assert.True(BleDongle.StartScan(CyScanType.GENERIC_SCAN_TYPE).IsOK);
            CyScanRecord record = null;
            // Polls up to 40 times at 100 ms, so the scan gets about 4 seconds to report the
            // device before the loop ends with record still null.
            for (int i = 0; i < 40 && record == null; i++)
            {
                Thread.Sleep(100);
                // ToArray copies the results into an array before searching, while the scan may
                // still be adding records.
                record = BleDongle.scanResults.ToArray().FirstOrDefault(r => r.PeerDeviceAddress.Address == Simulation.Ct868Ble161Old);
            }
            // Stops the scan before the assertions on record, so a failed lookup does not leave
            // the dongle scanning into the next test.
            Assert.True(BleDongle.StopScan().IsOK);
            Assert.False(BleDongle.dongleConnectionInfo.Scanning);

            Assert.NotNull(record);
            // Type 0xFF is the Bluetooth manufacturer-specific data item; First throws if the
            // advertisement lacks one.
            var message = Functions.GetValsavanMessageInfo(record.AdvertisementData.Items.First(i => i.Type == 0xFF).Data);
            Assert.Equal("Alarm", message.MessageStatus.MessageType);
            Assert.Equal("HANDZN", message.DeviceType);
        }

        [Fact]
        public void ConnectPairAndDiscover_ReadsTheDeviceInformation()
        {
            Simulation.Connect(Simulation.Ct868Ble161Old);
            var info = BleDongle.peerConnectionInfo.GenericInfo;
            Assert.Equal("CT868BLE-01", info.DeviceName);
            Assert.Equal("Valsavan", info.ManufacturerName);
            Assert.Equal("CT868BLE", info.ModelNumber);
            Assert.Equal("2.0.1", info.HardwareRevision);
            Assert.Equal("6.1.50", info.FirmwareRevision);
            Assert.Equal("1.6.1", info.BootloaderRevision);
            Assert.Equal("87", info.BattLevelPercentage);
            BleDongle.DisconnectFromPeer();
        }

        [Fact]
        public void WrongPasskey_FailsAtLevel3_AndConnectGoesOnAtLevel1()
        {
            Simulation.Connect(Simulation.Ct868Ble161Current);
            Assert.True(BleDongle.peerConnectionInfo.Paired);

            // Clearing Paired lets the non-public static PairWithPeer, reached through reflection,
            // run again on the already paired link; Paired is set back to true afterwards, as
            // Connect left it.
            BleDongle.peerConnectionInfo.Paired = false;
            MethodInfo pair = typeof(BleDongle).GetMethod("PairWithPeer", BindingFlags.NonPublic | BindingFlags.Static);
            var result = (CyApiErr)pair.Invoke(null, new object[] { CySecurityLevel.CY_SEC_MODE_1_LEVEL_3, false });
            Assert.True(result.IsNotOK);
            Assert.Contains("AUTHENTICATION_FAILED", result.Message);
            BleDongle.peerConnectionInfo.Paired = true;
            BleDongle.DisconnectFromPeer();
        }

        [Fact]
        public void ConnectToADeviceThatRefusesPairing_GivesUpAfterItsRetries()
        {
            Simulation.OpenDongle();
            // Runs on a task with a 60 second wait, so a connect that never returns fails the test
            // instead of hanging it.
            var connect = Task.Run(() => BleDongle.ConnectPairAndDiscover(Simulation.RefusesPairing, null));
            Assert.True(connect.Wait(TimeSpan.FromSeconds(60)));
            Assert.True(connect.Result.IsNotOK);
            Assert.Null(BleDongle.peerConnectionInfo.DeviceHandle);
        }

        [Fact]
        public void ReadOfAHandleTheDeviceLacks_IsInvalidHandle()
        {
            Simulation.Connect(Simulation.Ct868Ble161Old);
            string value = null;
            byte[] bytes = null;
            // Expected to fail with the status name as its message and to leave value null.
            var result = BleDongle.ReadCharacteristic(0x0100, CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_UINT8, ref value, ref bytes);
            Assert.Equal(CyStatus.CY_STATUS_ERROR_INVALID_HANDLE.ToString(), result.Message);
            Assert.Null(value);
            BleDongle.DisconnectFromPeer();
        }
    }
}
