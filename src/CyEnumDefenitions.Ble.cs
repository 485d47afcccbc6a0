/*
 * Gives names to Bluetooth Low Energy numbers, grouped into enums nested in a partial class. The
 * groups cover advertising data type bytes, appearance codes, 16-bit GATT service, characteristic,
 * declaration and descriptor UUIDs, descriptor bit fields, values and lengths, and bootloader
 * command and status bytes. Nothing here reads or writes data; the members only attach names to
 * numbers. Every enum keeps the default int underlying type, so a member must be cast to byte or
 * ushort before going into a byte buffer. Several enums give two names the same number, so code
 * should compare by value rather than by the name that ToString returns.
 */
using System.Security.AccessControl;

namespace FentaNo
{
    //namespace enumerations
    public partial class CyEnumDefenitions
    {
        /// <summary>
        /// Type byte of one advertising or scan response data structure, which on air is a length
        /// byte, then this type byte, then the payload. The length counts the type byte plus the
        /// payload, so a complete local name of 5 characters is sent as 0x06, 0x09, then the 5 name
        /// bytes.
        /// </summary>
        public enum BLE_ADVERTISEMENT_DATA_TYPES
        {
            /// <summary>
            /// The payload is a single bit-field byte, so a FLAGS structure is always 3 bytes long
            /// including its length byte.
            /// </summary>
            FLAGS = 0x01,
            INCOMPLETE_16_BIT_SERVICE_UUID = 0x02,
            COMPLETE_16_BIT_SERVICE_UUID = 0x03,
            INCOMPLETE_32_BIT_SERVICE_UUID = 0x04,
            COMPLETE_32_BIT_SERVICE_UUID = 0x05,
            INCOMPLETE_128_BIT_SERVICE_UUID = 0x06,
            COMPLETE_128_BIT_SERVICE_UUID = 0x07,
            SHORTENED_LOCAL_NAME = 0x08,
            COMPLETE_LOCAL_NAME = 0x09,
            TX_POWER_LEVEL = 0x0A,
            DEVICE_ID = 0x10,
            SLAVE_CONNECTION_INTERVAL_RANGE = 0x12,
            SERVICE_SOLICITATION_16_BIT_UUID = 0x14,
            /// <summary>
            /// Members are not in numeric order: the 32-bit solicitation and service data types
            /// (0x1F, 0x20, 0x21) are placed next to their 16-bit and 128-bit relatives. Any code
            /// that maps a received byte to a member must cast the value rather than rely on
            /// position.
            /// </summary>
            SERVICE_SOLICITATION_32_BIT_UUID = 0x1F,
            SERVICE_SOLICITATION_128_BIT_UUID = 0x15,
            SERVICE_DATA_16_BIT_UUID = 0x16,
            SERVICE_DATA_32_BIT_UUID = 0x20,
            SERVICE_DATA_128_BIT_UUID = 0x21,
            PUBLIC_TARGET_ADDRESS = 0x17,
            RANDOM_ADDRESS = 0x18,
            APPEARANCE = 0x19,
            ADVERTISING_INTERVAL = 0x1A,
            LE_BLUETOOTH_DEVICE_ADDRESS = 0x1B,
            LE_ROLE = 0x1C,
            URI = 0x24,
            /// <summary>
            /// Highest member; at 0xFF it still fits in a byte, so casting any member of this enum
            /// to byte loses no bits.
            /// </summary>
            MANUFACTURER_SPECIFIC_DATA = 0xFF
        };

        /// <summary>
        /// 16-bit appearance codes; by the Bluetooth layout the upper ten bits select a category
        /// and the lower six a subtype within it.
        /// </summary>
        public enum BLE_APPEARANCE_VALUES
        {
            /// <summary>
            /// Zero is the only value here with neither a category nor a subtype bit set, so it is
            /// what a device reports when it gives no appearance.
            /// </summary>
            CYBLE_APPEARANCE_UNKNOWN = 0x0000,
            CYBLE_APPEARANCE_GENERIC_PHONE = 0x0040,
            CYBLE_APPEARANCE_GENERIC_COMPUTER = 0x0080,
            CYBLE_APPEARANCE_GENERIC_WATCH = 0x00C0,
            /// <summary>
            /// Worked split: 0x00C1 &gt;&gt; 6 gives category 3, the same as GENERIC_WATCH at
            /// 0x00C0, and 0x00C1 &amp; 0x3F gives subtype 1. A generic member is always the one
            /// whose lower six bits are zero.
            /// </summary>
            CYBLE_APPEARANCE_WATCH_SPORTS_WATCH = 0x00C1,
            CYBLE_APPEARANCE_GENERIC_CLOCK = 0x0100,
            CYBLE_APPEARANCE_GENERIC_DISPLAY = 0x0140,
            CYBLE_APPEARANCE_GENERIC_REMOTE_CONTROL = 0x0180,
            CYBLE_APPEARANCE_GENERIC_EYE_GLASSES = 0x01C0,
            CYBLE_APPEARANCE_GENERIC_TAG = 0x0200,
            CYBLE_APPEARANCE_GENERIC_KEYRING = 0x0240,
            CYBLE_APPEARANCE_GENERIC_MEDIA_PLAYER = 0x0280,
            CYBLE_APPEARANCE_GENERIC_BARCODE_SCANNER = 0x02C0,
            CYBLE_APPEARANCE_GENERIC_THERMOMETER = 0x0300,
            CYBLE_APPEARANCE_THERMOMETER_EAR = 0x0301,
            CYBLE_APPEARANCE_GENERIC_HEART_RATE_SENSOR = 0x0340,
            CYBLE_APPEARANCE_HEART_RATE_SENSOR_HEART_RATE_BELT = 0x0341,
            CYBLE_APPEARANCE_GENERIC_BLOOD_PRESSURE = 0x0380,
            CYBLE_APPEARANCE_BLOOD_PRESSURE_ARM = 0x0381,
            CYBLE_APPEARANCE_BLOOD_PRESSURE_WRIST = 0x0382,
            CYBLE_APPEARANCE_GENERIC_HID = 0x03C0,
            CYBLE_APPEARANCE_HIDS_KEYBOARD = 0x03C1,
            CYBLE_APPEARANCE_HIDS_MOUSE = 0x03C2,
            CYBLE_APPEARANCE_HIDS_JOYSTICK = 0x03C3,
            CYBLE_APPEARANCE_HIDS_GAMEPAD = 0x03C4,
            /// <summary>
            /// 0x03C5 splits into category 15, shared by every HID member from 0x03C0 to 0x03C8,
            /// and subtype 5.
            /// </summary>
            CYBLE_APPEARANCE_HIDS_DIGITIZERSUBTYPE = 0x03C5,
            CYBLE_APPEARANCE_HIDS_CARD_READER = 0x03C6,
            CYBLE_APPEARANCE_HIDS_DIGITAL_PEN = 0x03C7,
            CYBLE_APPEARANCE_HIDS_BARCODE = 0x03C8,
            CYBLE_APPEARANCE_GENERIC_GLUCOSE_METER = 0x0400,
            CYBLE_APPEARANCE_GENERIC_RUNNING_WALKING_SENSOR = 0x0440,
            CYBLE_APPEARANCE_RUNNING_WALKING_SENSOR_IN_SHOE = 0x0441,
            CYBLE_APPEARANCE_RUNNING_WALKING_SENSOR_ON_SHOE = 0x0442,
            CYBLE_APPEARANCE_RUNNING_WALKING_SENSOR_ON_HIP = 0x0443,
            CYBLE_APPEARANCE_GENERIC_CYCLING = 0x0480,
            CYBLE_APPEARANCE_CYCLING_CYCLING_COMPUTER = 0x0481,
            CYBLE_APPEARANCE_CYCLING_SPEED_SENSOR = 0x0482,
            CYBLE_APPEARANCE_CYCLING_CADENCE_SENSOR = 0x0483,
            CYBLE_APPEARANCE_CYCLING_POWER_SENSOR = 0x0484,
            CYBLE_APPEARANCE_CYCLING_SPEED_CADENCE_SENSOR = 0x0485
        };

        /// <summary>
        /// Byte width of an attribute handle; both members equal 2, so Enum.GetName on 2 can return
        /// either name.
        /// </summary>
        public enum BLE_ATTRIBUTE_HANDLE_LENGTH_VALUES
        {
            CYBLE_ATTR_HANDLE_LEN = 0x0002,
            CYBLE_DB_ATTR_HANDLE_LEN = 0x0002
        };

        /// <summary>
        /// Command codes and bootloader status codes share one enum. Commands sit at 0x31–0x3C and
        /// 0x45, statuses at 0x00–0x0F, and the two ranges do not overlap. Because of that, casting
        /// a received byte to this enum never matches a command where a status was meant, or the
        /// reverse.
        /// </summary>
        public enum BLE_BOOTLOADER_COMMANDS_RESULTS
        {
            /// <summary>
            /// Commands run consecutively from 0x31 to 0x3C, so a byte in that range always maps to
            /// exactly one command member.
            /// </summary>
            BOOTLOADER_CMD_VERIFY_APPLICATION_CHECKSUM = 0x31,
            BOOTLOADER_CMD_GET_FLASH_SIZE = 0x32,
            BOOTLOADER_CMD_GET_APPLICATION_STATUS = 0x33,
            BOOTLOADER_CMD_ERASE_ROW = 0x34,
            BOOTLOADER_CMD_SYNC = 0x35,
            BOOTLOADER_CMD_SET_ACTIVE_APPLICATION = 0x36,
            BOOTLOADER_CMD_SEND_DATA = 0x37,
            BOOTLOADER_CMD_ENTER = 0x38,
            BOOTLOADER_CMD_PROGRAM_ROW = 0x39,
            BOOTLOADER_CMD_GET_ROW_CHECKSUM = 0x3A,
            BOOTLOADER_CMD_EXIT = 0x3B,
            BOOTLOADER_CMD_GET_METADATA = 0x3C,
            /// <summary>
            /// Set apart from the 0x31–0x3C block; a range check on 0x31–0x3C alone would leave
            /// this command out.
            /// </summary>
            BOOTLOADER_CMD_VERIFY_ROW = 0x45,
            /// <summary>
            /// Zero is the single success value; every other status member is a distinct error
            /// code.
            /// </summary>
            BOOTLOADER_SUCCESS = 0x00,
            BOOTLOADER_ERR_LENGTH = 0x03,
            BOOTLOADER_ERR_DATA = 0x04,
            BOOTLOADER_ERR_CMD = 0x05,
            BOOTLOADER_ERR_CHECKSUM = 0x08,
            BOOTLOADER_ERR_ARRAY = 0x09,
            BOOTLOADER_ERR_ROW = 0x0A,
            BOOTLOADER_ERR_APP = 0x0C,
            BOOTLOADER_ERR_ACTIVE = 0x0D,
            BOOTLOADER_ERR_CALLBACK = 0x0E,
            BOOTLOADER_ERR_UNK = 0x0F
        };

        /// <summary>
        /// Fixed identification bytes split into one member per byte. The values repeat:
        /// BL_VERSION_ID_1 and BL_VERSION_ID_2 are both 0x01, so converting 0x01 back to a name
        /// cannot tell them apart. Compare the bytes in order, by index, rather than by name.
        /// </summary>
        public enum BLE_BOOTLOADER_PARAMS
        {
            /// <summary>
            /// The four JTAG ID bytes are separate members, so code that needs the full identifier
            /// must put them together itself in a fixed byte order.
            /// </summary>
            BL_DEVICE_JTAG_ID_0 = 0x9E,
            BL_DEVICE_JTAG_ID_1 = 0x11,
            BL_DEVICE_JTAG_ID_2 = 0x21,
            BL_DEVICE_JTAG_ID_3 = 0x0E,
            BL_DEVICE_REVISION = 0x00,
            BL_VERSION_ID_0 = 0x32,
            BL_VERSION_ID_1 = 0x01,
            BL_VERSION_ID_2 = 0x01
        };

        /// <summary>
        /// Bit positions inside the extended properties descriptor value. The values match
        /// CYBLE_CEPD_RELIABLE_WRITE and CYBLE_CEPD_WRITABLE_AUXILIARIES in the next enum, so a
        /// test against either enum tests the same bit.
        /// </summary>
        public enum BLE_CHAR_EXTENDED_PROP_DESCRIPTOR_BIT_FIELDS
        {
            /// <summary>
            /// A value with both bits set is 0x03. It has no member of its own, so ToString prints
            /// the number instead of a name.
            /// </summary>
            CYBLE_CHAR_EXT_PRPTS_DESCR_RLWR = 0x01,
            CYBLE_CHAR_EXT_PRPTS_DESCR_WRAUX = 0x02
        };

        /// <summary>
        /// Values for the extended properties descriptor, plus its length in bytes.
        /// </summary>
        public enum BLE_CHAR_EXTENDED_PROP_DESCRIPTOR_VALUES
        {
            CYBLE_CEPD_DEFAULT = 0x0000,
            CYBLE_CEPD_RELIABLE_WRITE = 0x0001,
            CYBLE_CEPD_WRITABLE_AUXILIARIES = 0x0002,
            /// <summary>
            /// The length member equals CYBLE_CEPD_WRITABLE_AUXILIARIES, so casting 2 back to this
            /// enum does not show whether a length or a flag was meant.
            /// </summary>
            CYBLE_CEPD_LEN = 0x02
        };

        /// <summary>
        /// Format byte of the characteristic presentation format descriptor, whose UUID is
        /// CYBLE_UUID_CHAR_FORMAT (0x2904).
        /// </summary>
        public enum BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES
        {
            /// <summary>
            /// Standard formats run without gaps from 0x01 to 0x1B, so checking 0x01–0x1B covers
            /// all of them.
            /// </summary>
            CYBLE_CPFD_BOOLEAN = 0x01,
            CYBLE_CPFD_UINT2 = 0x02,
            CYBLE_CPFD_UINT4 = 0x03,
            CYBLE_CPFD_UINT8 = 0x04,
            CYBLE_CPFD_UINT12 = 0x05,
            CYBLE_CPFD_UINT16 = 0x06,
            CYBLE_CPFD_UINT24 = 0x07,
            CYBLE_CPFD_UINT32 = 0x08,
            CYBLE_CPFD_UINT48 = 0x09,
            CYBLE_CPFD_UINT64 = 0x0A,
            CYBLE_CPFD_UINT128 = 0x0B,
            CYBLE_CPFD_INT8 = 0x0C,
            CYBLE_CPFD_INT12 = 0x0D,
            CYBLE_CPFD_INT16 = 0x0E,
            CYBLE_CPFD_INT24 = 0x0F,
            CYBLE_CPFD_INT32 = 0x10,
            CYBLE_CPFD_INT48 = 0x11,
            CYBLE_CPFD_INT64 = 0x12,
            CYBLE_CPFD_INT128 = 0x13,
            CYBLE_CPFD_IEEE754_FP32 = 0x14,
            CYBLE_CPFD_IEEE754_FP64 = 0x15,
            CYBLE_CPFD_IEEE11073_SFLOAT16 = 0x16,
            CYBLE_CPFD_IEEE11073_FLOAT32 = 0x17,
            CYBLE_CPFD_IEEE20601_FORMAT = 0x18,
            CYBLE_CPFD_UTF8_STRING = 0x19,
            CYBLE_CPFD_UTF16_STRING = 0x1A,
            CYBLE_CPFD_OPAQUE_STRUCTURE = 0x1B,
            /// <summary>
            /// From 0x81 upward the members stand apart from the 0x01–0x1B block. A range check on
            /// that block treats them as unknown.
            /// </summary>
            CYBLE_CPFD_HEX_STRING_1 = 0x81,
            CYBLE_CPFD_HEX_STRING_2 = 0x82,
            CYBLE_CPFD_HEX_STRING_3 = 0x83,
            CYBLE_CPFD_HEX_STRING_4 = 0x84,
            CYBLE_BYTE_ARRAY = 0x91
        };

        /// <summary>
        /// Client characteristic configuration bits; notification and indication can be ORed,
        /// giving 0x0003 when both are enabled.
        /// </summary>
        public enum BLE_CLIENT_CHAR_CONFIG_DESCRIPTOR_VALUES
        {
            CYBLE_CCCD_DEFAULT = 0x0000,
            CYBLE_CCCD_NOTIFICATION = 0x0001,
            CYBLE_CCCD_INDICATION = 0x0002,
            /// <summary>
            /// The length member shares the value 2 with CYBLE_CCCD_INDICATION, so a raw 2 cast to
            /// this enum is ambiguous by name. Code should compare numbers, not the strings that
            /// ToString returns.
            /// </summary>
            CYBLE_CCCD_LEN = 0x02
        };

        /// <summary>
        /// 16-bit UUIDs of descriptors in the 0x29xx block. Each one expands into the Bluetooth
        /// base UUID as 0000xxxx-0000-1000-8000-00805F9B34FB, where xxxx is the member value.
        /// </summary>
        public enum BLE_GATT_CHAR_DESCRIPTOR_UUIDS
        {
            CYBLE_UUID_CHAR_EXTENDED_PROPERTIES = 0x2900,
            CYBLE_UUID_CHAR_USER_DESCRIPTION = 0x2901,
            CYBLE_UUID_CHAR_CLIENT_CONFIG = 0x2902,
            CYBLE_UUID_CHAR_SERVER_CONFIG = 0x2903,
            CYBLE_UUID_CHAR_FORMAT = 0x2904,
            CYBLE_UUID_CHAR_AGGREGATE_FORMAT = 0x2905,
            CYBLE_UUID_CHAR_VALID_RANGE = 0x2906,
            CYBLE_UUID_CHAR_EXTERNAL_REPORT_REF = 0x2907,
            CYBLE_UUID_CHAR_REPORT_REFERENCE = 0x2908,
            CYBLE_UUID_CHAR_ES_CONFIGURATION = 0x290B,
            CYBLE_UUID_CHAR_ES_MEASUREMENT = 0x290C,
            CYBLE_UUID_CHAR_ES_TRIGGER_SETTING = 0x290D
        };

        /// <summary>
        /// Bits of the properties byte inside a characteristic declaration. They are meant to be
        /// combined with OR: READ | NOTIFY gives 0x12.
        /// </summary>
        public enum BLE_GATT_CHAR_PROPERTIE_BIT_FIELDS
        {
            CYBLE_CHAR_PROP_BROADCAST = 0x01,
            CYBLE_CHAR_PROP_READ = 0x02,
            CYBLE_CHAR_PROP_WRITE_WITHOUT_RSP = 0x04,
            CYBLE_CHAR_PROP_WRITE = 0x08,
            CYBLE_CHAR_PROP_NOTIFY = 0x10,
            CYBLE_CHAR_PROP_INDICATE = 0x20,
            CYBLE_CHAR_PROP_SIGNED_WRITE = 0x40,
            /// <summary>
            /// The enum has no [Flags] attribute, so a combined value such as 0x12 formats as "18"
            /// rather than as a list of names. Test single bits with a mask, for example (props
            /// &amp; 0x10) != 0.
            /// </summary>
            CYBLE_CHAR_PROP_EXTENDED_PROPERTIES = 0x80
        };

        /// <summary>
        /// 16-bit characteristic UUIDs in the 0x2Axx block. Members are not sorted, and some hex
        /// digits are written in lower case and some in upper case. The case has no effect on the
        /// value, so lookups must go by number.
        /// </summary>
        public enum BLE_GATT_CHAR_TYPE_UUIDS
        {
            /// <summary>
            /// Each UUID widens to 128 bits through the same base UUID as the descriptors; 0x2A00
            /// becomes 00002A00-0000-1000-8000-00805F9B34FB.
            /// </summary>
            CYBLE_UUID_CHAR_DEVICE_NAME = 0x2A00,
            CYBLE_UUID_CHAR_APPEARANCE = 0x2A01,
            CYBLE_UUID_CHAR_PERIPH_PRIVCY_FLAG = 0x2A02,
            CYBLE_UUID_CHAR_RECONNECTION_ADDR = 0x2A03,
            CYBLE_UUID_CHAR_PRFRRD_CNXN_PARAM = 0x2A04,
            CYBLE_UUID_CHAR_SERVICE_CHANGED = 0x2A05,
            /// <summary>
            /// Placed among the 0x2A0x members although its value is 0x2AA6, an example of list
            /// position not following numeric order.
            /// </summary>
            CYBLE_UUID_CHAR_CENTRAL_ADDRESS_RESOLUTION = 0x2AA6,
            CYBLE_UUID_CHAR_ALERT_LEVEL = 0x2A06,
            CYBLE_UUID_CHAR_TX_POWER_LEVEL = 0x2A07,
            CYBLE_UUID_CHAR_DATE_TIME = 0x2a08,
            CYBLE_UUID_CHAR_DAY_OF_WEEK = 0x2a09,
            CYBLE_UUID_CHAR_DAY_DATE_TIME = 0x2a0a,
            CYBLE_UUID_CHAR_EXACT_TIME_100 = 0x2a0b,
            CYBLE_UUID_CHAR_EXACT_TIME_256 = 0x2a0c,
            CYBLE_UUID_CHAR_DST_OFFSET = 0x2a0d,
            CYBLE_UUID_CHAR_TIME_ZONE = 0x2a0e,
            CYBLE_UUID_CHAR_LOCAL_TIME_INFO = 0x2a0f,
            CYBLE_UUID_CHAR_SEC_TIME_ZONE = 0x2a10,
            CYBLE_UUID_CHAR_TIME_WITH_DST = 0x2a11,
            CYBLE_UUID_CHAR_TIME_ACCURACY = 0x2a12,
            CYBLE_UUID_CHAR_TIME_SOURCE = 0x2a13,
            CYBLE_UUID_CHAR_REF_TIME_INFO = 0x2a14,
            CYBLE_UUID_CHAR_TIME_BROADCAST = 0x2a15,
            CYBLE_UUID_CHAR_TIME_UPDATE_CONTROL_POINT = 0x2a16,
            CYBLE_UUID_CHAR_TIME_UPDATE_STATE = 0x2a17,
            CYBLE_UUID_CHAR_GLUCOSE_MSRMNT = 0x2a18,
            CYBLE_UUID_CHAR_BATTERY_LEVEL = 0x2a19,
            CYBLE_UUID_CHAR_TEMPERATURE_MSMNT = 0x2a1C,
            CYBLE_UUID_CHAR_TEMPERATURE_TYPE = 0x2a1D,
            CYBLE_UUID_CHAR_INTERMEDIATE_TEMP = 0x2a1E,
            CYBLE_UUID_CHAR_MSMNT_INTERVAL = 0x2a21,
            CYBLE_UUID_CHAR_HIDS_BOOT_KEYBOARD_IN_RPT = 0x2a22,
            CYBLE_UUID_CHAR_SYSTEM_ID = 0x2a23,
            CYBLE_UUID_CHAR_MODEL_NUMBER = 0x2a24,
            CYBLE_UUID_CHAR_SERIAL_NUMBER = 0x2a25,
            CYBLE_UUID_CHAR_FIRMWARE_REV = 0x2a26,
            CYBLE_UUID_CHAR_HARDWARE_REV = 0x2a27,
            CYBLE_UUID_CHAR_SOFTWARE_REV = 0x2a28,
            CYBLE_UUID_CHAR_MANUFACTURER_NAME = 0x2a29,
            CYBLE_UUID_CHAR_REG_CERT_DATA = 0x2a2A,
            CYBLE_UUID_CHAR_CURRENT_TIME = 0x2A2B,
            CYBLE_UUID_CHAR_MAGNETIC_DECLINATION = 0x2A2C,
            CYBLE_UUID_CHAR_SCAN_REFRESH = 0x2A31,
            CYBLE_UUID_CHAR_HIDS_BOOT_KEYBOARD_OUT_RPT = 0x2A32,
            CYBLE_UUID_CHAR_HIDS_BOOT_MOUSE_IN_RPT = 0x2A33,
            CYBLE_UUID_CHAR_GL_MSRMT_CTX = 0x2A34,
            CYBLE_UUID_CHAR_BP_MSRMT = 0x2A35,
            CYBLE_UUID_CHAR_INTRMDT_CUFF_PRSR = 0x2A36,
            CYBLE_UUID_CHAR_HR_MSRMT = 0x2A37,
            CYBLE_UUID_CHAR_BODY_SENSOR_LOC = 0x2a38,
            CYBLE_UUID_CHAR_HR_CNTRL_POINT = 0x2a39,
            CYBLE_UUID_CHAR_NWA = 0x2A3E,
            CYBLE_UUID_CHAR_ALERT_STATUS = 0x2a3F,
            CYBLE_UUID_CHAR_RINGER_CONTROL_POINT = 0x2a40,
            CYBLE_UUID_CHAR_RINGER_SETTING = 0x2a41,
            CYBLE_UUID_CHAR_ALERT_ID_BIT_MASK = 0x2a42,
            CYBLE_UUID_CHAR_ALERT_ID = 0x2a43,
            CYBLE_UUID_CHAR_ALERT_NTF_CONTROL_POINT = 0x2a44,
            CYBLE_UUID_CHAR_UNREAD_ALRT_STATUS = 0x2a45,
            CYBLE_UUID_CHAR_NEW_ALERT = 0x2a46,
            CYBLE_UUID_CHAR_SPRTD_NEW_ALRT_CTGRY = 0x2a47,
            CYBLE_UUID_CHAR_SPRT_UNRD_ALRT_CTGRY = 0x2a48,
            CYBLE_UUID_CHAR_BP_FEATURE = 0x2A49,
            CYBLE_UUID_CHAR_HIDS_INFORMATION = 0x2a4a,
            CYBLE_UUID_CHAR_HIDS_REPORT_MAP = 0x2a4b,
            CYBLE_UUID_CHAR_HIDS_CONTROL_POINT = 0x2a4c,
            CYBLE_UUID_CHAR_HIDS_REPORT = 0x2a4d,
            CYBLE_UUID_CHAR_HIDS_PROTOCOL_MODE = 0x2a4e,
            CYBLE_UUID_CHAR_SCAN_WINDOW = 0x2a4F,
            CYBLE_UUID_CHAR_PNP_ID = 0x2a50,
            CYBLE_UUID_CHAR_GL_FEATURE = 0x2a51,
            CYBLE_UUID_CHAR_RACP = 0x2a52,
            CYBLE_UUID_CHAR_RSC_MSRMT = 0x2A53,
            CYBLE_UUID_CHAR_RSC_FEATURE = 0x2A54,
            CYBLE_UUID_CHAR_SC_CONTROL_POINT = 0x2A55,
            CYBLE_UUID_CHAR_CSC_MSRMT = 0x2a5B,
            CYBLE_UUID_CHAR_CSC_FEATURE = 0x2a5C,
            CYBLE_UUID_CHAR_SENSOR_LOCATION = 0x2a5D,
            /// <summary>
            /// The four CPS members share 0x2A63–0x2A66 with the four CPM members further down. C#
            /// allows this, but a value in that range maps back to only one of the two names.
            /// </summary>
            CYBLE_UUID_CHAR_CPS_MSRMT = 0x2A63,
            CYBLE_UUID_CHAR_CPS_VECTOR = 0x2A64,
            CYBLE_UUID_CHAR_CPS_FEATURE = 0x2A65,
            CYBLE_UUID_CHAR_CPS_CP = 0x2A66,
            CYBLE_UUID_CHAR_LOCATION_AND_SPEED = 0x2a67,
            CYBLE_UUID_CHAR_NAVIGATION = 0x2a68,
            CYBLE_UUID_CHAR_POSITION_QUALITY = 0x2a69,
            CYBLE_UUID_CHAR_LN_FEATURE = 0x2a6A,
            CYBLE_UUID_CHAR_LN_CONTROL_POINT = 0x2a6B,
            CYBLE_UUID_CHAR_ELEVATION = 0x2a6c,
            CYBLE_UUID_CHAR_PRESSURE = 0x2a6D,
            CYBLE_UUID_CHAR_THEMPERATURE = 0x2a6E,
            CYBLE_UUID_CHAR_HUMIDITY = 0x2a6F,
            CYBLE_UUID_CHAR_TRUE_WIND_SPEED = 0x2a70,
            CYBLE_UUID_CHAR_TRUE_WIND_DIRECTION = 0x2a71,
            CYBLE_UUID_CHAR_APPARENT_WIND_SPEED = 0x2a72,
            CYBLE_UUID_CHAR_APPARENT_WIND_DIRECTION = 0x2a73,
            CYBLE_UUID_CHAR_GUST_FACTOR = 0x2a74,
            CYBLE_UUID_CHAR_POLLEN_CONCENTRATION = 0x2a75,
            CYBLE_UUID_CHAR_UV_INDEX = 0x2a76,
            CYBLE_UUID_CHAR_IRRADIANCE = 0x2a77,
            CYBLE_UUID_CHAR_RAINFALL = 0x2a78,
            CYBLE_UUID_CHAR_WIND_CHILL = 0x2a79,
            CYBLE_UUID_CHAR_HEAT_INDEX = 0x2a7A,
            CYBLE_UUID_CHAR_DEW_POINT = 0x2a7B,
            CYBLE_UUID_CHAR_DESCR_VALUE_CHANGED = 0x2A7D,
            CYBLE_UUID_CHAR_AEL = 0x2A7E,
            CYBLE_UUID_CHAR_AEROBIC_THRESHOLD = 0x2A7F,
            CYBLE_UUID_CHAR_AGE = 0x2A80,
            CYBLE_UUID_CHAR_ANL = 0x2A81,
            CYBLE_UUID_CHAR_ANU = 0x2A82,
            CYBLE_UUID_CHAR_ANAEROBIC_THRESHOLD = 0x2A83,
            CYBLE_UUID_CHAR_AEU = 0x2A84,
            CYBLE_UUID_CHAR_DATE_OF_BIRTH = 0x2a85,
            CYBLE_UUID_CHAR_DATE_OF_THRESHOLD_ASSESSMENT = 0x2A86,
            CYBLE_UUID_CHAR_EMAIL_ADDRESS = 0x2A87,
            CYBLE_UUID_CHAR_FBL = 0x2A88,
            CYBLE_UUID_CHAR_FBU = 0x2A89,
            CYBLE_UUID_CHAR_FIRST_NAME = 0x2A8A,
            CYBLE_UUID_CHAR_FIVE_ZONE_HEART_RATE_LIMITS = 0x2A8B,
            CYBLE_UUID_CHAR_GENDER = 0x2A8C,
            CYBLE_UUID_CHAR_HEART_RATE_MAX = 0x2A8D,
            CYBLE_UUID_CHAR_HEIGHT = 0x2A8E,
            CYBLE_UUID_CHAR_HIP_CIRCUNFERENCE = 0x2A8F,
            CYBLE_UUID_CHAR_LAST_NAME = 0x2A90,
            CYBLE_UUID_CHAR_MRH = 0x2A91,
            CYBLE_UUID_CHAR_RESTING_HEART_RATE = 0x2A92,
            CYBLE_UUID_CHAR_STP = 0x2A93,
            CYBLE_UUID_CHAR_THREE_ZONE_HEART_RATE_LIMITS = 0x2A94,
            CYBLE_UUID_CHAR_TWO_ZONE_HEART_RATE_LIMIT = 0x2A95,
            CYBLE_UUID_CHAR_VO2_MAX = 0x2A96,
            CYBLE_UUID_CHAR_WAIST_CIRCUMFERENCE = 0x2A97,
            CYBLE_UUID_CHAR_WEIGHT = 0x2A98,
            CYBLE_UUID_CHAR_DATABASE_CHANGE_INCREMENT = 0x2A99,
            CYBLE_UUID_CHAR_USER_INDEX = 0x2A9A,
            CYBLE_UUID_CHAR_BODY_COMPOSITION_FEATURE = 0x2A9B,
            CYBLE_UUID_CHAR_BODY_COMPOSITION_MEASUREMENT = 0x2A9C,
            CYBLE_UUID_CHAR_WEIGHT_MEASUREMENT = 0x2A9D,
            CYBLE_UUID_CHAR_WEIGHT_SCALE_FEATURE = 0x2A9E,
            CYBLE_UUID_CHAR_USER_CONTROL_POINT = 0x2A9F,
            CYBLE_UUID_CHAR_MAGNETIC_FLUX_DENSITY_2D = 0x2AA0,
            CYBLE_UUID_CHAR_MAGNETIC_FLUX_DENSITY_3D = 0x2AA1,
            CYBLE_UUID_CHAR_LANGUAGE = 0x2AA2,
            CYBLE_UUID_CHAR_BAR_PRESSURE_TREND = 0x2AA3,
            CYBLE_UUID_BOND_MANAGEMENT_CONTROL_POINT = 0x2AA4,
            CYBLE_UUID_BOND_MANAGEMENT_FEATURE = 0x2AA5,
            CYBLE_UUID_CHAR_CGM_MEASUREMENT = 0x2AA7,
            CYBLE_UUID_CHAR_CGM_FEATURE = 0x2AA8,
            CYBLE_UUID_CHAR_CGM_STATUS = 0x2AA9,
            CYBLE_UUID_CHAR_CGM_SESSION_START_TIME = 0x2AAA,
            CYBLE_UUID_CHAR_CGM_SESSION_RUN_TIME = 0x2AAB,
            CYBLE_UUID_CHAR_CGM_SOCP = 0x2AAC,
            /// <summary>
            /// The pulse oximeter members fill 0x2A5E–0x2A62 but appear after the CGM block, away
            /// from their numeric neighbours.
            /// </summary>
            CYBLE_UUID_CHAR_POX_SPOT_CHK_MSRMT = 0x2a5e,
            CYBLE_UUID_CHAR_POX_CONTINUOUS_MSRMT = 0x2a5f,
            CYBLE_UUID_CHAR_POX_PULSATILE_EVENT = 0x2a60,
            CYBLE_UUID_CHAR_POX_FEATURES = 0x2a61,
            CYBLE_UUID_CHAR_POX_CONTROL_POINT = 0x2A62,
            /// <summary>
            /// Same numbers as CYBLE_UUID_CHAR_CPS_MSRMT through CYBLE_UUID_CHAR_CPS_CP. A switch
            /// over this enum cannot hold a case label for both names of one value, because the
            /// compiler rejects duplicate case values.
            /// </summary>
            CYBLE_UUID_CHAR_CPM_MSRMT = 0x2A63,
            CYBLE_UUID_CHAR_CPM_VECTOR = 0x2A64,
            CYBLE_UUID_CHAR_CPM_FEATURE = 0x2A65,
            CYBLE_UUID_CHAR_CPM_CNTRL_PNT = 0x2A66,
            CYBLE_UUID_CHAR_INDOOR_POSITINING_CONFIG = 0x2AAD,
            CYBLE_UUID_CHAR_LATITUDE = 0x2AAE,
            CYBLE_UUID_CHAR_LONGITUDE = 0x2AAF,
            CYBLE_UUID_CHAR_LOCAL_NORTH_COORDINATE = 0x2AB0,
            CYBLE_UUID_CHAR_LOCAL_EAST_COORDINATE = 0x2AB1,
            CYBLE_UUID_CHAR_FLOOR_NUMBER = 0x2AB2,
            CYBLE_UUID_CHAR_ALTITUDE = 0x2AB3,
            CYBLE_UUID_CHAR_UNCERTSINTY = 0x2AB4,
            CYBLE_UUID_CHAR_LOCATION_NAME = 0x2AB5,
            CYBLE_UUID_CHAR_URI = 0x2AB6,
            CYBLE_UUID_CHAR_HTTP_HEADERS = 0x2AB7,
            CYBLE_UUID_CHAR_HTTP_ENTITY_BODY = 0x2AB9,
            CYBLE_UUID_CHAR_HTTP_CP = 0x2ABA,
            /// <summary>
            /// HTTP_STATUS_CODE (0x2AB8) is listed after HTTP_CP (0x2ABA), one more place where
            /// position in the list does not follow the value.
            /// </summary>
            CYBLE_UUID_CHAR_HTTP_STATUS_CODE = 0x2ab8,
            CYBLE_UUID_CHAR_HTTPS_SECURITY = 0x2ABB
        };

        /// <summary>
        /// Values written to the server characteristic configuration: zero clears broadcast and 1
        /// turns it on.
        /// </summary>
        public enum BLE_GATT_SERVER_CONFIG_VALUES
        {
            CYBLE_GATT_SER_CNFG_BROADCAST = 0x0001,
            CYBLE_GATT_SER_CNFG_DEFAULT = 0x0000
        };

        /// <summary>
        /// Attribute type UUIDs for service, include and characteristic declarations. A server
        /// database lists a primary service as an attribute whose type is 0x2800.
        /// </summary>
        public enum BLE_GATT_TYPE_UUIDS
        {
            CYBLE_UUID_PRIMARY_SERVICE = 0x2800,
            CYBLE_UUID_SECONDARY_SERVICE = 0x2801,
            CYBLE_UUID_INCLUDE = 0x2802,
            CYBLE_UUID_CHARACTERISTIC = 0x2803
        };

        /// <summary>
        /// Length constants for PDU payloads, numbered so that each member's value equals its byte
        /// count, from 0 through 9.
        /// </summary>
        public enum BLE_PDU_DATA_LENGTH_VALUES
        {
            /// <summary>
            /// A zero length marks a PDU that carries no payload bytes.
            /// </summary>
            CYBLE_PDU_DATA_LEN_ZERO = 0x00,
            CYBLE_PDU_DATA_LEN_ONE_BYTE = 0x01,
            CYBLE_PDU_DATA_LEN_TWO_BYTES = 0x02,
            CYBLE_PDU_DATA_LEN_THREE_BYTES = 0x03,
            CYBLE_PDU_DATA_LEN_FOUR_BYTES = 0x04,
            CYBLE_PDU_DATA_LEN_FIVE_BYTES = 0x05,
            CYBLE_PDU_DATA_LEN_SIX_BYTES = 0x06,
            CYBLE_PDU_DATA_LEN_SEVEN_BYTES = 0x07,
            CYBLE_PDU_DATA_LEN_EIGHT_BYTES = 0x08,
            CYBLE_PDU_DATA_LEN_NINE_BYTES = 0x09
        };

        /// <summary>
        /// Server characteristic configuration descriptor values plus its 2-byte length.
        /// </summary>
        public enum BLE_SERVER_CHAR_CONFIG_DESCRIPTOR_VALUES
        {
            CYBLE_SCCD_DEFAULT = 0x0000,
            CYBLE_SCCD_BROADCAST = 0x0001,
            /// <summary>
            /// Unlike the client configuration enum, no flag here equals 2, so this length member
            /// is the only name for that value.
            /// </summary>
            CYBLE_SCCD_LEN = 0x02
        };

        /// <summary>
        /// 16-bit primary service UUIDs, mostly in the 0x18xx block. They expand to 128 bits with
        /// the same base UUID used for characteristics and descriptors.
        /// </summary>
        public enum BLE_SERVICES_UUIDS
        {
            CYBLE_UUID_GAP_SERVICE = 0x1800,
            CYBLE_UUID_GATT_SERVICE = 0x1801,
            CYBLE_UUID_IMMEDIATE_ALERT_SERVICE = 0x1802,
            CYBLE_UUID_LINK_LOSS_SERVICE = 0x1803,
            CYBLE_UUID_TX_POWER_SERVICE = 0x1804,
            CYBLE_UUID_CURRENT_TIME_SERVICE = 0x1805,
            CYBLE_UUID_REF_TIME_UPDATE_SERVICE = 0x1806,
            CYBLE_UUID_NEXT_DST_CHANGE_SERVICE = 0x1807,
            CYBLE_UUID_GLUCOSE_SERVICE = 0x1808,
            CYBLE_UUID_HEALTH_THERMOMETER_SERVICE = 0x1809,
            CYBLE_UUID_DEVICE_INFO_SERVICE = 0x180A,
            CYBLE_UUID_NWA_SERVICE = 0x180B,
            CYBLE_UUID_WATCH_DOG_SERVICE = 0x180C,
            CYBLE_UUID_HEART_RATE_SERVICE = 0x180D,
            CYBLE_UUID_PHONE_ALERT_STATUS_SERVICE = 0x180E,
            CYBLE_UUID_BAS_SERVICE = 0x180F,
            CYBLE_UUID_BLOOD_PRESSURE_SERVICE = 0x1810,
            CYBLE_UUID_ALERT_NOTIFICATION_SERVICE = 0x1811,
            CYBLE_UUID_HIDS_SERVICE = 0x1812,
            CYBLE_UUID_SCAN_PARAM_SERVICE = 0x1813,
            CYBLE_UUID_RUNNING_SPEED_AND_CADENCE_SERVICE = 0x1814,
            /// <summary>
            /// The values jump from 0x1814 to 0x1816, so a loop or range over consecutive numbers
            /// would hit 0x1815, which has no member here.
            /// </summary>
            CYBLE_UUID_CYCLING_SPEED_AND_CADENCE_SERVICE = 0x1816,
            CYBLE_UUID_PULSE_OXIMETER_SERVICE = 0x1817,
            CYBLE_UUID_CPS_SERVICE = 0x1818,
            CYBLE_UUID_LOCATION_AND_NAVIGATION_SERVICE = 0x1819,
            CYBLE_UUID_ENVIRONMENTAL_SENSING_SERVICE = 0x181A,
            CYBLE_UUID_BODY_COMPOSITION_SERVICE = 0x181B,
            CYBLE_UUID_USER_DATA_SERVICE = 0x181C,
            CYBLE_UUID_WEIGHT_SCALE_SERVICE = 0x181D,
            CYBLE_UUID_BOND_MANAGEMENT_SERVICE = 0x181E,
            CYBLE_UUID_CGM_SERVICE = 0x181F,
            CYBLE_UUID_INTERNET_PROTOCOL_SUPPORT_SERVICE = 0x1820,
            CYBLE_UUID_IPS_SERVICE = 0x1821,
            CYBLE_UUID_FIND_ME_SERVICE = 0x18A3,
            CYBLE_UUID_HTTP_PROXY_SERVICE = 0x1823,
            /// <summary>
            /// The last member lies far outside the 0x18xx block, so a check that accepts only
            /// 0x1800–0x18FF would not match it.
            /// </summary>
            CYBLE_UUID_WIRELESS_POWER_TRANSFER_SERVICE = 0xFFFE
        };
    }
}
