/*
 * Tests reading a device's settings table, copying settings from one simulated device to another,
 * keeping them in the configuration file, and putting a device into transport state. Settings flow
 * from ReadCustomInfo into rows of DataSet1's configuration table. From there they go either to
 * WriteCharacteristic on a second device or through WriteXml and ReadXml. Tests that connect also
 * disconnect at the end.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Xunit;

namespace FentaNo.Tests
{
    /// <summary>Reading and writing a device's settings, the configuration file and transport state.</summary>
    public class ConfigurationTests
    {
        /// <summary>
        /// Reads the connected device's settings table without the flag that the second argument
        /// sets, and fails the test unless the read succeeds.
        /// </summary>
        private static List<BleDongle.PeerCustomInfo> ReadCustomInfo()
        {
            var items = new List<BleDongle.PeerCustomInfo>();
            Assert.True(BleDongle.ReadCustomInfo(ref items, false).IsOK);
            return items;
        }

        [Fact]
        public void ReadCustomInfo_ReadsTheFamilysTable()
        {
            Simulation.Connect(Simulation.Ct868Ble161Old);
            var ct868 = ReadCustomInfo();
            // The older 1.6.1 simulation yields three entries in handle order, with values "3",
            // "2" and "0".
            Assert.Equal(new ushort[] { 0x0E, 0x10, 0x12 }, ct868.Select(i => i.Handle));
            Assert.Equal(new[] { "3", "2", "0" }, ct868.Select(i => i.Value));
            Assert.Equal("Device info", ct868[0].Description);
            BleDongle.DisconnectFromPeer();
        }

        [Fact]
        public void ReadCustomInfo_LeavesOutAnEntryTheDeviceLacks()
        {
            Simulation.Connect(Simulation.Ct868Ble105);
            // The 1.0.5 simulation has no entry at 0x10, so it is dropped from the list rather
            // than returned empty.
            Assert.Equal(new ushort[] { 0x0E, 0x12 }, ReadCustomInfo().Select(i => i.Handle));
            BleDongle.DisconnectFromPeer();
        }

        [Fact]
        public void ReadCharacteristic_DecodesANegativeInt16()
        {
            Simulation.Connect(Simulation.Beacon201);
            string value = null;
            byte[] bytes = null;
            Assert.True(BleDongle.ReadCharacteristic(0x0050, CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_INT16, ref value, ref bytes).IsOK);
            // The raw value must be decoded as signed 16-bit to give "-2" instead of a large
            // unsigned number.
            Assert.Equal("-2", value);
            BleDongle.DisconnectFromPeer();
        }

        [Fact]
        public void ConfigurationReadFromOneDevice_IsWrittenToAnotherAndReadBack()
        {
            var dataSet = new DataSet1();
            Simulation.Connect(Simulation.Ct868Ble161Old);
            // Only entries marked visible are copied into the configuration table.
            foreach (var item in ReadCustomInfo().Where(i => i.Visible))
            {
                var row = dataSet.tbl_CurrentDeviceConfiguration.Newtbl_CurrentDeviceConfigurationRow();
                row.Handle = item.Handle;
                // "0" is swapped for "7" so the final read back proves the value really reached
                // the second device, whose entry at 0x12 would otherwise still read "0".
                row.Value = item.Value == "0" ? "7" : item.Value;
                row.Description = item.Description;
                row.Format = item.Format;
                // Each row records the source device's bootloader revision; it is checked against
                // the target device before writing.
                row.Version = BleDongle.peerConnectionInfo.GenericInfo.BootloaderRevision;
                dataSet.tbl_CurrentDeviceConfiguration.Addtbl_CurrentDeviceConfigurationRow(row);
            }

            Simulation.Connect(Simulation.Ct868Ble161Current);
            foreach (DataSet1.tbl_CurrentDeviceConfigurationRow row in dataSet.tbl_CurrentDeviceConfiguration.Rows)
            {
                Assert.Equal(BleDongle.peerConnectionInfo.GenericInfo.BootloaderRevision, row.Version);
                // The stored format number is cast back to the format enum that
                // WriteCharacteristic expects.
                Assert.True(BleDongle.WriteCharacteristic(row.Handle, (CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES)row.Format, row.Value).IsOK);
            }
            // The expected values are the source's "3" and "2" plus the substituted "7".
            Assert.Equal(new[] { "3", "2", "7" }, ReadCustomInfo().Select(i => i.Value));
            BleDongle.DisconnectFromPeer();
        }

        [Fact]
        public void ConfigurationFile_KeepsEveryColumn()
        {
            var saved = new DataSet1();
            var row = saved.tbl_CurrentDeviceConfiguration.Newtbl_CurrentDeviceConfigurationRow();
            row.Handle = 0x12; row.Value = "7"; row.Description = "Device type"; row.Format = 4; row.Version = "1.6.1";
            saved.tbl_CurrentDeviceConfiguration.Addtbl_CurrentDeviceConfigurationRow(row);
            string file = Path.GetTempFileName();
            // Only the configuration table is written to the temporary file, not the whole data
            // set.
            saved.tbl_CurrentDeviceConfiguration.WriteXml(file);

            var loaded = new DataSet1();
            // The file is read with DTD processing prohibited and no XML resolver, so no external
            // references in it are fetched.
            using (XmlReader reader = XmlReader.Create(file, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                loaded.tbl_CurrentDeviceConfiguration.ReadXml(reader);
            // The temporary file is deleted before the assertions, so a failing assertion does not
            // leave it behind.
            File.Delete(file);

            var back = loaded.tbl_CurrentDeviceConfiguration[0];
            Assert.Equal(1, loaded.tbl_CurrentDeviceConfiguration.Rows.Count);
            Assert.Equal((ushort)0x12, back.Handle);
            Assert.Equal("7", back.Value);
            Assert.Equal("Device type", back.Description);
            Assert.Equal((ushort)4, back.Format);
            Assert.Equal("1.6.1", back.Version);
        }

        [Fact]
        public void TransportState_StopsTheDeviceAdvertising()
        {
            Simulation.Connect(Simulation.Ct868Ble105);
            // The handle and format for the bootloader mode are looked up in the CT868BLE table by
            // the handler's table index and mode index, not hard-coded.
            var entry = BleDongle.GetTableEntry(CyEnumDefenitions.CT868BLE_DATA_ARRAY, BleDongle.GetBleHandlerTableIndex(), BleDongle.GetBleBootloaderModeDataIndex());
            Assert.True(BleDongle.WriteCharacteristic(entry.CHAR, entry.FORMAT, CyEnumDefenitions.BLE_BOOTMODE_TRANSPORT).IsOK);
            BleDongle.DisconnectFromPeer();
            // After the transport value is written and the link dropped, the 1.0.5 device stops
            // advertising while the other simulated device keeps advertising.
            Assert.False(Simulation.Advertises(Simulation.Ct868Ble105));
            Assert.True(Simulation.Advertises(Simulation.Ct868Ble161Old));
        }
    }
}
