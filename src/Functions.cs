/*
 * Turns raw BLE advertisement data from the CySmart dongle API into display strings: device
 * addresses, RSSI, typed advertisement items and two manufacturer-specific payload layouts.
 * GetAppleMessageInfo reads its fields from byte 20 onward, and GetValsavanMessageInfo reads its
 * fields from byte 5 onward. Both decode a status byte the same way: the top four bits are flags,
 * and the low nibble goes through GetMessageType. Device type bytes become short six-character
 * codes or long names through GetDeviceType, and GetDeviceNumber maps either form back.
 * CheckFirmwareVersions runs CheckFirmware over a fixed list of embedded firmware images and
 * collects every mismatch into one message string passed by reference.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CySmart.DongleCommunicator.API;

namespace FentaNo
{
    #region Insteek

    internal static class Functions
    {
        /// <summary>
        /// Values are the low nibble of a status byte. The codes 4, 6 and 7 have no member, so
        /// casting them gives an unnamed value that GetMessageType reports as "UNKNOWN".
        /// </summary>
        public enum MESSAGE_TYPES
        {
            MESSAGE_TYPE_ALARM          = 0,
            MESSAGE_TYPE_CONTROLEMELDING= 1,
            MESSAGE_TYPE_VALDETECTIE    = 2,
            MESSAGE_TYPE_HEARTBEAT      = 3,
            MESSAGE_TYPE_LFRFID         = 5,
            MESSAGE_TYPE_POWERUP        = 8,
            MESSAGE_TYPE_FAILSAFE       = 9,
            MESSAGE_TYPE_CONFIRM        = 10,
            MESSAGE_TYPE_LBTSYNC        = 11,
            MESSAGE_TYPE_RESERVED4      = 12,
            MESSAGE_TYPE_RESERVED3      = 13,
            MESSAGE_TYPE_RESERVED2      = 14,
            MESSAGE_TYPE_RESERVED1      = 15
        }

        /*** Device Strings ***/
        // Short
        public const string DEVICE_TYPE_HANDZENDER          = "HANDZN";
        public const string DEVICE_TYPE_ROOKMELDER          = "ROOKML";
        public const string DEVICE_TYPE_BEWEGINGSMELDER     = "MOTION";
        public const string DEVICE_TYPE_DEURCONTACT         = "DEURCN";
        public const string DEVICE_TYPE_TAFELALARM          = "TAFELA";
        public const string DEVICE_TYPE_CONTACTZENDER       = "CONTAC";
        public const string DEVICE_TYPE_WATERMELDER         = "WATERM";
        public const string DEVICE_TYPE_WARMTEDETECTOR      = "WARMTE";
        public const string DEVICE_TYPE_CO_MELDER           = "COMELD";
        public const string DEVICE_TYPE_TREKKOORD           = "TREKRD";
        public const string DEVICE_TYPE_WELZIJNSMELDER      = "WELZYN";
        public const string DEVICE_TYPE_RESERVED            = "RESRVD";
        public const string DEVICE_TYPE_VALDETECTOR         = "VALDET";
        public const string DEVICE_TYPE_MOPASBT             = "MOPSBT";
        public const string DEVICE_TYPE_USBDONGEL           = "USBDNG";
        public const string DEVICE_TYPE_LOCATOR             = "LOCATR";
        /// <summary>
        /// The trailing space pads this code to six characters, the width every short code has.
        /// GetDeviceNumber matches strings exactly, so the space is part of the key.
        /// </summary>
        public const string DEVICE_TYPE_CTDOS               = "CTDOS ";
        public const string DEVICE_TYPE_CTWUT               = "CTWUT ";
        public const string DEVICE_TYPE_RECEIVER            = "REC868";
        public const string DEVICE_TYPE_BEACON              = "BEACON";
        public const string DEVICE_TYPE_BEDSENSOR           = "BEDSNS";
        public const string DEVICE_TYPE_ITXWALL             = "WALLTX";
        public const string DEVICE_TYPE_ONEWIRE             = "1-WIRE";
        public const string DEVICE_TYPE_UNKNOWN             = "UNKNWN";
        // Long
        public const string DEVICE_TYPE_LONG_HANDZENDER = "HANDZENDER";
        public const string DEVICE_TYPE_LONG_ROOKMELDER = "ROOKMELDER";
        public const string DEVICE_TYPE_LONG_BEWEGINGSMELDER = "MOTIONDETECOR";
        public const string DEVICE_TYPE_LONG_DEURCONTACT = "DEURCONTACT";
        public const string DEVICE_TYPE_LONG_TAFELALARM = "TAFELALARM";
        public const string DEVICE_TYPE_LONG_CONTACTZENDER = "CONTACTZENDER";
        public const string DEVICE_TYPE_LONG_WATERMELDER = "WATERMELDER";
        public const string DEVICE_TYPE_LONG_WARMTEDETECTOR = "WARMTEDETECTOR";
        public const string DEVICE_TYPE_LONG_CO_MELDER = "COMELDER";
        public const string DEVICE_TYPE_LONG_TREKKOORD = "TREKKOORD";
        public const string DEVICE_TYPE_LONG_WELZIJNSMELDER = "WELZIJNSMELDER";
        public const string DEVICE_TYPE_LONG_RESERVED = "RESERVED";
        public const string DEVICE_TYPE_LONG_VALDETECTOR = "VALDETECTOR";
        public const string DEVICE_TYPE_LONG_MOPASBT = "MOPASBT";
        public const string DEVICE_TYPE_LONG_USBDONGEL = "USBDONGEL";
        public const string DEVICE_TYPE_LONG_LOCATOR = "LOCATOR";
        /// <summary>
        /// The long strings for CTDOS, CTWUT, REC868, BEACON, WALLTX and 1-WIRE are identical to
        /// their short codes, so the long and short forms of these types cannot be told apart.
        /// </summary>
        public const string DEVICE_TYPE_LONG_CTDOS = "CTDOS ";
        public const string DEVICE_TYPE_LONG_CTWUT = "CTWUT ";
        public const string DEVICE_TYPE_LONG_RECEIVER = "REC868";
        public const string DEVICE_TYPE_LONG_BEACON = "BEACON";
        public const string DEVICE_TYPE_LONG_BEDSENSOR = "BEDSENSOR";
        public const string DEVICE_TYPE_LONG_ITXWALL = "WALLTX";
        public const string DEVICE_TYPE_LONG_ONEWIRE = "1-WIRE";
        public const string DEVICE_TYPE_LONG_UNKNOWN = "UNKNOWN";

        //Device generations
        public const string DEVICE_TYPE_GENERATION_0 = ".GEN0";
        public const string DEVICE_TYPE_GENERATION_1 = ".GEN1";
        public const string DEVICE_TYPE_GENERATION_2 = ".GEN2";
        //Device generations
        public const string DEVICE_TYPE_GEN_0 = "0";
        public const string DEVICE_TYPE_GEN_1 = "1";
        public const string DEVICE_TYPE_GEN_2 = "2";

        //Device Option Strings
        public const string DEVICE_OPTION_LONG_ACC = " / ACC";
        public const string DEVICE_OPTION_LONG_RFID = " / RFID";
        /// <summary>
        /// DEVICE_OPTION_A, _R and _N repeat the values of ACCELERATION, RFID and NONE, so either
        /// name gives the same string.
        /// </summary>
        public const string DEVICE_OPTION_ACCELERATION = "A";
        public const string DEVICE_OPTION_RFID = "R";
        public const string DEVICE_OPTION_NONE = "-";
        public const string DEVICE_OPTION_A = "A";
        public const string DEVICE_OPTION_R = "R";
        public const string DEVICE_OPTION_N = "-";

        //Datamatrix
        public const string DATAMATRIX_SEPERATOR = ";";

        //Message type
        public const string MESSAGE_TYPE_ALARM_str = "Alarm";
        public const string MESSAGE_TYPE_CONTROLEMELDING_str = "Controlemelding";
        public const string MESSAGE_TYPE_VALDETECTIE_str = "Valdetectie";
        public const string MESSAGE_TYPE_HEARTBEAT_str = "Heartbeat";
        public const string MESSAGE_TYPE_LFRFID_str = "Rfid";
        public const string MESSAGE_TYPE_POWERUP_str = "Powerup";
        public const string MESSAGE_TYPE_FAILSAFE_str = "Failsafe";
        public const string MESSAGE_TYPE_CONFIRM_str = "Bevestiging";
        public const string MESSAGE_TYPE_LBTSYNC_str = "Sync Rfid";
        /// <summary>
        /// All four reserved codes map to the same text, so a displayed "Reserved" does not say
        /// which of the values 12 to 15 arrived.
        /// </summary>
        public const string MESSAGE_TYPE_RESERVED4_str = "Reserved";
        public const string MESSAGE_TYPE_RESERVED3_str = "Reserved";
        public const string MESSAGE_TYPE_RESERVED2_str = "Reserved";
        public const string MESSAGE_TYPE_RESERVED1_str = "Reserved";


        //IMessage and IBeacon
        private const string BLE_IMESSAGE_UUID = "b0 fe 9d 40 a5 4a 42 d6 90 31 96 e8 e8 0b 7c 6b";
        /// <summary>
        /// Both UUID constants are written as space-separated hex pairs, the same layout
        /// FormatDataToString produces for manufacturer data. The Detect methods can therefore find
        /// them as plain substrings once both sides are uppercased.
        /// </summary>
        private const string BLE_IBEACON_UUID = "b3 00 5a 65 8a d1 40 0b b2 4a 84 66 e3 5c 23 17";

        /// <summary>
        /// Prints the low 48 bits as six uppercase hex bytes, most significant first, separated by
        /// colons; bits above 47 are dropped. For example, 0xA1B2C3D4E5F6 becomes
        /// "A1:B2:C3:D4:E5:F6".
        /// </summary>
        public static string FormatDeviceAddress(UInt64 deviceAddress)
        {
            return ((deviceAddress >> 40) & 0xFF).ToString("X2") + ":" +
                   ((deviceAddress >> 32) & 0xFF).ToString("X2") + ":" +
                   ((deviceAddress >> 24) & 0xFF).ToString("X2") + ":" +
                   ((deviceAddress >> 16) & 0xFF).ToString("X2") + ":" +
                   ((deviceAddress >> 8) & 0xFF).ToString("X2") + ":" +
                   ((deviceAddress >> 0) & 0xFF).ToString("X2");
        }

        /// <summary>
        /// Keeps only the low 24 bits, the same bits GetAppleMessageInfo compares against the
        /// payload, so 0xA1B2C3D4E5F6 becomes "D4-E5-F6".
        /// </summary>
        public static string FormatDeviceCode(UInt64 deviceAddress)
        {
            return ((deviceAddress >> 16) & 0xFF).ToString("X2") + "-" +
                   ((deviceAddress >> 8) & 0xFF).ToString("X2") + "-" +
                   ((deviceAddress >> 0) & 0xFF).ToString("X2");
        }

        /// <summary>
        /// Invariant culture keeps the minus sign and digits fixed whatever the machine's locale,
        /// so -67 becomes "-67 dBm".
        /// </summary>
        public static string FormatRssi(sbyte Rssi)
        {
            return Rssi.ToString(CultureInfo.InvariantCulture) + " dBm";
        }

        /// <summary>
        /// Renders one advertisement item as text according to its type. Flags give an empty
        /// string, and names become uppercase text. Manufacturer data becomes uppercase hex pairs
        /// separated by spaces, and TX power becomes signed dBm. Any exception, including the one
        /// thrown for an unlisted type, is swallowed, and whatever had been built so far is
        /// returned, usually "".
        /// </summary>
        public static string FormatDataToString(CyAdvertisementDataItem dataItem)
        {
            string buffer = "";
            int i = 0;
            try
            {
                switch ((CyEnumDefenitions.BLE_ADVERTISEMENT_DATA_TYPES)dataItem.Type)
                {
                    case CyEnumDefenitions.BLE_ADVERTISEMENT_DATA_TYPES.FLAGS:
                        break;
                    case CyEnumDefenitions.BLE_ADVERTISEMENT_DATA_TYPES.SHORTENED_LOCAL_NAME:
                    case CyEnumDefenitions.BLE_ADVERTISEMENT_DATA_TYPES.COMPLETE_LOCAL_NAME:
                    case CyEnumDefenitions.BLE_ADVERTISEMENT_DATA_TYPES.DEVICE_ID:
                        // Reads Length entries and appends each nonzero one as the character with
                        // that code. Zero padding bytes inside or after the name never reach the
                        // output.
                        for (i = 0; i < dataItem.Length; i++)
                        {
                            if (dataItem.Data[i] > 0)
                                buffer += Convert.ToChar(dataItem.Data[i]);
                        }
                        if (buffer != "" && buffer.Length > 0)
                            buffer = buffer.ToUpper();
                        break;
                    case CyEnumDefenitions.BLE_ADVERTISEMENT_DATA_TYPES.MANUFACTURER_SPECIFIC_DATA:
                        // A space goes before every byte except the first, so the bytes 0x4C,
                        // 0x00, 0x02 give "4C 00 02" with no trailing space. DetectIbeacon and
                        // DetectImessage search this form.
                        for (i = 0; i < dataItem.Length; i++)
                        {
                            if (buffer.Length > 0)
                                buffer += " ";
                            buffer += dataItem.Data[i].ToString("X2");
                        }
                        break;
                    case CyEnumDefenitions.BLE_ADVERTISEMENT_DATA_TYPES.TX_POWER_LEVEL:
                        // Only the first data byte is used, read as signed, so 0xF4 becomes -12
                        // and the result is "-12 dBm".
                        buffer = Convert.ToDecimal((sbyte)dataItem.Data[0]).ToString(CultureInfo.InvariantCulture) + " dBm";
                        break;
                    default:
                        // This exception is caught just below, so an unlisted item type yields an
                        // empty string, not an error.
                        throw new ArgumentOutOfRangeException();
                }
            }
            catch (Exception)
            {

            }
            return buffer;
        }

        /// <summary>
        /// True when the iBeacon UUID hex sequence appears anywhere in the string, ignoring case. A
        /// null argument throws because ToUpper is called on it.
        /// </summary>
        public static bool DetectIbeacon(string manufacturerDataString)
        {
            return (manufacturerDataString.ToUpper().Contains(BLE_IBEACON_UUID.ToUpper()));
        }

        /// <summary>
        /// The same substring test as DetectIbeacon, using the other UUID constant.
        /// </summary>
        public static bool DetectImessage(string manufacturerDataString)
        {
            return manufacturerDataString.ToUpper().Contains(BLE_IMESSAGE_UUID.ToUpper());
        }

        /// <summary>
        /// Has the same fields as VALSAVAN_MESSAGE_INFO and reuses its status struct.
        /// </summary>
        public struct APPLE_MESSAGE_INFO
        {
            /// <summary>
            /// The raw device type byte, payload byte 20, kept next to its decoded string so the
            /// caller can use either.
            /// </summary>
            public int DeviceTypeNumber;
            public string DeviceType;
            public VALSAVAN_MESSAGE_STATUS MessageStatus;
            public string DeviceBatteryVoltage;
            public string DeviceTemperature;
        }
        /// <summary>
        /// Byte 20 is the device type. Bytes 21 to 23 either repeat the low three bytes of the
        /// sender address, meaning no sensor data, or hold status, voltage and temperature. There
        /// is no try here, so a list shorter than 24 bytes makes the List indexer throw to the
        /// caller.
        /// </summary>
        public static APPLE_MESSAGE_INFO GetAppleMessageInfo(List<byte> manufacturerDataBytes, ulong addressRaw)
        {
            var messageInfo = new APPLE_MESSAGE_INFO();
            //1 byte device type
            messageInfo.DeviceTypeNumber = manufacturerDataBytes[20];
            messageInfo.DeviceType = GetDeviceType(manufacturerDataBytes[20],false);

            // Builds a big-endian 24-bit number from bytes 21 to 23, so 0xD4, 0xE5, 0xF6 give
            // 0xD4E5F6.
            UInt64 messageAddress = (Convert.ToUInt64(manufacturerDataBytes[21]) * 65536) + (Convert.ToUInt64(manufacturerDataBytes[22]) * 256) + Convert.ToUInt64(manufacturerDataBytes[23]);
            // The mask keeps the same 24 bits that FormatDeviceCode prints; addressRaw is a
            // by-value copy, so the caller's value is unchanged. For address 0xA1B2C3D4E5F6 the
            // test compares against 0xD4E5F6.
            addressRaw &= 0xFFFFFF;
            if(messageAddress == addressRaw) //5 byte advertising package (temperature & battery)
            {
                messageInfo.DeviceBatteryVoltage = "n.a.";
                messageInfo.DeviceTemperature = "n.a.";
                messageInfo.MessageStatus.Status = false;
                messageInfo.MessageStatus.LowBatt = false;
                messageInfo.MessageStatus.Flag1 = false;
                messageInfo.MessageStatus.Flag2 = false;
                messageInfo.MessageStatus.MessageType = "n.a.";
            }
            else
            {//7 byte sensor package
                //2 bytes Status Byte 
                byte statusByte = manufacturerDataBytes[21];
                // The top four bits are the status, low-battery and two flag bits, and the low
                // nibble is the message type. A status byte of 0xC3 gives Status and LowBatt true,
                // both flags false, and type 3, "Heartbeat".
                messageInfo.MessageStatus.Status = (statusByte & 0x80) > 0;
                messageInfo.MessageStatus.LowBatt = (statusByte & 0x40) > 0;
                messageInfo.MessageStatus.Flag1 = (statusByte & 0x20) > 0;
                messageInfo.MessageStatus.Flag2 = (statusByte & 0x10) > 0;
                messageInfo.MessageStatus.MessageType = GetMessageType((MESSAGE_TYPES)(statusByte & 0x0F));
                
                //3 bytes voltage & temp
                if((manufacturerDataBytes[21] & 0x0F) == 0x05 || (manufacturerDataBytes[21] & 0x0F) == 0x0A)
                {
                    // Message types 5 (Rfid) and 10 (Bevestiging) carry no voltage or temperature
                    // in bytes 22 and 23, so those fields are reported as not available.
                    messageInfo.DeviceBatteryVoltage = "n.a.";
                    messageInfo.DeviceTemperature = "n.a.";
                }
                else
                {
                    // Each count of byte 22 is 20 mV, so 165 gives 3300 / 1000 = 3.3 and the
                    // string "3.3".
                    messageInfo.DeviceBatteryVoltage = ((manufacturerDataBytes[22] * 20F) / 1000F).ToString(CultureInfo.InvariantCulture);
                    // Temperature is byte 23 taken as an unsigned value from 0 to 255, with no
                    // offset or scaling.
                    messageInfo.DeviceTemperature = manufacturerDataBytes[23].ToString(CultureInfo.InvariantCulture);
                }
            }
            return messageInfo;
        }

        /// <summary>
        /// Same shape as APPLE_MESSAGE_INFO; GetValsavanMessageInfo fills it.
        /// </summary>
        public struct VALSAVAN_MESSAGE_INFO
        {
            public int DeviceTypeNumber;
            public string DeviceType;
            public VALSAVAN_MESSAGE_STATUS MessageStatus;
            public string DeviceBatteryVoltage;
            public string DeviceTemperature;
        }

        /// <summary>
        /// Decoded status byte: four bit flags plus the message-type text taken from the low
        /// nibble.
        /// </summary>
        public struct VALSAVAN_MESSAGE_STATUS
        {
            public bool Status;
            public bool LowBatt;
            public bool Flag1;
            public bool Flag2;
            public string MessageType;
        }
        /// <summary>
        /// Byte 5 is the status byte and byte 6 the device type. Byte 7 splits into the high four
        /// bits of two 12-bit counts, and bytes 8 and 9 are their low bytes. Defaults are set
        /// first, so whatever fails later still leaves "n.a." or empty text in place. If the list
        /// is shorter than 10 bytes, the catch falls back to a shorter heartbeat layout.
        /// </summary>
        public static VALSAVAN_MESSAGE_INFO GetValsavanMessageInfo(List<byte> manufacturerDataBytes)
        {
            var messageInfo = new VALSAVAN_MESSAGE_INFO();
            messageInfo.DeviceBatteryVoltage = "n.a.";
            messageInfo.DeviceTemperature = "n.a.";
            messageInfo.DeviceType = "n.a.";
            // A fresh status struct starts with Status false, and Status is not set again unless
            // byte 5 is read.
            messageInfo.MessageStatus = new VALSAVAN_MESSAGE_STATUS();
            messageInfo.MessageStatus.Flag1 = false;
            messageInfo.MessageStatus.Flag2 = false;
            messageInfo.MessageStatus.LowBatt = false;
            messageInfo.MessageStatus.MessageType = "";
            try
            {
                //Build Device Info
                messageInfo.DeviceTypeNumber = manufacturerDataBytes[6];

                messageInfo.DeviceType = GetDeviceType(manufacturerDataBytes[6],false);

                //Build Change state bits
                byte changeStateByte = manufacturerDataBytes[5];
                // Same bit layout as GetAppleMessageInfo: 0x80 status, 0x40 low battery, 0x20 and
                // 0x10 flags, and the low nibble for the message type.
                messageInfo.MessageStatus.Status = (changeStateByte & 0x80) > 0;
                messageInfo.MessageStatus.LowBatt = (changeStateByte & 0x40) > 0;
                messageInfo.MessageStatus.Flag1 = (changeStateByte & 0x20) > 0;
                messageInfo.MessageStatus.Flag2 = (changeStateByte & 0x10) > 0;
                messageInfo.MessageStatus.MessageType = GetMessageType((MESSAGE_TYPES)(changeStateByte & 0x0F));

                //Build batery status
                if((manufacturerDataBytes[5] & 0x0F) == 0x05 || (manufacturerDataBytes[5] & 0x0F) == 0x0A)
                {
                    // Types 5 and 10 carry no measurements, so bytes 7 to 9 are not read for them.
                    messageInfo.DeviceBatteryVoltage = "n.a.";
                    messageInfo.DeviceTemperature = "n.a.";
                }
                else
                {
                    // The low nibble of byte 7 holds the high four bits of the 12-bit battery
                    // count. The high nibble is read further down for temperature.
                    double msn = manufacturerDataBytes[7] & 0x0F; //Most Significant Nibble
                    double lsb = manufacturerDataBytes[8]; //Least Significant Byte

                    // The count ranges from 0 to 4095. A low nibble of 0x4 with byte 8 at 0x80
                    // gives 1152 counts.
                    double bat = ((msn * 256) + lsb); //battery voltage ADC counts
                    bat *= 3; //multiply by 3.0V
                    // Continuing the example, 1152 × 3 / 1280 = 2.7 V. Exactly 1280 counts gives 3
                    // V.
                    bat /= 1280; //divide by Resolution(2^12/Gain(4^0x02)/Samples(80=5x16))

                    // "0.##" keeps at most two decimals and drops trailing zeros, so 2.70 prints
                    // as "2.7".
                    messageInfo.DeviceBatteryVoltage = bat.ToString("0.##", CultureInfo.InvariantCulture);


                    msn = manufacturerDataBytes[7] >> 4; //Most Significant Nibble
                    lsb = manufacturerDataBytes[9]; //Least Significant Byte
                    // A high nibble of 0x5 with byte 9 at 0xA0 gives 0x5A0, which is 1440 counts.
                    double temp = ((msn * 256) + lsb);  //temperature ADC counts
                    temp *= 568; //multiply by 0.568  (3V/2560/2)/0.0022 0.002044921875 -> 2.2 mV/degree
                    temp /= 2560; //divide by Resolution(2^12/Gain(5^0x01)/Samples(80=5x16))
                    // Continuing, 1440 × 568 / 2560 = 319.5, and minus 297 this gives 22.5. Zero
                    // counts give -297, so low counts produce negative temperatures.
                    temp -= 297; //zeropoint +/- 550mV 

                    messageInfo.DeviceTemperature = temp.ToString("0.##", CultureInfo.InvariantCulture);
                }
            }
            catch (Exception)
            {
                // Reached when any byte up to 9 is missing. Fields decoded before the failure,
                // such as device type and status bits from bytes 5 and 6, are kept. Only message
                // type, voltage and temperature are overwritten.
                try
                {
                    // The shorter layout is always labelled as a heartbeat, whatever the low
                    // nibble of byte 5 said.
                    messageInfo.MessageStatus.MessageType = GetMessageType(MESSAGE_TYPES.MESSAGE_TYPE_HEARTBEAT);
                    //Build batery status
                    messageInfo.DeviceBatteryVoltage = (manufacturerDataBytes[2] * 0.02F).ToString("0.##", CultureInfo.InvariantCulture);
                    // Byte 4 is shown as a whole number; "0.##" adds nothing to an integer.
                    messageInfo.DeviceTemperature = manufacturerDataBytes[4].ToString("0.##", CultureInfo.InvariantCulture);
                }
                catch (Exception)
                {
                    // Reached only when byte 2 or 4 is missing, so fewer than five bytes arrived.
                    // Byte 6 was never read on this path, which leaves DeviceTypeNumber at its
                    // default 0.
                    messageInfo.DeviceBatteryVoltage = "n.a.";
                    messageInfo.DeviceTemperature = "n.a.";
                    messageInfo.DeviceType = "n.a.";
                    messageInfo.MessageStatus = new VALSAVAN_MESSAGE_STATUS();
                    messageInfo.MessageStatus.Flag1 = false;
                    messageInfo.MessageStatus.Flag2 = false;
                    messageInfo.MessageStatus.LowBatt = false;
                    messageInfo.MessageStatus.MessageType = "";
                }
            }
            return messageInfo;
        }

        /// <summary>
        /// Maps device type bytes 0x00 to 0x13 to names; longType picks the long names over the
        /// six-character codes. GetDeviceNumber maps every one of these results back to the same
        /// byte, and both unknown strings map to 0x63.
        /// </summary>
        public static string GetDeviceType(byte deviceByte, bool longType)
        {
            if (longType)
            {
                try
                {
                    switch (deviceByte)
                    {
                        case 0x00:
                            return DEVICE_TYPE_LONG_HANDZENDER;
                        case 0x01:
                            return DEVICE_TYPE_LONG_ROOKMELDER;
                        case 0x02:
                            return DEVICE_TYPE_LONG_BEWEGINGSMELDER;
                        case 0x03:
                            return DEVICE_TYPE_LONG_DEURCONTACT;
                        case 0x04:
                            return DEVICE_TYPE_LONG_TAFELALARM;
                        case 0x05:
                            return DEVICE_TYPE_LONG_CONTACTZENDER;
                        case 0x06:
                            return DEVICE_TYPE_LONG_WATERMELDER;
                        case 0x07:
                            return DEVICE_TYPE_LONG_WARMTEDETECTOR;
                        case 0x08:
                            return DEVICE_TYPE_LONG_CO_MELDER;
                        case 0x09:
                            return DEVICE_TYPE_LONG_TREKKOORD;
                        case 0x0A:
                            return DEVICE_TYPE_LONG_WELZIJNSMELDER;
                        case 0x0B:
                            return DEVICE_TYPE_LONG_RESERVED;
                        case 0x0C:
                            return DEVICE_TYPE_LONG_VALDETECTOR;
                        case 0x0D:
                            return DEVICE_TYPE_LONG_MOPASBT;
                        case 0x0E:
                            return DEVICE_TYPE_LONG_USBDONGEL;
                        case 0x0F:
                            return DEVICE_TYPE_LONG_LOCATOR;
                        case 0x10:
                            // The long branch returns the short constants for 0x10, 0x11 and 0x13.
                            // Their strings equal the long forms, so the output is the same either
                            // way.
                            return DEVICE_TYPE_CTDOS;
                        case 0x11:
                            return DEVICE_TYPE_BEACON;
                        case 0x12:
                            return DEVICE_TYPE_LONG_BEDSENSOR;
                        case 0x13:
                            return DEVICE_TYPE_ITXWALL;
                        default:
                            // Any byte from 0x14 up gives "UNKNOWN" in the long branch and
                            // "UNKNWN" in the short branch below.
                            return DEVICE_TYPE_LONG_UNKNOWN;
                    }
                }
                catch (Exception)
                {
                    return DEVICE_TYPE_LONG_UNKNOWN;
                }
            }//Short Types
            else
            {
                try
                {
                    switch (deviceByte)
                    {
                        case 0x00:
                            return DEVICE_TYPE_HANDZENDER;
                        case 0x01:
                            return DEVICE_TYPE_ROOKMELDER;
                        case 0x02:
                            return DEVICE_TYPE_BEWEGINGSMELDER;
                        case 0x03:
                            return DEVICE_TYPE_DEURCONTACT;
                        case 0x04:
                            return DEVICE_TYPE_TAFELALARM;
                        case 0x05:
                            return DEVICE_TYPE_CONTACTZENDER;
                        case 0x06:
                            return DEVICE_TYPE_WATERMELDER;
                        case 0x07:
                            return DEVICE_TYPE_WARMTEDETECTOR;
                        case 0x08:
                            return DEVICE_TYPE_CO_MELDER;
                        case 0x09:
                            return DEVICE_TYPE_TREKKOORD;
                        case 0x0A:
                            return DEVICE_TYPE_WELZIJNSMELDER;
                        case 0x0B:
                            return DEVICE_TYPE_RESERVED;
                        case 0x0C:
                            return DEVICE_TYPE_VALDETECTOR;
                        case 0x0D:
                            return DEVICE_TYPE_MOPASBT;
                        case 0x0E:
                            return DEVICE_TYPE_USBDONGEL;
                        case 0x0F:
                            return DEVICE_TYPE_LOCATOR;
                        case 0x10:
                            return DEVICE_TYPE_CTDOS;
                        case 0x11:
                            return DEVICE_TYPE_BEACON;
                        case 0x12:
                            return DEVICE_TYPE_BEDSENSOR;
                        case 0x13:
                            return DEVICE_TYPE_ITXWALL;
                        default:
                            return DEVICE_TYPE_UNKNOWN;
                    }
                }
                catch (Exception)
                {
                    return DEVICE_TYPE_LONG_UNKNOWN;
                }
            }
        }

        /// <summary>
        /// Accepts either the short or the long form and returns its type byte, so both "VALDET"
        /// and "VALDETECTOR" give 0x0C. The match is exact and case-sensitive, so "valdet" returns
        /// 0x63. A null string falls to the default case and also returns 0x63.
        /// </summary>
        public static int GetDeviceNumber(string deviceType)
        {
            try
            {
                // Long names whose strings equal their short codes, such as CTDOS, BEACON and
                // WALLTX, are matched by the short cases. A second case label with the same string
                // would not compile.
                switch (deviceType)
                {
                    case DEVICE_TYPE_HANDZENDER:
                        return 0x00;
                    case DEVICE_TYPE_ROOKMELDER:
                        return 0x01;
                    case DEVICE_TYPE_BEWEGINGSMELDER:
                        return 0x02;
                    case DEVICE_TYPE_DEURCONTACT:
                        return 0x03;
                    case DEVICE_TYPE_TAFELALARM:
                        return 0x04;
                    case DEVICE_TYPE_CONTACTZENDER:
                        return 0x05;
                    case DEVICE_TYPE_WATERMELDER:
                        return 0x06;
                    case DEVICE_TYPE_WARMTEDETECTOR:
                        return 0x07;
                    case DEVICE_TYPE_CO_MELDER:
                        return 0x08;
                    case DEVICE_TYPE_TREKKOORD:
                        return 0x09;
                    case DEVICE_TYPE_WELZIJNSMELDER:
                        return 0x0A;
                    case DEVICE_TYPE_RESERVED:
                        return 0x0B;
                    case DEVICE_TYPE_VALDETECTOR:
                        return 0x0C;
                    case DEVICE_TYPE_MOPASBT:
                        return 0x0D;
                    case DEVICE_TYPE_USBDONGEL:
                        return 0x0E;
                    case DEVICE_TYPE_LOCATOR:
                        return 0x0F;
                    case DEVICE_TYPE_CTDOS:
                        return 0x10;
                    case DEVICE_TYPE_BEACON:
                        return 0x11;
                    case DEVICE_TYPE_BEDSENSOR:
                        return 0x12;
                    case DEVICE_TYPE_ITXWALL:
                        return 0x13;
                    // Long "MOTIONDETECOR" maps to 0x02 like "MOTION", so the value
                    // GetDeviceType(0x02, true) returns maps back correctly.
                    case DEVICE_TYPE_LONG_HANDZENDER:
                        return 0x00;
                    case DEVICE_TYPE_LONG_ROOKMELDER:
                        return 0x01;
                    case DEVICE_TYPE_LONG_BEWEGINGSMELDER:
                        return 0x02;
                    case DEVICE_TYPE_LONG_DEURCONTACT:
                        return 0x03;
                    case DEVICE_TYPE_LONG_TAFELALARM:
                        return 0x04;
                    case DEVICE_TYPE_LONG_CONTACTZENDER:
                        return 0x05;
                    case DEVICE_TYPE_LONG_WATERMELDER:
                        return 0x06;
                    case DEVICE_TYPE_LONG_WARMTEDETECTOR:
                        return 0x07;
                    case DEVICE_TYPE_LONG_CO_MELDER:
                        return 0x08;
                    case DEVICE_TYPE_LONG_TREKKOORD:
                        return 0x09;
                    case DEVICE_TYPE_LONG_WELZIJNSMELDER:
                        return 0x0A;
                    case DEVICE_TYPE_LONG_RESERVED:
                        return 0x0B;
                    case DEVICE_TYPE_LONG_VALDETECTOR:
                        return 0x0C;
                    case DEVICE_TYPE_LONG_MOPASBT:
                        return 0x0D;
                    case DEVICE_TYPE_LONG_USBDONGEL:
                        return 0x0E;
                    case DEVICE_TYPE_LONG_LOCATOR:
                        return 0x0F;
                    case DEVICE_TYPE_LONG_BEDSENSOR:
                        return 0x12;
                    default:
                        // 0x63 is returned for every string not listed here, including REC868,
                        // CTWUT, 1-WIRE and both unknown strings.
                        return 0x63;
                }
            }
            catch (Exception)
            {
                return 0x63;
            }
        }

        /// <summary>
        /// Callers pass a masked nibble from 0 to 15, so only the unnamed values 4, 6 and 7 reach
        /// the default and give "UNKNOWN".
        /// </summary>
        public static string GetMessageType(MESSAGE_TYPES messageByte)
        {
            try
            {
                switch (messageByte)
                {
                    case MESSAGE_TYPES.MESSAGE_TYPE_ALARM:
                        return MESSAGE_TYPE_ALARM_str;
                    case MESSAGE_TYPES.MESSAGE_TYPE_CONTROLEMELDING:
                        return MESSAGE_TYPE_CONTROLEMELDING_str;
                    case MESSAGE_TYPES.MESSAGE_TYPE_VALDETECTIE:
                        return MESSAGE_TYPE_VALDETECTIE_str;
                    case MESSAGE_TYPES.MESSAGE_TYPE_HEARTBEAT:
                        return MESSAGE_TYPE_HEARTBEAT_str;
                    case MESSAGE_TYPES.MESSAGE_TYPE_LFRFID:
                        return MESSAGE_TYPE_LFRFID_str;
                    case MESSAGE_TYPES.MESSAGE_TYPE_POWERUP:
                        return MESSAGE_TYPE_POWERUP_str;
                    case MESSAGE_TYPES.MESSAGE_TYPE_FAILSAFE:
                        return MESSAGE_TYPE_FAILSAFE_str;
                    case MESSAGE_TYPES.MESSAGE_TYPE_CONFIRM:
                        return MESSAGE_TYPE_CONFIRM_str;
                    case MESSAGE_TYPES.MESSAGE_TYPE_LBTSYNC:
                        return MESSAGE_TYPE_LBTSYNC_str;
                    case MESSAGE_TYPES.MESSAGE_TYPE_RESERVED4:
                        return MESSAGE_TYPE_RESERVED4_str;
                    case MESSAGE_TYPES.MESSAGE_TYPE_RESERVED3:
                        return MESSAGE_TYPE_RESERVED3_str;
                    case MESSAGE_TYPES.MESSAGE_TYPE_RESERVED2:
                        return MESSAGE_TYPE_RESERVED2_str;
                    case MESSAGE_TYPES.MESSAGE_TYPE_RESERVED1:
                        return MESSAGE_TYPE_RESERVED1_str;
                    default:
                        return DEVICE_TYPE_LONG_UNKNOWN;
                }
            }
            catch (Exception)
            {
                return DEVICE_TYPE_LONG_UNKNOWN;
            }
        }

        /// <summary>
        /// Checks each embedded firmware image in turn, passing its data, the expected model name,
        /// the bootloader revision and the firmware revision constant defined next to it. Every
        /// mismatch appends a block to ErrorMessage in call order. When all images match, the
        /// returned text is exactly the initial string.
        /// </summary>
        public static string CheckFirmwareVersions()
        {
            string ErrorMessage = "Version doesn't match";

            // The last argument is only the label printed in front of a mismatch block; the number
            // groups the images by model.
            CheckFirmware(FirmwareCT868BLE.CT868BLE_V105_latest_data, "CT868BLE", "1.0.5", FirmwareCT868BLE.CT868BLE_V105_latest_version, ref ErrorMessage, "1 - CT868BLE");
            CheckFirmware(FirmwareCT868BLE.CT868BLE_V110_latest_data, "CT868BLE", "1.1.0", FirmwareCT868BLE.CT868BLE_V110_latest_version, ref ErrorMessage, "1 - CT868BLE");
            CheckFirmware(FirmwareCT868BLE.CT868BLE_V120_latest_data, "CT868BLE", "1.2.0", FirmwareCT868BLE.CT868BLE_V120_latest_version, ref ErrorMessage, "1 - CT868BLE");
            CheckFirmware(FirmwareCT868BLE.CT868BLE_V130_latest_data, "CT868BLE", "1.3.0", FirmwareCT868BLE.CT868BLE_V130_latest_version, ref ErrorMessage, "1 - CT868BLE");
            CheckFirmware(FirmwareCT868BLE.CT868BLE_V140_latest_data, "CT868BLE", "1.4.0", FirmwareCT868BLE.CT868BLE_V140_latest_version, ref ErrorMessage, "1 - CT868BLE");
            CheckFirmware(FirmwareCT868BLE.CT868BLE_V150_latest_data, "CT868BLE", "1.5.0", FirmwareCT868BLE.CT868BLE_V150_latest_version, ref ErrorMessage, "1 - CT868BLE");
            CheckFirmware(FirmwareCT868BLE.CT868BLE_V161_latest_data, "CT868BLE", "1.6.1", FirmwareCT868BLE.CT868BLE_V161_latest_version, ref ErrorMessage, "1 - CT868BLE");

            CheckFirmware(FirmwareCTBLE.CTBLE_V105_latest_data, "CTBLE", "1.0.5", FirmwareCTBLE.CTBLE_V105_latest_version, ref ErrorMessage, "2 - CTBLE");
            CheckFirmware(FirmwareCTBLE.CTBLE_V110_latest_data, "CTBLE", "1.1.0", FirmwareCTBLE.CTBLE_V110_latest_version, ref ErrorMessage, "2 - CTBLE");
            CheckFirmware(FirmwareCTBLE.CTBLE_V120_latest_data, "CTBLE", "1.2.0", FirmwareCTBLE.CTBLE_V120_latest_version, ref ErrorMessage, "2 - CTBLE");
            CheckFirmware(FirmwareCTBLE.CTBLE_V130_latest_data, "CTBLE", "1.3.0", FirmwareCTBLE.CTBLE_V130_latest_version, ref ErrorMessage, "2 - CTBLE");
            CheckFirmware(FirmwareCTBLE.CTBLE_V140_latest_data, "CTBLE", "1.4.0", FirmwareCTBLE.CTBLE_V140_latest_version, ref ErrorMessage, "2 - CTBLE");
            CheckFirmware(FirmwareCTBLE.CTBLE_V150_latest_data, "CTBLE", "1.5.0", FirmwareCTBLE.CTBLE_V150_latest_version, ref ErrorMessage, "2 - CTBLE");
            CheckFirmware(FirmwareCTBLE.CTBLE_V161_latest_data, "CTBLE", "1.6.1", FirmwareCTBLE.CTBLE_V161_latest_version, ref ErrorMessage, "2 - CTBLE");

            CheckFirmware(FirmwareLXBLE.LXBLE_V120_latest_data, "LXBLE", "1.2.0", FirmwareLXBLE.LXBLE_V120_latest_version, ref ErrorMessage, "3 - LXBLE");
            CheckFirmware(FirmwareLXBLE.LXBLE_V130_latest_data, "LXBLE", "1.3.0", FirmwareLXBLE.LXBLE_V130_latest_version, ref ErrorMessage, "3 - LXBLE");
            CheckFirmware(FirmwareLXBLE.LXBLE_V140_latest_data, "LXBLE", "1.4.0", FirmwareLXBLE.LXBLE_V140_latest_version, ref ErrorMessage, "3 - LXBLE");
            CheckFirmware(FirmwareLXBLE.LXBLE_V150_latest_data, "LXBLE", "1.5.0", FirmwareLXBLE.LXBLE_V150_latest_version, ref ErrorMessage, "3 - LXBLE");
            CheckFirmware(FirmwareLXBLE.LXBLE_V161_latest_data, "LXBLE", "1.6.1", FirmwareLXBLE.LXBLE_V161_latest_version, ref ErrorMessage, "3 - LXBLE");

            CheckFirmware(FirmwareCT868G1.CT868G1_V105_latest_data, "CT868G1", "1.0.5", FirmwareCT868G1.CT868G1_V105_latest_version, ref ErrorMessage, "4 - CT868G1");
            CheckFirmware(FirmwareCT868G1.CT868G1_V110_latest_data, "CT868G1", "1.1.0", FirmwareCT868G1.CT868G1_V110_latest_version, ref ErrorMessage, "4 - CT868G1");
            CheckFirmware(FirmwareCT868G1.CT868G1_V120_latest_data, "CT868G1", "1.2.0", FirmwareCT868G1.CT868G1_V120_latest_version, ref ErrorMessage, "4 - CT868G1");
            CheckFirmware(FirmwareCT868G1.CT868G1_V130_latest_data, "CT868G1", "1.3.0", FirmwareCT868G1.CT868G1_V130_latest_version, ref ErrorMessage, "4 - CT868G1");
            CheckFirmware(FirmwareCT868G1.CT868G1_V140_latest_data, "CT868G1", "1.4.0", FirmwareCT868G1.CT868G1_V140_latest_version, ref ErrorMessage, "4 - CT868G1");
            CheckFirmware(FirmwareCT868G1.CT868G1_V150_latest_data, "CT868G1", "1.5.0", FirmwareCT868G1.CT868G1_V150_latest_version, ref ErrorMessage, "4 - CT868G1");
            CheckFirmware(FirmwareCT868G1.CT868G1_V161_latest_data, "CT868G1", "1.6.1", FirmwareCT868G1.CT868G1_V161_latest_version, ref ErrorMessage, "4 - CT868G1");

            CheckFirmware(FirmwareCT868G2.CT868G2_V105_latest_data, "CT868G2", "1.0.5", FirmwareCT868G2.CT868G2_V105_latest_version, ref ErrorMessage, "5 - CT868G2");
            CheckFirmware(FirmwareCT868G2.CT868G2_V110_latest_data, "CT868G2", "1.1.0", FirmwareCT868G2.CT868G2_V110_latest_version, ref ErrorMessage, "5 - CT868G2");
            CheckFirmware(FirmwareCT868G2.CT868G2_V120_latest_data, "CT868G2", "1.2.0", FirmwareCT868G2.CT868G2_V120_latest_version, ref ErrorMessage, "5 - CT868G2");
            CheckFirmware(FirmwareCT868G2.CT868G2_V130_latest_data, "CT868G2", "1.3.0", FirmwareCT868G2.CT868G2_V130_latest_version, ref ErrorMessage, "5 - CT868G2");
            CheckFirmware(FirmwareCT868G2.CT868G2_V140_latest_data, "CT868G2", "1.4.0", FirmwareCT868G2.CT868G2_V140_latest_version, ref ErrorMessage, "5 - CT868G2");
            CheckFirmware(FirmwareCT868G2.CT868G2_V150_latest_data, "CT868G2", "1.5.0", FirmwareCT868G2.CT868G2_V150_latest_version, ref ErrorMessage, "5 - CT868G2");
            CheckFirmware(FirmwareCT868G2.CT868G2_V161_latest_data, "CT868G2", "1.6.1", FirmwareCT868G2.CT868G2_V161_latest_version, ref ErrorMessage, "5 - CT868G2");

            CheckFirmware(FirmwareSE868G2.SE868G2_V105_latest_data, "SE868G2", "1.0.5", FirmwareSE868G2.SE868G2_V105_latest_version, ref ErrorMessage, "6 - SE868G2");
            CheckFirmware(FirmwareSE868G2.SE868G2_V110_latest_data, "SE868G2", "1.1.0", FirmwareSE868G2.SE868G2_V110_latest_version, ref ErrorMessage, "6 - SE868G2");
            CheckFirmware(FirmwareSE868G2.SE868G2_V120_latest_data, "SE868G2", "1.2.0", FirmwareSE868G2.SE868G2_V120_latest_version, ref ErrorMessage, "6 - SE868G2");
            CheckFirmware(FirmwareSE868G2.SE868G2_V130_latest_data, "SE868G2", "1.3.0", FirmwareSE868G2.SE868G2_V130_latest_version, ref ErrorMessage, "6 - SE868G2");
            CheckFirmware(FirmwareSE868G2.SE868G2_V140_latest_data, "SE868G2", "1.4.0", FirmwareSE868G2.SE868G2_V140_latest_version, ref ErrorMessage, "6 - SE868G2");
            CheckFirmware(FirmwareSE868G2.SE868G2_V150_latest_data, "SE868G2", "1.5.0", FirmwareSE868G2.SE868G2_V150_latest_version, ref ErrorMessage, "6 - SE868G2");
            CheckFirmware(FirmwareSE868G2.SE868G2_V161_latest_data, "SE868G2", "1.6.1", FirmwareSE868G2.SE868G2_V161_latest_version, ref ErrorMessage, "6 - SE868G2");

            CheckFirmware(FirmwareCT868OEM.CT868OEM_V140_latest_data, "CT868OEM", "1.4.0", FirmwareCT868OEM.CT868OEM_V140_latest_version, ref ErrorMessage, "7 - CT868OEM");
            CheckFirmware(FirmwareCT868OEM.CT868OEM_V150_latest_data, "CT868OEM", "1.5.0", FirmwareCT868OEM.CT868OEM_V150_latest_version, ref ErrorMessage, "7 - CT868OEM");

            CheckFirmware(FirmwareCT868OWR.CT868OWR_V140_latest_data, "CT868OWR", "1.4.0", FirmwareCT868OWR.CT868OWR_V140_latest_version, ref ErrorMessage, "8 - CT868OWR");

            CheckFirmware(FirmwareCT868KFB.CT868KFB_V140_latest_data, "CT868KFB", "1.4.0", FirmwareCT868KFB.CT868KFB_V140_latest_version, ref ErrorMessage, "9 - CT868KFB");

            CheckFirmware(FirmwareIN868OWR.IN868OWR_V140_latest_data, "IN868OWR", "1.4.0", FirmwareIN868OWR.IN868OWR_V140_latest_version, ref ErrorMessage, "10 - IN868OWR");

            CheckFirmware(FirmwareIN868KFB.IN868KFB_V140_latest_data, "IN868KFB", "1.4.0", FirmwareIN868KFB.IN868KFB_V140_latest_version, ref ErrorMessage, "11 - IN868KFB");

            CheckFirmware(FirmwareIN868OEM.IN868OEM_V140_latest_data, "IN868OEM", "1.4.0", FirmwareIN868OEM.IN868OEM_V140_latest_version, ref ErrorMessage, "12 - IN868OEM");

            CheckFirmware(FirmwareIN868BLE.IN868BLE_V150_latest_data, "IN868BLE", "1.5.0", FirmwareIN868BLE.IN868BLE_V150_latest_version, ref ErrorMessage, "13 - IN868BLE");

            CheckFirmware(FirmwareCTBEACON.CTBEACON_V201_latest_data, "CTBEACON", "2.0.1", FirmwareCTBEACON.CTBEACON_V201_latest_version, ref ErrorMessage, "14 - CTBEACON");

            CheckFirmware(FirmwareINBEACON.INBEACON_V201_latest_data, "INBEACON", "2.0.1", FirmwareINBEACON.INBEACON_V201_latest_version, ref ErrorMessage, "15 - INBEACON");

            CheckFirmware(FirmwareCTBCNDOS.CTBCNDOS_V211_latest_data, "CTBCNDOS", "2.1.1", FirmwareCTBCNDOS.CTBCNDOS_V211_latest_version, ref ErrorMessage, "16 - CTBCNDOS");

            CheckFirmware(FirmwareINBCNDOS.INBCNDOS_V211_latest_data, "INBCNDOS", "2.1.1", FirmwareINBCNDOS.INBCNDOS_V211_latest_version, ref ErrorMessage, "17 - INBCNDOS");

            CheckFirmware(FirmwareCTDRMNGR.CTDRMNGR_V201_latest_data, "CTDRMNGR", "2.0.1", FirmwareCTDRMNGR.CTDRMNGR_V201_latest_version, ref ErrorMessage, "18 - CTDRMNGR");

            CheckFirmware(FirmwareINDRMNGR.INDRMNGR_V201_latest_data, "INDRMNGR", "2.0.1", FirmwareINDRMNGR.INDRMNGR_V201_latest_version, ref ErrorMessage, "19 - INDRMNGR");

            CheckFirmware(FirmwareSE868BLE.SE868BLE_V161_latest_data, "SE868BLE", "1.6.1", FirmwareSE868BLE.SE868BLE_V161_latest_version, ref ErrorMessage, "20 - SE868BLE");

            CheckFirmware(FirmwareCTALERT.CTALERT_V162_latest_data, "CTALERT", "1.6.2", FirmwareCTALERT.CTALERT_V162_latest_version, ref ErrorMessage, "21 - CTALERT");

            return ErrorMessage;
        }

        /// <summary>
        /// Writes each byte as two lowercase hex digits, followed by a space when seperateBytes is
        /// true. Trim removes the final space, so 0x0A, 0xFF give "0a ff" or "0aff". An empty array
        /// gives "", and a null array throws at ba.Length.
        /// </summary>
        public static string ByteArrayToString(byte[] ba, bool seperateBytes)
        {
            var hex = new System.Text.StringBuilder(ba.Length * 2);
            foreach (byte b in ba)
                hex.AppendFormat("{0:x2}" + (seperateBytes ? " " : ""), b);
            // Unlike FormatDataToString, the output here is lowercase.
            return hex.ToString().Trim();
        }

        /// <summary>
        /// Reads the header of one firmware image and appends a report to Message when any field
        /// differs. LatestData[0] is the first entry of the image, and an empty first entry skips
        /// the image silently. A list with no entries throws from the List indexer, and nothing in
        /// CheckFirmwareVersions catches it.
        /// </summary>
        private static void CheckFirmware(List<String[]> LatestData, string DeviceName, string BlRevision, string LatestFirmwareRevision, ref string Message, string ModelName)
        {
            bool ContinueToCheck = true;
            BleDongle.FirmwareInfo FWInfo = new BleDongle.FirmwareInfo();

            //------------------------------------------------------------

            //Check if file is available for the specified device
            if (LatestData[0].Length > 0)
            {
                if (ContinueToCheck)
                    FWInfo = BleDongle.ReadFirmwareInfo(LatestData[0]);

                // All three fields must equal the expected model, bootloader revision and firmware
                // revision exactly; string == is ordinal and case-sensitive.
                if (ContinueToCheck)
                    ContinueToCheck = ((FWInfo.Model == DeviceName) && (FWInfo.BootloaderRevision == BlRevision) && (FWInfo.FirmwareRevision == LatestFirmwareRevision));

                if (ContinueToCheck == false)
                {
                    // Appends a blank line, the model label, and the three values actually read
                    // from the image, one per CRLF line. The report shows what the image holds,
                    // not what was expected.
                    Message += "\r\n\r\n" + ModelName + ": " +
                                            "\r\nDevice model name: " + FWInfo.Model +
                                            "\r\nBootloader version: " + FWInfo.BootloaderRevision +
                                            "\r\nFirmware    version: " + FWInfo.FirmwareRevision;

                    ContinueToCheck = true;   
                }
            }            
        }

    }

    #endregion
}
