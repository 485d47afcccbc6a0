/*
 * Holds static tables of firmware images and their version strings, one class per device family,
 * for other code to choose an image from. Each image is a text resource split into lines, so one
 * image is a string array and the images of one version form a List of such arrays. Where a list
 * holds three arrays, each index lines up with the chip name at the same index in
 * FirmwareChipTypes, so one index picks the image for one chip. Some families also carry a
 * bootloader key, which is either a six-byte array or null. Every field is public, static and
 * writable, so the tables are shared across the process and any caller can replace or alter them.
 */
using FentaNo.Properties;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Windows.Forms;

namespace FentaNo
{
    // BLE firmware
    class FirmwareCTBCNDOS
    {
        /// <summary>
        /// Six-byte key kept beside this family's images; as a public static mutable array, a byte
        /// changed by one caller is seen by every later reader of the field.
        /// </summary>
        public static byte[] BOOTLOADER_KEY = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        /// <summary>
        /// Version of the images in the list below, held as text and not parsed or checked anywhere
        /// in this class.
        /// </summary>
        public static string CTBCNDOS_V211_latest_version = "1.1.10";
        /// <summary>
        /// Three images in chip order: index 0, 1 and 2 match the first, second and third name in
        /// PSOC4_CHIP_TYPES. Each resource is split on Environment.NewLine with empty entries
        /// removed, so a text "A\r\nB\r\n\r\n" read on Windows becomes {"A", "B"}. A resource whose
        /// lines end in a bare "\n" would not be split at those breaks and would arrive as one long
        /// element.
        /// </summary>
        public static List<string[]> CTBCNDOS_V211_latest_data = new List<string[]>{
                    Resources.CTBCNDOS_CY8C4127LQI_BL473_HW1_3_0_BL2_1_1.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
                    Resources.CTBCNDOS_CY8C4127LQI_BL483_HW1_3_0_BL2_1_1.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
                    Resources.CTBCNDOS_CY8C4247LQI_BL473_HW1_3_0_BL2_1_1.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)};
    }
    /// <summary>
    /// Same layout as FirmwareCTBCNDOS: a key, one version and three images in chip order. The two
    /// classes share no fields, so changing one leaves the other untouched.
    /// </summary>
    class FirmwareINBCNDOS
    {
        /// <summary>
        /// A separate array instance from FirmwareCTBCNDOS.BOOTLOADER_KEY, because each array
        /// initializer creates a new array, so writing into one key does not change the other.
        /// </summary>
        public static byte[] BOOTLOADER_KEY = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        /// <summary>
        /// Version text for INBCNDOS_V211_latest_data; it is kept separately from the CTBCNDOS
        /// version string and must be updated on its own.
        /// </summary>
        public static string INBCNDOS_V211_latest_version = "1.1.10";
        /// <summary>
        /// Three images, indexed in the same chip order as PSOC4_CHIP_TYPES and split into lines
        /// the same way as the CTBCNDOS list.
        /// </summary>
        public static List<string[]> INBCNDOS_V211_latest_data = new List<string[]>{
                    Resources.INBCNDOS_CY8C4127LQI_BL473_HW1_3_0_BL2_1_1.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
                    Resources.INBCNDOS_CY8C4127LQI_BL483_HW1_3_0_BL2_1_1.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
                    Resources.INBCNDOS_CY8C4247LQI_BL473_HW1_3_0_BL2_1_1.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)};
    }
    /// <summary>
    /// Family with nine versions, each pairing a version string with its own image list, and a null
    /// key. All static initializers of a type run together when the type is initialized, so the
    /// first read of any field here splits every resource in the class, including those of versions
    /// the caller never uses.
    /// </summary>
    class FirmwareCT868BLE
    {
        /// <summary>
        /// Null rather than an empty array, so code reading this key has to test for null before it
        /// touches its length or bytes.
        /// </summary>
        public static byte[] BOOTLOADER_KEY = null;
        /// <summary>
        /// Each version string is paired with the list whose field name carries the same V suffix.
        /// The pairing comes from the names, not from the order of declaration.
        /// </summary>
        public static string CT868BLE_V161_latest_version = "6.1.60";
        public static string CT868BLE_V150_latest_version = "5.1.57";
        public static string CT868BLE_V140_latest_version = "4.1.60";
        public static string CT868BLE_V130_latest_version = "3.6.7";
        public static string CT868BLE_V120_latest_version = "3.5.5";
        public static string CT868BLE_V110_latest_version = "3.4.20";
        public static string CT868BLE_V105_latest_version = "3.3.5";
        public static string CT868BLE_V104_latest_version = "3.2.2";
        public static string CT868BLE_V103_latest_version = "3.1.6";

        /// <summary>
        /// The lists from V130 down to V103 each hold a single image with no chip variants, so only
        /// index 0 is valid in them.
        /// </summary>
        public static List<string[]> CT868BLE_V130_latest_data = new List<string[]>{
                                                    Resources.CT868BLE_HW1_3x_BL1_3_0_SW3_6_7.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)};

        public static List<string[]> CT868BLE_V120_latest_data = new List<string[]>{
                                                    Resources.CT868BLE_HW1_1x_BL1_2_0_SW3_5_5.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)};

        public static List<string[]> CT868BLE_V110_latest_data = new List<string[]>{
                                                    Resources.CT868BLE_V1_1_0_V3_4_20.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)};

        public static List<string[]> CT868BLE_V105_latest_data = new List<string[]>{
                                                    Resources.CT868BLE_HW1_1_1_BL1_0_5_SW3_3_5.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)};

        public static List<string[]> CT868BLE_V104_latest_data = new List<string[]>{
                                                    Resources.CT868BLE_HW1_1_1_BL1_0_4_SW3_2_2.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)};

        public static List<string[]> CT868BLE_V103_latest_data = new List<string[]>{
                                                    Resources.CT868BLE_HW1_1_1_BL1_0_3_SW3_1_6.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)};

        /// <summary>
        /// V161, V150 and V140 each hold three images in chip order. An index taken from
        /// PSOC4_CHIP_TYPES is valid for these lists, but not for the single-image lists above.
        /// </summary>
        public static List<string[]> CT868BLE_V161_latest_data = new List<string[]>{
                                                    Resources.CT868BLE_CY8C4127LQI_BL473_HW2_0x_BL1_6_1.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
                                                    Resources.CT868BLE_CY8C4127LQI_BL483_HW2_0x_BL1_6_1.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
                                                    Resources.CT868BLE_CY8C4247LQI_BL473_HW2_0x_BL1_6_1.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)};
        public static List<string[]> CT868BLE_V150_latest_data = new List<string[]>{
                                                    Resources.CT868BLE_CY8C4127LQI_BL473_HW1_6x_BL1_5_0.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
                                                    Resources.CT868BLE_CY8C4127LQI_BL483_HW1_6x_BL1_5_0.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
                                                    Resources.CT868BLE_CY8C4247LQI_BL473_HW1_6x_BL1_5_0.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)};
        public static List<string[]> CT868BLE_V140_latest_data = new List<string[]>{
                                                    Resources.CT868BLE_CY8C4127LQI_BL473_HW1_5x_BL1_4_0.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
                                                    Resources.CT868BLE_CY8C4127LQI_BL483_HW1_5x_BL1_4_0.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
                                                    Resources.CT868BLE_CY8C4247LQI_BL473_HW1_5x_BL1_4_0.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)};
    }

    /// <summary>
    /// Same scheme as FirmwareCT868BLE, but it stops at V105. It has seven versions and seven
    /// lists, with no V104 or V103 fields, so code that looks up those suffixes in this class finds
    /// nothing.
    /// </summary>
    class FirmwareCT868G1
    {
        /// <summary>
        /// Null key, as in the other CT868 classes, so callers must handle null here as well.
        /// </summary>
        public static byte[] BOOTLOADER_KEY = null;
        public static string CT868G1_V161_latest_version = "6.1.60";
        public static string CT868G1_V150_latest_version = "5.1.57";
        public static string CT868G1_V140_latest_version = "4.1.60";
        public static string CT868G1_V130_latest_version = "3.6.7";
        public static string CT868G1_V120_latest_version = "3.5.5";
        public static string CT868G1_V110_latest_version = "3.4.20";
        public static string CT868G1_V105_latest_version = "3.3.5";

        /// <summary>
        /// The lists from V130 to V105 each carry one image, and only index 0 is valid.
        /// </summary>
        public static List<string[]> CT868G1_V130_latest_data = new List<string[]>{
                                                    Resources.CT868G1_HW1_3x_BL1_3_0_SW3_6_7.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)};

        public static List<string[]> CT868G1_V120_latest_data = new List<string[]>{
                                                    Resources.CT868G1_HW1_1x_BL1_2_0_SW3_5_5.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)};

        public static List<string[]> CT868G1_V110_latest_data = new List<string[]>{
                                                    Resources.CT868G1_V1_1_0_V3_4_20.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)};

        public static List<string[]> CT868G1_V105_latest_data = new List<string[]>{
                                                    Resources.CT868G1_HW1_1_1_BL1_0_5_SW3_3_5.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)};

        /// <summary>
        /// V161, V150 and V140 carry three images each, in the order of PSOC4_CHIP_TYPES.
        /// </summary>
        public static List<string[]> CT868G1_V161_latest_data = new List<string[]>{
                                                    Resources.CT868G1_CY8C4127LQI_BL473_HW2_0x_BL1_6_1.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
                                                    Resources.CT868G1_CY8C4127LQI_BL483_HW2_0x_BL1_6_1.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
                                                    Resources.CT868G1_CY8C4247LQI_BL473_HW2_0x_BL1_6_1.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)};
        public static List<string[]> CT868G1_V150_latest_data = new List<string[]>{
                                                    Resources.CT868G1_CY8C4127LQI_BL473_HW1_6x_BL1_5_0.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
                                                    Resources.CT868G1_CY8C4127LQI_BL483_HW1_6x_BL1_5_0.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
                                                    Resources.CT868G1_CY8C4247LQI_BL473_HW1_6x_BL1_5_0.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)};
        public static List<string[]> CT868G1_V140_latest_data = new List<string[]>{
                                                    Resources.CT868G1_CY8C4127LQI_BL473_HW1_5x_BL1_4_0.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
                                                    Resources.CT868G1_CY8C4127LQI_BL483_HW1_5x_BL1_4_0.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
                                                    Resources.CT868G1_CY8C4247LQI_BL473_HW1_5x_BL1_4_0.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)};
    }
    /// <summary>
    /// Mirrors FirmwareCT868G1 field for field, but uses its own resources. The version strings are
    /// copied rather than shared, so a version change has to be written into each class that
    /// carries that version.
    /// </summary>
    class FirmwareCT868G2
    {
        /// <summary>
        /// Null key; this type provides no byte array for callers to send.
        /// </summary>
        public static byte[] BOOTLOADER_KEY = null;
        public static string CT868G2_V161_latest_version = "6.1.60";
        public static string CT868G2_V150_latest_version = "5.1.57";
        public static string CT868G2_V140_latest_version = "4.1.60";
        public static string CT868G2_V130_latest_version = "3.6.7";
        public static string CT868G2_V120_latest_version = "3.5.5";
        public static string CT868G2_V110_latest_version = "3.4.20";
        public static string CT868G2_V105_latest_version = "3.3.5";

        /// <summary>
        /// Single-image lists from V130 to V105, where only index 0 is valid.
        /// </summary>
        public static List<string[]> CT868G2_V130_latest_data = new List<string[]>{
                                                    Resources.CT868G2_HW1_3x_BL1_3_0_SW3_6_7.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)};

        public static List<string[]> CT868G2_V120_latest_data = new List<string[]>{
                                                    Resources.CT868G2_HW1_1x_BL1_2_0_SW3_5_5.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)};

        public static List<string[]> CT868G2_V110_latest_data = new List<string[]>{
                                                    Resources.CT868G2_V1_1_0_V3_4_20.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)};

        public static List<string[]> CT868G2_V105_latest_data = new List<string[]>{
                                                    Resources.CT868G2_HW1_1_1_BL1_0_5_SW3_3_5.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)};

        /// <summary>
        /// Three-image lists in chip order for V161, V150 and V140.
        /// </summary>
        public static List<string[]> CT868G2_V161_latest_data = new List<string[]>{
                                                    Resources.CT868G2_CY8C4127LQI_BL473_HW2_0x_BL1_6_1.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
                                                    Resources.CT868G2_CY8C4127LQI_BL483_HW2_0x_BL1_6_1.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
                                                    Resources.CT868G2_CY8C4247LQI_BL473_HW2_0x_BL1_6_1.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)};
        public static List<string[]> CT868G2_V150_latest_data = new List<string[]>{
                                                    Resources.CT868G2_CY8C4127LQI_BL473_HW1_6x_BL1_5_0.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
                                                    Resources.CT868G2_CY8C4127LQI_BL483_HW1_6x_BL1_5_0.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
                                                    Resources.CT868G2_CY8C4247LQI_BL473_HW1_6x_BL1_5_0.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)};
        public static List<string[]> CT868G2_V140_latest_data = new List<string[]>{
                                                    Resources.CT868G2_CY8C4127LQI_BL473_HW1_5x_BL1_4_0.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
                                                    Resources.CT868G2_CY8C4127LQI_BL483_HW1_5x_BL1_4_0.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
                                                    Resources.CT868G2_CY8C4247LQI_BL473_HW1_5x_BL1_4_0.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)};
    }
    /// <summary>
    /// Only two versions, V150 and V140, each with a null key beside it.
    /// </summary>
    class FirmwareCT868OEM
    {
        public static byte[] BOOTLOADER_KEY = null;
        public static string CT868OEM_V150_latest_version = "5.1.57";
        public static string CT868OEM_V140_latest_version = "4.1.60";

        /// <summary>
        /// Holds two images, for the first two chip names only. With three chip names in
        /// PSOC4_CHIP_TYPES, index 2 is out of range for this list but valid for the V140 list
        /// below.
        /// </summary>
        public static List<string[]> CT868OEM_V150_latest_data = new List<string[]>{
                                                    Resources.CT868OEM_CY8C4127LQI_BL473_HW1_6x_BL1_5_0.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
                                                    Resources.CT868OEM_CY8C4127LQI_BL483_HW1_6x_BL1_5_0.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)};
        /// <summary>
        /// Three images in chip order, so every index from PSOC4_CHIP_TYPES is valid here.
        /// </summary>
        public static List<string[]> CT868OEM_V140_latest_data = new List<string[]>{
                                                    Resources.CT868OEM_CY8C4127LQI_BL473_HW1_5x_BL1_4_0.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
                                                    Resources.CT868OEM_CY8C4127LQI_BL483_HW1_5x_BL1_4_0.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
                                                    Resources.CT868OEM_CY8C4247LQI_BL473_HW1_5x_BL1_4_0.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)};
    }
    /// <summary>
    /// A single version, V140, with three images in chip order and a null key.
    /// </summary>
    class FirmwareCT868KFB
    {
        public static byte[] BOOTLOADER_KEY = null;
        public static string CT868KFB_V140_latest_version = "4.1.60";

        /// <summary>
        /// Built from this family's own resources at type initialization, in the same chip order
        /// used by the other three-image lists.
        /// </summary>
        public static List<string[]> CT868KFB_V140_latest_data = new List<string[]>{
                                                    Resources.CT868KFB_CY8C4127LQI_BL473_HW1_5x_BL1_4_0.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
                                                    Resources.CT868KFB_CY8C4127LQI_BL483_HW1_5x_BL1_4_0.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
                                                    Resources.CT868KFB_CY8C4247LQI_BL473_HW1_5x_BL1_4_0.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)};
    }
    /// <summary>
    /// A single version, V140, laid out like FirmwareCT868KFB but built from separate resources.
    /// </summary>
    class FirmwareCT868OWR
    {
        public static byte[] BOOTLOADER_KEY = null;
        public static string CT868OWR_V140_latest_version = "4.1.60";

        /// <summary>
        /// Three images in chip order, split into lines the same way as every other list here.
        /// </summary>
        public static List<string[]> CT868OWR_V140_latest_data = new List<string[]>{
                                                    Resources.CT868OWR_CY8C4127LQI_BL473_HW1_5x_BL1_4_0.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
                                                    Resources.CT868OWR_CY8C4127LQI_BL483_HW1_5x_BL1_4_0.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
                                                    Resources.CT868OWR_CY8C4247LQI_BL473_HW1_5x_BL1_4_0.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)};
    }
    /// <summary>
    /// Beacon images for bootloader 2.0.1, in the three-variant order of the CTBCNDOS family.
    /// </summary>
    class FirmwareCTBEACON
    {
        /// <summary>
        /// Its own six-byte array instance, not shared with the CTBCNDOS or INBCNDOS keys, so
        /// changing it affects only readers of this field.
        /// </summary>
        public static byte[] BOOTLOADER_KEY = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        /// <summary>
        /// Version text for the list below, unrelated to the CTBCNDOS version strings.
        /// </summary>
        public static string CTBEACON_V201_latest_version = "1.0.12";
        /// <summary>
        /// Three images, index 0 to 2 matching PSOC4_CHIP_TYPES.
        /// </summary>
        public static List<string[]> CTBEACON_V201_latest_data = new List<string[]>{
                    Resources.CTBEACON_CY8C4127LQI_BL473_HW1_3_0_BL2_0_1.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
                    Resources.CTBEACON_CY8C4127LQI_BL483_HW1_3_0_BL2_0_1.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
                    Resources.CTBEACON_CY8C4247LQI_BL473_HW1_3_0_BL2_0_1.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)};
    }
    /// <summary>
    /// Same shape as FirmwareCTBEACON: a key, one version and three images in chip order, all drawn
    /// from separate resources.
    /// </summary>
    class FirmwareINBEACON
    {
        /// <summary>
        /// A separate mutable key array owned by this type.
        /// </summary>
        public static byte[] BOOTLOADER_KEY = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        public static string INBEACON_V201_latest_version = "1.0.12";
        /// <summary>
        /// Three images in chip order, built when the type is first initialized.
        /// </summary>
        public static List<string[]> INBEACON_V201_latest_data = new List<string[]>{
                    Resources.INBEACON_CY8C4127LQI_BL473_HW1_3_0_BL2_0_1.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
                    Resources.INBEACON_CY8C4127LQI_BL483_HW1_3_0_BL2_0_1.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
                    Resources.INBEACON_CY8C4247LQI_BL473_HW1_3_0_BL2_0_1.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)};
    }
    /// <summary>
    /// Door manager images for bootloader 2.0.1; the INDRMNGR family sends this key too.
    /// </summary>
    class FirmwareCTDRMNGR
    {
        /// <summary>
        /// A mutable public key array; anything that reassigns or edits it changes what every
        /// reader of this field sees.
        /// </summary>
        public static byte[] BOOTLOADER_KEY = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        /// <summary>
        /// Version text for CTDRMNGR_V201_latest_data.
        /// </summary>
        public static string CTDRMNGR_V201_latest_version = "1.0.6";
        /// <summary>
        /// Three images in chip order, loaded from resources whose names differ from the class
        /// name's prefix.
        /// </summary>
        public static List<string[]> CTDRMNGR_V201_latest_data = new List<string[]>{
                    Resources.CTDOS_DOORMANAGER_CY8C4127LQI_BL473_HW1_2_0_BL2_0_1.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
                    Resources.CTDOS_DOORMANAGER_CY8C4127LQI_BL483_HW1_2_0_BL2_0_1.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
                    Resources.CTDOS_DOORMANAGER_CY8C4247LQI_BL473_HW1_2_0_BL2_0_1.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)};
    }
    /// <summary>
    /// Holds a version and three images in chip order but declares no BOOTLOADER_KEY field of its
    /// own, unlike FirmwareCTDRMNGR.
    /// </summary>
    class FirmwareINDRMNGR
    {
        public static string INDRMNGR_V201_latest_version = "1.0.6";
        /// <summary>
        /// Three images in chip order, from resources separate from the CTDRMNGR ones.
        /// </summary>
        public static List<string[]> INDRMNGR_V201_latest_data = new List<string[]>{
                    Resources.INDOS_DOORMANAGER_CY8C4127LQI_BL473_HW1_2_0_BL2_0_1.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
                    Resources.INDOS_DOORMANAGER_CY8C4127LQI_BL483_HW1_2_0_BL2_0_1.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
                    Resources.INDOS_DOORMANAGER_CY8C4247LQI_BL473_HW1_2_0_BL2_0_1.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)};
    }
    /// <summary>
    /// CTDOS family at bootloader 1.3.0; CTDOS000 devices get the receiver/repeater image.
    /// </summary>
    class FirmwareCTDOS
    {
        /// <summary>
        /// The list field below has a different prefix from this version field, so code that pairs
        /// fields by a shared name prefix would not match these two.
        /// </summary>
        public static string CTDOS_V130_latest_version = "1.3.7";
        /// <summary>
        /// Three images in chip order; index i belongs to the chip named at index i in
        /// PSOC4_CHIP_TYPES.
        /// </summary>
        public static List<string[]> CTRECWRP_V130_latest_data = new List<string[]>{
                    Resources.CTDOS_RECEIVER_WRP_CY8C4127LQI_BL473_HW1_2_0_BL1_3_0.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
                    Resources.CTDOS_RECEIVER_WRP_CY8C4127LQI_BL483_HW1_2_0_BL1_3_0.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
                    Resources.CTDOS_RECEIVER_WRP_CY8C4247LQI_BL473_HW1_2_0_BL1_3_0.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)};
    }
    /// <summary>
    /// Chip names in the order of the three-image lists.
    /// </summary>
    class FirmwareChipTypes
    {
        /// <summary>
        /// The order of these names is what gives meaning to every three-image list above: index i
        /// here names the chip whose image sits at index i in those lists. Inserting or reordering
        /// a name shifts that match for every family at once, and a fourth name would have no image
        /// in any list.
        /// </summary>
        public static string[] PSOC4_CHIP_TYPES = { "CY8C4127LQI-BL473", "CY8C4127LQI-BL483", "CY8C4247LQI-BL473" };
    }
}
