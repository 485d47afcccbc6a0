/*
 * Fixed attribute handle numbers for several device firmware versions, grouped per setting as a
 * declaration, value and descriptor handle, plus a struct describing one such setting and an enum
 * of value formats. In every handle enum, each triple is consecutive: DECL is one below CHAR and
 * DESC is one above. The struct constructor rebuilds exactly that layout from a single CHAR
 * handle. The numbers only mean something together with their version, since the same value, such
 * as 25, appears in more than one enum.
 */
namespace FentaNo
{
    public partial class CyEnumDefenitions
    {
        /// <summary>
        /// Handles run from the service at 25 to the bootloader triple at 78-80. Members are plain
        /// ints, so casting one to ushort gives the value the struct's handle fields hold.
        /// </summary>
        public enum CTBEACON_V201
        {
            /// <summary>
            /// The service handle sits just below the first declaration, and the triples from 26 to
            /// 76 follow the step DECL = n, CHAR = n + 1, DESC = n + 2.
            /// </summary>
            CTBEACON_SERVICE_HANDLE = 25,
            CTBEACON_DEVICE_TYPE_DECL_HANDLE = 26,
            /// <summary>
            /// Passing this CHAR value 27 to the struct constructor yields DECL 26 and DESC 28,
            /// matching its two neighbours here.
            /// </summary>
            CTBEACON_DEVICE_TYPE_CHAR_HANDLE = 27,
            CTBEACON_DEVICE_TYPE_DESC_HANDLE = 28,


            CTBEACON_DEVICE_BOOT_MODE_DECL_HANDLE = 29,
            CTBEACON_DEVICE_BOOT_MODE_CHAR_HANDLE = 30,
            CTBEACON_DEVICE_BOOT_MODE_DESC_HANDLE = 31,

            CTBEACON_DEVICE_RESET_TO_FACTORY_DEFAULTS_DECL_HANDLE = 32,
            CTBEACON_DEVICE_RESET_TO_FACTORY_DEFAULTS_CHAR_HANDLE = 33,
            CTBEACON_DEVICE_RESET_TO_FACTORY_DEFAULTS_DESC_HANDLE = 34,

            CTBEACON_DEVICE_CHECK_INTERVAL_DECL_HANDLE = 35,
            CTBEACON_DEVICE_CHECK_INTERVAL_CHAR_HANDLE = 36,
            CTBEACON_DEVICE_CHECK_INTERVAL_DESC_HANDLE = 37,

            CTBEACON_DEVICE_BUTTON_LOCK_DECL_HANDLE = 38,
            CTBEACON_DEVICE_BUTTON_LOCK_CHAR_HANDLE = 39,
            CTBEACON_DEVICE_BUTTON_LOCK_DESC_HANDLE = 40,

            CTBEACON_DEVICE_FUNCTION_SETTINGS_DECL_HANDLE = 41,
            CTBEACON_DEVICE_FUNCTION_SETTINGS_CHAR_HANDLE = 42,
            CTBEACON_DEVICE_FUNCTION_SETTINGS_DESC_HANDLE = 43,

            CTBEACON_DEVICE_FUNCTION_VALUE_A_DECL_HANDLE = 44,
            CTBEACON_DEVICE_FUNCTION_VALUE_A_CHAR_HANDLE = 45,
            CTBEACON_DEVICE_FUNCTION_VALUE_A_DESC_HANDLE = 46,

            CTBEACON_DEVICE_FUNCTION_VALUE_B_DECL_HANDLE = 47,
            CTBEACON_DEVICE_FUNCTION_VALUE_B_CHAR_HANDLE = 48,
            CTBEACON_DEVICE_FUNCTION_VALUE_B_DESC_HANDLE = 49,

            CTBEACON_RFID_BEACON_ID_DECL_HANDLE = 50,
            CTBEACON_RFID_BEACON_ID_CHAR_HANDLE = 51,
            CTBEACON_RFID_BEACON_ID_DESC_HANDLE = 52,

            CTBEACON_RFID_BEACON_MODE_DECL_HANDLE = 53,
            CTBEACON_RFID_BEACON_MODE_CHAR_HANDLE = 54,
            CTBEACON_RFID_BEACON_MODE_DESC_HANDLE = 55,

            CTBEACON_RFID_RESPONSE_TYPE_DECL_HANDLE = 56,
            CTBEACON_RFID_RESPONSE_TYPE_CHAR_HANDLE = 57,
            CTBEACON_RFID_RESPONSE_TYPE_DESC_HANDLE = 58,

            CTBEACON_RFID_POSITIONING_INTERVAL_DECL_HANDLE = 59,
            CTBEACON_RFID_POSITIONING_INTERVAL_CHAR_HANDLE = 60,
            CTBEACON_RFID_POSITIONING_INTERVAL_DESC_HANDLE = 61,

            CTBEACON_RFID_RANGE_DECL_HANDLE = 62,
            CTBEACON_RFID_RANGE_CHAR_HANDLE = 63,
            CTBEACON_RFID_RANGE_DESC_HANDLE = 64,

            CTBEACON_ISM_DUAL_BAND_MODE_DECL_HANDLE = 65,
            CTBEACON_ISM_DUAL_BAND_MODE_CHAR_HANDLE = 66,
            CTBEACON_ISM_DUAL_BAND_MODE_DESC_HANDLE = 67,

            CTBEACON_ISM_TX_POWER_DECL_HANDLE = 68,
            CTBEACON_ISM_TX_POWER_CHAR_HANDLE = 69,
            CTBEACON_ISM_TX_POWER_DESC_HANDLE = 70,

            CTBEACON_BLE_BEACON_CONNECTABLE_INTERVAL_DECL_HANDLE = 71,
            CTBEACON_BLE_BEACON_CONNECTABLE_INTERVAL_CHAR_HANDLE = 72,
            CTBEACON_BLE_BEACON_CONNECTABLE_INTERVAL_DESC_HANDLE = 73,

            CTBEACON_BLE_SECURITY_PIN_DECL_HANDLE = 74,
            CTBEACON_BLE_SECURITY_PIN_CHAR_HANDLE = 75,
            CTBEACON_BLE_SECURITY_PIN_DESC_HANDLE = 76,

            /// <summary>
            /// The security PIN triple ends at 76 and no member holds 77, so a loop stepping by
            /// three from 26 would reach 77 and miss this triple; look bootloader handles up by
            /// name.
            /// </summary>
            CTBEACON_BOOTLOADER_DECL_HANDLE = 78,
            CTBEACON_BOOTLOADER_CHAR_HANDLE = 79,
            CTBEACON_BOOTLOADER_DESC_HANDLE = 80,
        }

        /// <summary>
        /// Holds a position, not a handle: boot mode is index 0, kept apart from the handle numbers
        /// above.
        /// </summary>
        public enum CTBEACON_V201_DATA_INDEXES
        {
            CTBEACON_BOOT_MODE = 0,
        }

        /// <summary>
        /// Only the bootloader triple is named for this version, at 125-127, with 126 as the value
        /// handle.
        /// </summary>
        public enum CTDOS_V130
        {
            CTDOS_BOOTLOADER_DECL_HANDLE = 125,
            CTDOS_BOOTLOADER_CHAR_HANDLE = 126,
            CTDOS_BOOTLOADER_DESC_HANDLE = 127,
        }


        /// <summary>
        /// Shares its service number 25 and much of its range with CTBEACON_V201, so a handle
        /// number alone does not say which device layout it comes from; the enum type carries that.
        /// </summary>
        public enum CTDRMNGR_V201
        {
            CTDRMNGR_SERVICE_HANDLE = 25,
            CTDRMNGR_DEVICE_BOOT_MODE_DECL_HANDLE = 26,
            CTDRMNGR_DEVICE_BOOT_MODE_CHAR_HANDLE = 27,
            CTDRMNGR_DEVICE_BOOT_MODE_DESC_HANDLE = 28,

            CTDRMNGR_DEVICE_RESET_TO_FACTORY_DEFAULTS_DECL_HANDLE = 29,
            CTDRMNGR_DEVICE_RESET_TO_FACTORY_DEFAULTS_CHAR_HANDLE = 30,
            CTDRMNGR_DEVICE_RESET_TO_FACTORY_DEFAULTS_DESC_HANDLE = 31,

            CTDRMNGR_ACCESS_MODE_DECL_HANDLE = 32,
            CTDRMNGR_ACCESS_MODE_CHAR_HANDLE = 33,
            CTDRMNGR_ACCESS_MODE_DESC_HANDLE = 34,

            CTDRMNGR_RELAIS_MODE_ZONE_1_DECL_HANDLE = 35,
            CTDRMNGR_RELAIS_MODE_ZONE_1_CHAR_HANDLE = 36,
            CTDRMNGR_RELAIS_MODE_ZONE_1_DESC_HANDLE = 37,

            CTDRMNGR_RELAIS_MODE_ZONE_2_DECL_HANDLE = 38,
            CTDRMNGR_RELAIS_MODE_ZONE_2_CHAR_HANDLE = 39,
            CTDRMNGR_RELAIS_MODE_ZONE_2_DESC_HANDLE = 40,

            CTDRMNGR_RELAIS_BEHAVIOUR_ZONE_1_DECL_HANDLE = 41,
            CTDRMNGR_RELAIS_BEHAVIOUR_ZONE_1_CHAR_HANDLE = 42,
            CTDRMNGR_RELAIS_BEHAVIOUR_ZONE_1_DESC_HANDLE = 43,

            CTDRMNGR_RELAIS_BEHAVIOUR_ZONE_2_DECL_HANDLE = 44,
            CTDRMNGR_RELAIS_BEHAVIOUR_ZONE_2_CHAR_HANDLE = 45,
            CTDRMNGR_RELAIS_BEHAVIOUR_ZONE_2_DESC_HANDLE = 46,

            CTDRMNGR_ZONE_1_BUZZER_MODE_DECL_HANDLE = 47,
            CTDRMNGR_ZONE_1_BUZZER_MODE_CHAR_HANDLE = 48,
            CTDRMNGR_ZONE_1_BUZZER_MODE_DESC_HANDLE = 49,

            CTDRMNGR_ZONE_2_BUZZER_MODE_DECL_HANDLE = 50,
            CTDRMNGR_ZONE_2_BUZZER_MODE_CHAR_HANDLE = 51,
            CTDRMNGR_ZONE_2_BUZZER_MODE_DESC_HANDLE = 52,

            CTDRMNGR_OVERRULE_BUZZER_MODE_DECL_HANDLE = 53,
            CTDRMNGR_OVERRULE_BUZZER_MODE_CHAR_HANDLE = 54,
            CTDRMNGR_OVERRULE_BUZZER_MODE_DESC_HANDLE = 55,

            CTDRMNGR_BLE_CONNECTION_INTERVAL_DECL_HANDLE = 56,
            CTDRMNGR_BLE_CONNECTION_INTERVAL_CHAR_HANDLE = 57,
            CTDRMNGR_BLE_CONNECTION_INTERVAL_DESC_HANDLE = 58,

            CTDRMNGR_RFID_BEACON_ID_DECL_HANDLE  = 59,
            CTDRMNGR_RFID_BEACON_ID_CHAR_HANDLE  = 60,
            CTDRMNGR_RFID_BEACON_ID_DESC_HANDLE  = 61,

            /// <summary>
            /// A second service handle splits this table, and the settings before it and the
            /// transmitter entries after it each keep the three-handle step.
            /// </summary>
            CTDRMNGR_TRANSMITTERS_SERVICE_HANDLE  = 62,

            /// <summary>
            /// Each transmitter has two triples, itself and its zone, so transmitter k starts at 63
            /// + 6 * (k - 1); for k = 4 that gives 81, as below.
            /// </summary>
            CTDRMNGR_TRANSMITTER_ONE_DECL_HANDLE = 63,
            CTDRMNGR_TRANSMITTER_ONE_CHAR_HANDLE = 64,
            CTDRMNGR_TRANSMITTER_ONE_DESC_HANDLE = 65,

            CTDRMNGR_TRANSMITTER_ONE_ZONE_DECL_HANDLE = 66,
            CTDRMNGR_TRANSMITTER_ONE_ZONE_CHAR_HANDLE = 67,
            CTDRMNGR_TRANSMITTER_ONE_ZONE_DESC_HANDLE = 68,
            
            CTDRMNGR_TRANSMITTER_TWO_DECL_HANDLE = 69,
            CTDRMNGR_TRANSMITTER_TWO_CHAR_HANDLE = 70,
            CTDRMNGR_TRANSMITTER_TWO_DESC_HANDLE = 71,

            CTDRMNGR_TRANSMITTER_TWO_ZONE_DECL_HANDLE = 72,
            CTDRMNGR_TRANSMITTER_TWO_ZONE_CHAR_HANDLE = 73,
            CTDRMNGR_TRANSMITTER_TWO_ZONE_DESC_HANDLE = 74,

            CTDRMNGR_TRANSMITTER_THREE_DECL_HANDLE = 75,
            CTDRMNGR_TRANSMITTER_THREE_CHAR_HANDLE = 76,
            CTDRMNGR_TRANSMITTER_THREE_DESC_HANDLE = 77,

            CTDRMNGR_TRANSMITTER_THREE_ZONE_DECL_HANDLE = 78,
            CTDRMNGR_TRANSMITTER_THREE_ZONE_CHAR_HANDLE = 79,
            CTDRMNGR_TRANSMITTER_THREE_ZONE_DESC_HANDLE = 80,

            CTDRMNGR_TRANSMITTER_FOUR_DECL_HANDLE = 81,
            CTDRMNGR_TRANSMITTER_FOUR_CHAR_HANDLE = 82,
            CTDRMNGR_TRANSMITTER_FOUR_DESC_HANDLE = 83,

            CTDRMNGR_TRANSMITTER_FOUR_ZONE_DECL_HANDLE = 84,
            CTDRMNGR_TRANSMITTER_FOUR_ZONE_CHAR_HANDLE = 85,
            CTDRMNGR_TRANSMITTER_FOUR_ZONE_DESC_HANDLE = 86,

            CTDRMNGR_TRANSMITTER_FIVE_DECL_HANDLE = 87,
            CTDRMNGR_TRANSMITTER_FIVE_CHAR_HANDLE = 88,
            CTDRMNGR_TRANSMITTER_FIVE_DESC_HANDLE = 89,

            CTDRMNGR_TRANSMITTER_FIVE_ZONE_DECL_HANDLE = 90,
            CTDRMNGR_TRANSMITTER_FIVE_ZONE_CHAR_HANDLE = 91,
            CTDRMNGR_TRANSMITTER_FIVE_ZONE_DESC_HANDLE = 92,

            CTDRMNGR_TRANSMITTER_SIX_DECL_HANDLE = 93,
            CTDRMNGR_TRANSMITTER_SIX_CHAR_HANDLE = 94,
            CTDRMNGR_TRANSMITTER_SIX_DESC_HANDLE = 95,

            CTDRMNGR_TRANSMITTER_SIX_ZONE_DECL_HANDLE = 96,
            CTDRMNGR_TRANSMITTER_SIX_ZONE_CHAR_HANDLE = 97,
            CTDRMNGR_TRANSMITTER_SIX_ZONE_DESC_HANDLE = 98,

            /// <summary>
            /// The transmitter six zone triple ends at 98 and nothing holds 99, so the bootloader
            /// triple starts at 100.
            /// </summary>
            CTDRMNGR_BOOTLOADER_DECL_HANDLE = 100,
            CTDRMNGR_BOOTLOADER_CHAR_HANDLE = 101,
            CTDRMNGR_BOOTLOADER_DESC_HANDLE = 102,
        }

        public enum CTDRMNGR_V201_DATA_INDEXES
        {
            CTDRMNGR_BOOT_MODE = 0,
        }

        /// <summary>
        /// No values are given, so members count from 0 in order of listing; reordering them
        /// changes their numbers.
        /// </summary>
        public enum CTDRMNGR_VERSIONS
        {
            CTDRMNGR_V201,
        }

        /// <summary>
        /// By implicit numbering CTBEACON_V201 is 0 and CTBCNDOS_V211 is 1.
        /// </summary>
        public enum CTBEACON_VERSIONS
        {
            CTBEACON_V201,
            CTBCNDOS_V211,
        }

        public enum CTDOS_VERSIONS
        {
            CTDOS_V130,
        }

        /// <summary>
        /// Describes one setting by its handles and value format. A default-constructed value has
        /// every handle at 0 and VISIBLE false, unlike anything the constructor builds.
        /// </summary>
        public struct CTxxxxxx_DATA_HANDLE_STRUCT
        {
            public bool VISIBLE;
            public ushort SRV;
            public ushort DECL;
            public ushort CHAR;
            /// <summary>
            /// The constructor always leaves CHARLONG and DESCLONG false; only code that assigns
            /// the fields directly can set them.
            /// </summary>
            public bool CHARLONG;
            public ushort DESC;
            public bool DESCLONG;
            /// <summary>
            /// Holds the presentation format code itself, so a DATA_FORMAT must be cast before it
            /// is stored here.
            /// </summary>
            public BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES FORMAT;

            /// <summary>
            /// The description descriptor sits one handle above the value, as for the bootloader
            /// characteristic. SRV is left 0 only by an empty entry, which ends a table.
            /// </summary>
            public CTxxxxxx_DATA_HANDLE_STRUCT(ushort handle, DATA_FORMAT format, string description)
            {
                // VISIBLE and SRV are fixed here rather than passed in, so every constructed entry
                // is visible and carries service 1, whatever table it is placed in.
                VISIBLE = true;
                SRV = 1;
                // In an unchecked context, handle 0 wraps DECL to 65535, and handle 65535 wraps
                // DESC to 0; the constructor accepts both.
                DECL = (ushort)(handle - 1);
                CHAR = handle;
                CHARLONG = false;
                DESC = (ushort)(handle + 1);
                DESCLONG = false;
                // This cast is exact only because each DATA_FORMAT member is defined as the number
                // of a BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES member, so FValue comes back
                // as CYBLE_CPFD_UINT8.
                FORMAT = (BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES)format;
            }
        }

        /// <summary>
        /// Value formats of the handle tables; FValue is a one-byte unsigned value.
        /// </summary>
        public enum DATA_FORMAT
        {
            /// <summary>
            /// Taking the number from the presentation format enum keeps the two enums aligned. A
            /// new member given its own literal would still cast, but possibly to a value with no
            /// name in that enum.
            /// </summary>
            FValue = (int)BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_UINT8,
        }
    }
}
