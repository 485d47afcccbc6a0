/*
 * Tests over-the-air updates with the built-in images against the simulated bootloader, and the
 * refusals that come before any device access. The helper connects, runs UpdateFirmware with a
 * throwaway form, reconnects to refresh the peer information, and returns the firmware revision
 * the device then reports. An image comes either from a record list or from a file named by an
 * OpenFileDialog.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace FentaNo.Tests
{
    /// <summary>Over-the-air update with the built-in images against the simulated bootloader.</summary>
    public class FirmwareUpdateTests
    {
        /// <summary>
        /// Reconnecting after the update is what refreshes peerConnectionInfo; the revision
        /// returned is the one read during that reconnect, still held after the disconnect.
        /// </summary>
        private static string Update(ulong address, List<string[]> image, string model, OpenFileDialog file = null)
        {
            Simulation.Connect(address);
            using (var form = new Form())
                Assert.True(BleDongle.UpdateFirmware(address, file, image, model, null, null, form).IsOK);
            Assert.True(BleDongle.ConnectPairAndDiscover(address, null).IsOK);
            BleDongle.DisconnectFromPeer();
            return BleDongle.peerConnectionInfo.GenericInfo.FirmwareRevision;
        }

        [Fact]
        public void Update_ProgramsTheImageAndTheDeviceReportsItsVersion()
        {
            Assert.Equal(FirmwareCT868BLE.CT868BLE_V161_latest_version, Update(Simulation.Ct868Ble161Old, FirmwareCT868BLE.CT868BLE_V161_latest_data, "CT868BLE"));
        }

        [Fact]
        public void Update_AtAnOldRevisionUsesTheLastBootModeEntryOfTheRow()
        {
            Assert.Equal(FirmwareCT868BLE.CT868BLE_V105_latest_version, Update(Simulation.Ct868Ble105, FirmwareCT868BLE.CT868BLE_V105_latest_data, "CT868BLE"));
        }

        [Fact]
        public void Update_FromAFileWithLfLineEndingsProgramsEveryRecord()
        {
            string[] image = FirmwareCT868BLE.CT868BLE_V161_latest_data[0];
            string path = Path.GetTempFileName();
            // The file holds the first record, an extra record, and then the rest, each ending in
            // LF only; the update must still program every record and reach the expected version.
            File.WriteAllText(path, image[0] + "\n:000002000100FD\n" + string.Join("\n", image.Skip(1)) + "\n");
            using (var file = new OpenFileDialog { FileName = path })
                Assert.Equal(FirmwareCT868BLE.CT868BLE_V161_latest_version, Update(Simulation.Ct868Ble161Old, null, "CT868BLE", file));
            File.Delete(path);
        }

        [Fact]
        public void Update_RefusesBadImagesBeforeTouchingTheDevice()
        {
            string[] image = FirmwareCT868BLE.CT868BLE_V161_latest_data[0].ToArray();
            // The last two hex digits of a record line are its checksum, and replacing them with
            // "00" must make the update stop with a checksum error.
            image[1] = image[1].Substring(0, image[1].Length - 2) + "00";
            // These calls pass no form and no callbacks, yet each must still return its message,
            // which shows they stop before any device work.
            Assert.Equal("Checksum error in data record", BleDongle.UpdateFirmware(Simulation.Ct868Ble161Old, null, new List<string[]> { image }, "CT868BLE", null, null, null).Message);
            Assert.Equal("Firmware is not compatible!", BleDongle.UpdateFirmware(Simulation.Beacon201, null, FirmwareCTBEACON.CTBEACON_V201_latest_data, "CTBEACON", null, null, null).Message);
            // With neither a record list nor a file, the update reports invalid data.
            Assert.Equal("Invalid data", BleDongle.UpdateFirmware(Simulation.Ct868Ble161Old, null, null, "CT868BLE", null, null, null).Message);
        }
    }
}
