/*
 * Tests bootloader packet encoding and parsing, and the identity read from the built-in firmware
 * images. Packets go from BootLoaderCalculateChecksum to ConvertPacketInfoToByteArray and back
 * through ConvertByteArrayIntoPacketInfo. The self-check tests rely on the firmware check adding
 * text to a message passed by reference, so a message that comes back unchanged means success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xunit;

namespace FentaNo.Tests
{
    /// <summary>Bootloader packets and the identity of the built-in firmware images.</summary>
    public class FirmwareTests
    {
        [Fact]
        public void BootloaderPacket_RoundTripsWithItsChecksum()
        {
            var enter = new BleDongle.BootloaderPacketInfo { CommandResult = CyEnumDefenitions.BLE_BOOTLOADER_COMMANDS_RESULTS.BOOTLOADER_CMD_ENTER };
            enter.Checksum = BleDongle.BootLoaderCalculateChecksum(enter);
            // On the wire the enter packet is seven bytes: the framing bytes 0x01 and 0x17 around
            // the command, a two-byte zero length and the checksum written low byte first (C7 FF).
            Assert.Equal(0xFFC7, enter.Checksum);
            Assert.Equal(new byte[] { 0x01, 0x38, 0x00, 0x00, 0xC7, 0xFF, 0x17 }, BleDongle.ConvertPacketInfoToByteArray(enter));

            var row = new BleDongle.BootloaderPacketInfo { CommandResult = CyEnumDefenitions.BLE_BOOTLOADER_COMMANDS_RESULTS.BOOTLOADER_CMD_PROGRAM_ROW, Data = new byte[] { 0, 1, 0, 0xAA }, DataLength = 4 };
            row.Checksum = BleDongle.BootLoaderCalculateChecksum(row);
            var back = BleDongle.ConvertByteArrayIntoPacketInfo(BleDongle.ConvertPacketInfoToByteArray(row));
            Assert.Equal(row.CommandResult, back.CommandResult);
            Assert.Equal(row.Data, back.Data);
            Assert.Equal(row.Checksum, back.Checksum);
            // Recomputing the checksum over the parsed packet must give the stored value, so the
            // parse keeps every byte the checksum covers.
            Assert.Equal(back.Checksum, BleDongle.BootLoaderCalculateChecksum(back));
        }

        [Fact]
        public void BootloaderPacket_ShortOrInconsistentIsRefused()
        {
            // Five bytes are too short even for a packet with no data, which takes seven, so the
            // parser must throw.
            Assert.Throws<ArgumentException>(() => BleDongle.ConvertByteArrayIntoPacketInfo(new byte[] { 0x01, 0x00, 0x00, 0x00, 0x17 }));
            // The length field 05 00 claims five data bytes but only 0xAA is present, so the
            // packet is refused as inconsistent.
            Assert.Throws<ArgumentException>(() => BleDongle.ConvertByteArrayIntoPacketInfo(new byte[] { 0x01, 0x00, 0x05, 0x00, 0xAA, 0xFA, 0xFF, 0x17 }));
        }

        [Fact]
        public void ReadFirmwareInfo_TakesTheIdentityRecord()
        {
            // The identity is taken from the first record array of the built-in image.
            var info = BleDongle.ReadFirmwareInfo(FirmwareCT868BLE.CT868BLE_V161_latest_data[0]);
            Assert.Equal("CT868BLE", info.Model);
            Assert.Equal("1.6.1", info.BootloaderRevision);
            Assert.Equal("6.1.60", info.FirmwareRevision);
            Assert.Equal("Valsavan", info.Manufacturer);
            // An extra empty line at the end of the records must not change the model that is
            // read.
            Assert.Equal("CT868BLE", BleDongle.ReadFirmwareInfo(FirmwareCT868BLE.CT868BLE_V161_latest_data[0].Concat(new[] { "" }).ToArray()).Model);
        }

        [Fact]
        public void StartupSelfCheck_PassesWithTheShippedImages()
        {
            // Success is signalled by the bare heading text with no image named after it.
            Assert.Equal("Version doesn't match", Functions.CheckFirmwareVersions());
        }

        [Fact]
        public void SelfCheck_NamesAnImageWhoseIdentityDoesNotMatch()
        {
            MethodInfo check = typeof(Functions).GetMethod("CheckFirmware", BindingFlags.NonPublic | BindingFlags.Static);
            // The expected bootloader "1.6.0" differs from the image's 1.6.1, so the check must
            // append the image's name and its real version to the message in args[4]; reflection
            // copies that ref argument back into the array.
            object[] args = { FirmwareCT868G1.CT868G1_V161_latest_data, "CT868G1", "1.6.0", "6.1.60", "Version doesn't match", "4 - CT868G1" };
            check.Invoke(null, args);
            Assert.Contains("4 - CT868G1", (string)args[4]);
            Assert.Contains("Bootloader version: 1.6.1", (string)args[4]);
        }
    }
}
