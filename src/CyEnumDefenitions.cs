/*
 * Holds static lookup tables for several device families: for each, a model-name list read from a
 * comma-separated resource string and a two-dimensional array of entries pairing a hex code, a
 * DATA_FORMAT and a text label. A set of boot-mode codes is also defined as strings. The tables
 * are built when the class is first used, and nothing here reads or changes them.
 */
using System.Collections.Generic;
using System.Linq;
using FentaNo.Properties;

namespace FentaNo
{
    public partial class CyEnumDefenitions
    {
        public const int STRING_LENGTH = 8;

        /// <summary>
        /// Split does not trim or drop blanks, so "A, B" gives "A" and " B", and an empty resource
        /// gives one empty string; the list is public and not readonly, so callers can change it.
        /// </summary>
        public static List<string> CT868BLE_MODEL_NAME = Resources.CT868BLE_MODEL_NAME.Split(',').ToList<string>();
        /// <summary>
        /// The boot modes are string codes, so they must be compared as text; "99" does not sort
        /// numerically among the others.
        /// </summary>
        public const string BLE_BOOTMODE_NORMAL = "0";
        public const string BLE_BOOTMODE_TRANSPORT = "1";
        public const string BLE_BOOTMODE_FIRMWARE = "2";
        public const string BLE_BOOTMODE_RECOVERY = "99";

        /// <summary>
        /// Each array has exactly one row, so GetLength(0) is 1 and the entries sit along the
        /// second index; here GetLength(1) is 3.
        /// </summary>
        public static readonly CTxxxxxx_DATA_HANDLE_STRUCT[,] CT868BLE_DATA_ARRAY =
        {
            { new CTxxxxxx_DATA_HANDLE_STRUCT (0x000E, DATA_FORMAT.FValue, "Read Device Info"),
              new CTxxxxxx_DATA_HANDLE_STRUCT(0x0010, DATA_FORMAT.FValue, "Read Battery Type"),
              new CTxxxxxx_DATA_HANDLE_STRUCT(0x0012, DATA_FORMAT.FValue, "Write Device Type") }
        };

        public static List<string> CTBEACON_MODEL_NAME = Resources.CTBEACON_MODEL_NAME.Split(',').ToList<string>();
        /// <summary>
        /// This row holds four entries, so GetLength(1) is 4 here; loops over these arrays should
        /// use that length rather than a fixed count.
        /// </summary>
        public static readonly CTxxxxxx_DATA_HANDLE_STRUCT[,] CTBEACON_DATA_ARRAY =
        {
            { new CTxxxxxx_DATA_HANDLE_STRUCT (0x0017, DATA_FORMAT.FValue, "Read Device Info"),
              new CTxxxxxx_DATA_HANDLE_STRUCT (0x0019, DATA_FORMAT.FValue, "Read/ Write Battery Type"),
              new CTxxxxxx_DATA_HANDLE_STRUCT (0x002A, DATA_FORMAT.FValue, "Read/ Write RFID Function Mask"),
              new CTxxxxxx_DATA_HANDLE_STRUCT (0x003F, DATA_FORMAT.FValue, "Read/ Write RFID Range") }
        };

        public static List<string> CTDOS_MODEL_NAME = Resources.CTDOS_MODEL_NAME.Split(',').ToList<string>();
        public static readonly CTxxxxxx_DATA_HANDLE_STRUCT[,] CTWUT_DATA_ARRAY =
        {
            { new CTxxxxxx_DATA_HANDLE_STRUCT (0x0017, DATA_FORMAT.FValue, "Read Device Info"),
              new CTxxxxxx_DATA_HANDLE_STRUCT (0x0019, DATA_FORMAT.FValue, "Read Battery Type") }
        };

        public static List<string> CTDRMNGR_MODEL_NAME = Resources.CTDRMNGR_MODEL_NAME.Split(',').ToList<string>();
        public static readonly CTxxxxxx_DATA_HANDLE_STRUCT[,] CTDRMNGR_DATA_ARRAY =
        { 
            { new CTxxxxxx_DATA_HANDLE_STRUCT (0x000E, DATA_FORMAT.FValue, "Read Device Info"),
              new CTxxxxxx_DATA_HANDLE_STRUCT(0x0010, DATA_FORMAT.FValue, "Read Battery Type"),
              new CTxxxxxx_DATA_HANDLE_STRUCT(0x0012, DATA_FORMAT.FValue, "Read/Write Device Type") }
        };
    }
}
