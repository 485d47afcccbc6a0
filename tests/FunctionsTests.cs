/*
 * Tests the decoding of advertisement data that the form's scan filter rests on: Valsavan and
 * Apple sensor messages, text for single advertisement items, iBeacon and iMessage detection, and
 * name and number lookups for device and message types. Each test builds raw bytes or text and
 * checks the decoded fields.
 */
using System.Collections.Generic;
using System.Linq;
using CySmart.DongleCommunicator.API;
using Xunit;

namespace FentaNo.Tests
{
    /// <summary>Advertisement decoding that the scan filter of the form rests on.</summary>
    public class FunctionsTests
    {
        /// <summary>
        /// Each int is cast to a byte, so values above 255 would be truncated.
        /// </summary>
        private static List<byte> Bytes(params int[] values) => values.Select(v => (byte)v).ToList();

        [Fact]
        public void ValsavanMessage_DecodesTypeStatusBatteryAndTemperature()
        {
            // Byte 6 holds the device number: 0x02 decodes as MOTION here, the same number
            // GetDeviceNumber gives for "MOTION".
            var info = Functions.GetValsavanMessageInfo(Bytes(0x59, 0x00, 1, 2, 3, 0xC9, 0x02, 0x55, 0x00, 0x78));
            Assert.Equal("MOTION", info.DeviceType);
            Assert.Equal("Failsafe", info.MessageStatus.MessageType);
            Assert.True(info.MessageStatus.Status);
            Assert.True(info.MessageStatus.LowBatt);
            Assert.False(info.MessageStatus.Flag1);
            Assert.Equal("3", info.DeviceBatteryVoltage);
            Assert.Equal("13.63", info.DeviceTemperature);
        }

        [Fact]
        public void ValsavanMessage_RfidMessageCarriesNoReadings()
        {
            // With 0x11 in byte 6 the type is BEACON, matching GetDeviceNumber("BEACON"); an RFID
            // message gives "n.a." for the battery reading.
            var info = Functions.GetValsavanMessageInfo(Bytes(0x59, 0x00, 1, 2, 3, 0x25, 0x11, 0x55, 0x00, 0x78));
            Assert.Equal("BEACON", info.DeviceType);
            Assert.Equal("Rfid", info.MessageStatus.MessageType);
            Assert.True(info.MessageStatus.Flag1);
            Assert.Equal("n.a.", info.DeviceBatteryVoltage);
        }

        [Fact]
        public void ValsavanMessage_ShortDataFallsBackToHeartbeatLayout_AndTooShortToDefaults()
        {
            // Five bytes are too short for the full layout, so the heartbeat layout is used: 150
            // gives a battery of "3" and 21 gives a temperature of "21".
            var info = Functions.GetValsavanMessageInfo(Bytes(0, 0, 150, 0, 21));
            Assert.Equal("Heartbeat", info.MessageStatus.MessageType);
            Assert.Equal("3", info.DeviceBatteryVoltage);
            Assert.Equal("21", info.DeviceTemperature);

            // Two bytes decode to nothing: the message type stays empty while the other fields
            // read "n.a.".
            var none = Functions.GetValsavanMessageInfo(Bytes(0, 0));
            Assert.Equal("", none.MessageStatus.MessageType);
            Assert.Equal("n.a.", none.DeviceBatteryVoltage);
            Assert.Equal("n.a.", none.DeviceType);
        }

        [Fact]
        public void AppleMessage_WithSensorDataAndWithOnlyTheAddress()
        {
            var data = Enumerable.Repeat((byte)0, 20).ToList();
            data.AddRange(Bytes(0x03, 0x48, 150, 21));
            var sensor = Functions.GetAppleMessageInfo(data, 0x00A050123456);
            Assert.Equal("DEURCN", sensor.DeviceType);
            Assert.Equal("Powerup", sensor.MessageStatus.MessageType);
            Assert.True(sensor.MessageStatus.LowBatt);
            Assert.Equal("3", sensor.DeviceBatteryVoltage);
            Assert.Equal("21", sensor.DeviceTemperature);

            // Bytes 21 to 23 become 12 34 56, the low three bytes of the address 0x00A050123456,
            // so the data now carries only the address and no readings.
            data[21] = 0x12; data[22] = 0x34; data[23] = 0x56;
            var address = Functions.GetAppleMessageInfo(data, 0x00A050123456);
            Assert.Equal("n.a.", address.MessageStatus.MessageType);
            Assert.Equal("n.a.", address.DeviceBatteryVoltage);
        }

        [Fact]
        public void FormatDataToString_NameHexPowerAndUnknownType()
        {
            // The name is upper-cased and the zero byte in it is dropped, so "ct868", 0, "ble"
            // gives "CT868BLE".
            Assert.Equal("CT868BLE", Functions.FormatDataToString(new CyAdvertisementDataItem(0x09, Bytes('c', 't', '8', '6', '8', 0, 'b', 'l', 'e'))));
            Assert.Equal("B0 FE 0A", Functions.FormatDataToString(new CyAdvertisementDataItem(0xFF, Bytes(0xB0, 0xFE, 0x0A))));
            // 0xF4 is read as a signed byte: 244 - 256 = -12.
            Assert.Equal("-12 dBm", Functions.FormatDataToString(new CyAdvertisementDataItem(0x0A, Bytes(0xF4))));
            // An item type that is not handled gives an empty string.
            Assert.Equal("", Functions.FormatDataToString(new CyAdvertisementDataItem(0x16, Bytes(1, 2))));
        }

        [Fact]
        public void DetectIbeaconAndImessage_FindTheirUuidInTheHexText()
        {
            string ibeacon = "4C 00 02 15 B3 00 5A 65 8A D1 40 0B B2 4A 84 66 E3 5C 23 17 00";
            // The iBeacon text is upper-case and the iMessage text lower-case; each must be found
            // by its own detector and rejected by the other.
            string imessage = "4c 00 b0 fe 9d 40 a5 4a 42 d6 90 31 96 e8 e8 0b 7c 6b";
            Assert.True(Functions.DetectIbeacon(ibeacon));
            Assert.False(Functions.DetectImessage(ibeacon));
            Assert.True(Functions.DetectImessage(imessage));
            Assert.False(Functions.DetectIbeacon(imessage));
        }

        [Fact]
        public void DeviceTypeNamesBothWays_AndMessageTypes()
        {
            // With the second argument true the long name is returned; with false, an unknown
            // number gives the short "UNKNWN" instead of "UNKNOWN".
            Assert.Equal("MOTIONDETECOR", Functions.GetDeviceType(0x02, true));
            Assert.Equal("UNKNWN", Functions.GetDeviceType(0x20, false));
            Assert.Equal("UNKNOWN", Functions.GetDeviceType(0x20, true));
            Assert.Equal(0x02, Functions.GetDeviceNumber("MOTION"));
            // Both the short and the long name map to the same number, and an unknown name gives
            // 0x63.
            Assert.Equal(0x02, Functions.GetDeviceNumber("MOTIONDETECOR"));
            Assert.Equal(0x11, Functions.GetDeviceNumber("BEACON"));
            Assert.Equal(0x63, Functions.GetDeviceNumber("NOSUCH"));
            // A value outside the enum gives "UNKNOWN".
            Assert.Equal("UNKNOWN", Functions.GetMessageType((Functions.MESSAGE_TYPES)6));
            Assert.Equal("Sync Rfid", Functions.GetMessageType(Functions.MESSAGE_TYPES.MESSAGE_TYPE_LBTSYNC));
        }
    }
}
