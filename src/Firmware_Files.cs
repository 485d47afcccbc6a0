/*
 * Holds, per device family, a fixed set of firmware version strings and firmware text loaded from
 * the project's embedded resources. Each class pairs a version string with a list of the same tag:
 * every list entry is one resource's text cut into its non-empty lines. All members are public
 * static and not readonly, so every reader shares one copy and any change made to them is seen
 * everywhere. The runtime fills each class's fields no later than the first access to any of its
 * static fields. So reading even one version string loads and splits every resource that class
 * lists.
 */
using System;
using System.Collections.Generic;

namespace FentaNo
{
    /// <summary>
    /// Has seven version/list pairs, V105 through V161. The V105–V130 lists hold one resource each
    /// and the V140–V161 lists hold three.
    /// </summary>
    class FirmwareCTBLE
    {
        /// <summary>
        /// Starts as null and is not readonly. Code reading it must handle null unless something
        /// assigns it first.
        /// </summary>
        public static Byte[] BOOTLOADER_KEY = null;
        /// <summary>
        /// Plain text, not a parsed version, so comparing two of these by string order is not
        /// numeric. For example, "4.1.60" sorts before "4.1.7" as text.
        /// </summary>
        public static String CTBLE_V161_latest_version = "6.1.60";
        public static String CTBLE_V150_latest_version = "5.1.57";
        public static String CTBLE_V140_latest_version = "4.1.60";
        public static String CTBLE_V130_latest_version = "3.6.7";
        public static String CTBLE_V120_latest_version = "3.5.5";
        public static String CTBLE_V110_latest_version = "3.4.20";
        public static String CTBLE_V105_latest_version = "3.3.5";

        /// <summary>
        /// Split cuts only where the exact Environment.NewLine sequence appears, and
        /// RemoveEmptyEntries drops blank lines. So a trailing newline adds no empty last element,
        /// array indices count only non-empty lines, and an empty resource gives a zero-length
        /// array.
        /// </summary>
        public static List<String[]> CTBLE_V130_latest_data = new List<String[]>()
        {
            Properties.Resources.CTBLE_HW1_3x_BL1_3_0_SW3_6_7.Split(new[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)
        };
        /// <summary>
        /// Pairs with CTBLE_V120_latest_version "3.5.5"; the resource name carries SW3_5_5.
        /// </summary>
        public static List<String[]> CTBLE_V120_latest_data = new List<String[]>()
        {
            Properties.Resources.CTBLE_HW1_1x_BL1_2_0_SW3_5_5.Split(new[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)
        };
        /// <summary>
        /// The resource name here lacks the HW/BL/SW pattern, but V3_4_20 still lines up with
        /// CTBLE_V110_latest_version "3.4.20".
        /// </summary>
        public static List<String[]> CTBLE_V110_latest_data = new List<String[]>()
        {
            Properties.Resources.CTBLE_V1_1_0_V3_4_20.Split(new[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)
        };
        /// <summary>
        /// One entry, the resource whose name ends in SW3_3_5, matching "3.3.5" above.
        /// </summary>
        public static List<String[]> CTBLE_V105_latest_data = new List<String[]>()
        {
            Properties.Resources.CTBLE_HW1_1_1_BL1_0_5_SW3_3_5.Split(new[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)
        };
        /// <summary>
        /// Entries keep the order written: index 0 is the CY8C4127LQI BL473 resource, 1 the
        /// CY8C4127LQI BL483, and 2 the CY8C4247LQI BL473. Reordering these lines changes what each
        /// index returns. The trailing comma is allowed in a collection initializer and adds no
        /// element.
        /// </summary>
        public static List<String[]> CTBLE_V161_latest_data = new List<String[]>()
        {
            Properties.Resources.CTBLE_CY8C4127LQI_BL473_HW2_0x_BL1_6_1.Split(new[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
            Properties.Resources.CTBLE_CY8C4127LQI_BL483_HW2_0x_BL1_6_1.Split(new[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
            Properties.Resources.CTBLE_CY8C4247LQI_BL473_HW2_0x_BL1_6_1.Split(new[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
        };
        /// <summary>
        /// Same three-entry layout and index order as the V161 list, using the HW1_6x resources.
        /// </summary>
        public static List<String[]> CTBLE_V150_latest_data = new List<String[]>()
        {
            Properties.Resources.CTBLE_CY8C4127LQI_BL473_HW1_6x_BL1_5_0.Split(new[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
            Properties.Resources.CTBLE_CY8C4127LQI_BL483_HW1_6x_BL1_5_0.Split(new[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
            Properties.Resources.CTBLE_CY8C4247LQI_BL473_HW1_6x_BL1_5_0.Split(new[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
        };
        /// <summary>
        /// Same index order again, using the HW1_5x resources.
        /// </summary>
        public static List<String[]> CTBLE_V140_latest_data = new List<String[]>()
        {
            Properties.Resources.CTBLE_CY8C4127LQI_BL473_HW1_5x_BL1_4_0.Split(new[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
            Properties.Resources.CTBLE_CY8C4127LQI_BL483_HW1_5x_BL1_4_0.Split(new[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
            Properties.Resources.CTBLE_CY8C4247LQI_BL473_HW1_5x_BL1_4_0.Split(new[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
        };
    }
    /// <summary>
    /// Same layout as FirmwareCTBLE but with five pairs, V120 through V161; there are no V110 or
    /// V105 members.
    /// </summary>
    class FirmwareLXBLE
    {
        /// <summary>
        /// Null and writable, like the key in each other class here.
        /// </summary>
        public static Byte[] BOOTLOADER_KEY = null;
        /// <summary>
        /// These version strings repeat the CTBLE values exactly, but they are separate fields, so
        /// changing one does not change the other.
        /// </summary>
        public static String LXBLE_V161_latest_version = "6.1.60";
        public static String LXBLE_V150_latest_version = "5.1.57";
        public static String LXBLE_V140_latest_version = "4.1.60";
        public static String LXBLE_V130_latest_version = "3.6.7";
        public static String LXBLE_V120_latest_version = "3.5.5";

        /// <summary>
        /// The one entry's name ends in SW3_6_7, matching LXBLE_V130_latest_version "3.6.7".
        /// </summary>
        public static List<String[]> LXBLE_V130_latest_data = new List<String[]>()
        {
            Properties.Resources.LXBLE_HW1_3x_BL1_3_0_SW3_6_7.Split(new[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)
        };
        /// <summary>
        /// Holds a single entry; the trailing comma does not add a second one.
        /// </summary>
        public static List<String[]> LXBLE_V120_latest_data = new List<String[]>()
        {
            Properties.Resources.LXBLE_HW1_1x_BL1_2_0_SW3_5_5.Split(new[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
        };
        /// <summary>
        /// Index 0 is CY8C4127LQI BL473, 1 is CY8C4127LQI BL483, and 2 is CY8C4247LQI BL473, the
        /// same order as the CTBLE lists.
        /// </summary>
        public static List<String[]> LXBLE_V161_latest_data = new List<String[]>()
        {
            Properties.Resources.LXBLE_CY8C4127LQI_BL473_HW2_0x_BL1_6_1.Split(new[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
            Properties.Resources.LXBLE_CY8C4127LQI_BL483_HW2_0x_BL1_6_1.Split(new[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
            Properties.Resources.LXBLE_CY8C4247LQI_BL473_HW2_0x_BL1_6_1.Split(new[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
        };
        public static List<String[]> LXBLE_V150_latest_data = new List<String[]>()
        {
            Properties.Resources.LXBLE_CY8C4127LQI_BL473_HW1_6x_BL1_5_0.Split(new[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
            Properties.Resources.LXBLE_CY8C4127LQI_BL483_HW1_6x_BL1_5_0.Split(new[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
            Properties.Resources.LXBLE_CY8C4247LQI_BL473_HW1_6x_BL1_5_0.Split(new[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
        };
        public static List<String[]> LXBLE_V140_latest_data = new List<String[]>()
        {
            Properties.Resources.LXBLE_CY8C4127LQI_BL473_HW1_5x_BL1_4_0.Split(new[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
            Properties.Resources.LXBLE_CY8C4127LQI_BL483_HW1_5x_BL1_4_0.Split(new[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
            Properties.Resources.LXBLE_CY8C4247LQI_BL473_HW1_5x_BL1_4_0.Split(new[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
        };
    }
    /// <summary>
    /// Mirrors FirmwareCTBLE member for member, with seven pairs from V105 to V161 and the same
    /// version strings, but reads resources under the SE868G2 prefix.
    /// </summary>
    class FirmwareSE868G2
    {
        /// <summary>
        /// Null and not readonly.
        /// </summary>
        public static Byte[] BOOTLOADER_KEY = null;
        public static String SE868G2_V161_latest_version = "6.1.60";
        public static String SE868G2_V150_latest_version = "5.1.57";
        public static String SE868G2_V140_latest_version = "4.1.60";
        public static String SE868G2_V130_latest_version = "3.6.7";
        public static String SE868G2_V120_latest_version = "3.5.5";
        public static String SE868G2_V110_latest_version = "3.4.20";
        public static String SE868G2_V105_latest_version = "3.3.5";

        /// <summary>
        /// Split into non-empty lines when the class is first touched, along with every other list
        /// in this class.
        /// </summary>
        public static List<String[]> SE868G2_V130_latest_data = new List<String[]>()
        {
            Properties.Resources.SE868G2_HW1_3x_BL1_3_0_SW3_6_7.Split(new[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)
        };
        public static List<String[]> SE868G2_V120_latest_data = new List<String[]>()
        {
            Properties.Resources.SE868G2_HW1_1x_BL1_2_0_SW3_5_5.Split(new[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)
        };
        /// <summary>
        /// As with CTBLE_V110, this resource name uses V1_1_0_V3_4_20 rather than the HW/BL/SW
        /// pattern; it still pairs with "3.4.20".
        /// </summary>
        public static List<String[]> SE868G2_V110_latest_data = new List<String[]>()
        {
            Properties.Resources.SE868G2_V1_1_0_V3_4_20.Split(new[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)
        };
        public static List<String[]> SE868G2_V105_latest_data = new List<String[]>()
        {
            Properties.Resources.SE868G2_HW1_1_1_BL1_0_5_SW3_3_5.Split(new[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)
        };
        /// <summary>
        /// Three entries in the fixed CY8C4127LQI BL473, CY8C4127LQI BL483, CY8C4247LQI BL473
        /// order.
        /// </summary>
        public static List<String[]> SE868G2_V161_latest_data = new List<String[]>()
        {
            Properties.Resources.SE868G2_CY8C4127LQI_BL473_HW2_0x_BL1_6_1.Split(new[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
            Properties.Resources.SE868G2_CY8C4127LQI_BL483_HW2_0x_BL1_6_1.Split(new[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
            Properties.Resources.SE868G2_CY8C4247LQI_BL473_HW2_0x_BL1_6_1.Split(new[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
        };
        public static List<String[]> SE868G2_V150_latest_data = new List<String[]>()
        {
            Properties.Resources.SE868G2_CY8C4127LQI_BL473_HW1_6x_BL1_5_0.Split(new[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
            Properties.Resources.SE868G2_CY8C4127LQI_BL483_HW1_6x_BL1_5_0.Split(new[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
            Properties.Resources.SE868G2_CY8C4247LQI_BL473_HW1_6x_BL1_5_0.Split(new[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
        };
        public static List<String[]> SE868G2_V140_latest_data = new List<String[]>()
        {
            Properties.Resources.SE868G2_CY8C4127LQI_BL473_HW1_5x_BL1_4_0.Split(new[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
            Properties.Resources.SE868G2_CY8C4127LQI_BL483_HW1_5x_BL1_4_0.Split(new[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
            Properties.Resources.SE868G2_CY8C4247LQI_BL473_HW1_5x_BL1_4_0.Split(new[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
        };
    }
    /// <summary>
    /// Has only one pair, V161, holding three resources in the same index order as the V161 lists
    /// above.
    /// </summary>
    class FirmwareSE868BLE
    {
        /// <summary>
        /// Null here and never set within this class.
        /// </summary>
        public static Byte[] BOOTLOADER_KEY = null;
        public static String SE868BLE_V161_latest_version = "6.1.60";
        /// <summary>
        /// Touching SE868BLE_V161_latest_version also triggers the split of all three resources
        /// listed here.
        /// </summary>
        public static List<String[]> SE868BLE_V161_latest_data = new List<String[]>()
        {
            Properties.Resources.SE868BLE_CY8C4127LQI_BL473_HW2_0x_BL1_6_1.Split(new[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
            Properties.Resources.SE868BLE_CY8C4127LQI_BL483_HW2_0x_BL1_6_1.Split(new[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
            Properties.Resources.SE868BLE_CY8C4247LQI_BL473_HW2_0x_BL1_6_1.Split(new[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
        };
    }
    /// <summary>
    /// Has only one pair, V150, with version "5.1.57" and the HW1_6x resource set.
    /// </summary>
    class FirmwareIN868BLE
    {
        public static Byte[] BOOTLOADER_KEY = null;
        public static String IN868BLE_V150_latest_version = "5.1.57";
        /// <summary>
        /// Index 0 is CY8C4127LQI BL473, 1 is CY8C4127LQI BL483, and 2 is CY8C4247LQI BL473.
        /// </summary>
        public static List<String[]> IN868BLE_V150_latest_data = new List<String[]>()
        {
            Properties.Resources.IN868BLE_CY8C4127LQI_BL473_HW1_6x_BL1_5_0.Split(new[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
            Properties.Resources.IN868BLE_CY8C4127LQI_BL483_HW1_6x_BL1_5_0.Split(new[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
            Properties.Resources.IN868BLE_CY8C4247LQI_BL473_HW1_6x_BL1_5_0.Split(new[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
        };
    }
    /// <summary>
    /// Has one V140 pair using the IN868KFB-prefixed HW1_5x resources, in the same three-entry
    /// order.
    /// </summary>
    class FirmwareIN868KFB
    {
        public static Byte[] BOOTLOADER_KEY = null;
        public static String IN868KFB_V140_latest_version = "4.1.60";
        public static List<String[]> IN868KFB_V140_latest_data = new List<String[]>()
        {
            Properties.Resources.IN868KFB_CY8C4127LQI_BL473_HW1_5x_BL1_4_0.Split(new[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
            Properties.Resources.IN868KFB_CY8C4127LQI_BL483_HW1_5x_BL1_4_0.Split(new[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
            Properties.Resources.IN868KFB_CY8C4247LQI_BL473_HW1_5x_BL1_4_0.Split(new[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
        };
    }
    /// <summary>
    /// Has one V140 pair; it matches FirmwareIN868KFB in shape but reads the IN868OEM resources.
    /// </summary>
    class FirmwareIN868OEM
    {
        public static Byte[] BOOTLOADER_KEY = null;
        public static String IN868OEM_V140_latest_version = "4.1.60";
        public static List<String[]> IN868OEM_V140_latest_data = new List<String[]>()
        {
            Properties.Resources.IN868OEM_CY8C4127LQI_BL473_HW1_5x_BL1_4_0.Split(new[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
            Properties.Resources.IN868OEM_CY8C4127LQI_BL483_HW1_5x_BL1_4_0.Split(new[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
            Properties.Resources.IN868OEM_CY8C4247LQI_BL473_HW1_5x_BL1_4_0.Split(new[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
        };
    }
    /// <summary>
    /// Has one V140 pair over the IN868OWR resources, again three entries in the fixed chip/BL
    /// order.
    /// </summary>
    class FirmwareIN868OWR
    {
        public static Byte[] BOOTLOADER_KEY = null;
        public static String IN868OWR_V140_latest_version = "4.1.60";
        public static List<String[]> IN868OWR_V140_latest_data = new List<String[]>()
        {
            Properties.Resources.IN868OWR_CY8C4127LQI_BL473_HW1_5x_BL1_4_0.Split(new[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
            Properties.Resources.IN868OWR_CY8C4127LQI_BL483_HW1_5x_BL1_4_0.Split(new[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
            Properties.Resources.IN868OWR_CY8C4247LQI_BL473_HW1_5x_BL1_4_0.Split(new[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
        };
    }
    /// <summary>
    /// Has one pair whose tag is V162 rather than V161, with version "6.2.57" and resources named
    /// BL1_6_2.
    /// </summary>
    class FirmwareCTALERT
    {
        public static Byte[] BOOTLOADER_KEY = null;
        /// <summary>
        /// The only version string in this file under a V162 tag. Its list keeps the same
        /// three-entry index order as the others.
        /// </summary>
        public static String CTALERT_V162_latest_version = "6.2.57";
        public static List<String[]> CTALERT_V162_latest_data = new List<String[]>()
        {
            Properties.Resources.CTALERT_CY8C4127LQI_BL473_HW2_0x_BL1_6_2.Split(new[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
            Properties.Resources.CTALERT_CY8C4127LQI_BL483_HW2_0x_BL1_6_2.Split(new[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
            Properties.Resources.CTALERT_CY8C4247LQI_BL473_HW2_0x_BL1_6_2.Split(new[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries),
        };
    }
}
