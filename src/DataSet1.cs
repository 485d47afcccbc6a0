/*
 * Holds device settings in one in-memory table of five columns: a ushort handle, a string value, a
 * description, a ushort format and a version string. The nested table overrides NewRowFromBuilder,
 * GetRowType and CreateInstance, so NewRow yields tbl_CurrentDeviceConfigurationRow objects and
 * Clone yields this table type. The row class then reads and writes each cell by its column name.
 */
using System;
using System.Data;

namespace FentaNo
{
    /// <summary>
    /// Typed DataSet behind the configuration grid: one table of device settings.
    /// </summary>
    public class DataSet1 : DataSet
    {
        public DataSet1()
        {
            DataSetName = "DataSet1";
            tbl_CurrentDeviceConfiguration = new tbl_CurrentDeviceConfigurationDataTable();
            Tables.Add(tbl_CurrentDeviceConfiguration);
        }

        public tbl_CurrentDeviceConfigurationDataTable tbl_CurrentDeviceConfiguration { get; }

        public class tbl_CurrentDeviceConfigurationDataTable : DataTable
        {
            public tbl_CurrentDeviceConfigurationDataTable()
            {
                TableName = "tbl_CurrentDeviceConfiguration";
                Columns.Add("Handle", typeof(ushort));
                Columns.Add("Value", typeof(string));
                Columns.Add("Description", typeof(string));
                Columns.Add("Format", typeof(ushort));
                Columns.Add("Version", typeof(string));
            }

            /// <summary>
            /// The cast holds because every row this table creates comes from NewRowFromBuilder; an
            /// index outside 0 to Count − 1 throws IndexOutOfRangeException.
            /// </summary>
            public tbl_CurrentDeviceConfigurationRow this[int index] => (tbl_CurrentDeviceConfigurationRow)Rows[index];

            public tbl_CurrentDeviceConfigurationRow Newtbl_CurrentDeviceConfigurationRow() => (tbl_CurrentDeviceConfigurationRow)NewRow();

            public void Addtbl_CurrentDeviceConfigurationRow(tbl_CurrentDeviceConfigurationRow row) => Rows.Add(row);

            protected override DataTable CreateInstance() => new tbl_CurrentDeviceConfigurationDataTable();

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new tbl_CurrentDeviceConfigurationRow(builder);

            protected override Type GetRowType() => typeof(tbl_CurrentDeviceConfigurationRow);
        }

        public class tbl_CurrentDeviceConfigurationRow : DataRow
        {
            internal tbl_CurrentDeviceConfigurationRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// Handle and Format throw InvalidCastException while their cell is still DBNull, as in
            /// a fresh row, whereas the string properties give null.
            /// </summary>
            public ushort Handle { get => (ushort)this["Handle"]; set => this["Handle"] = value; }
            public string Value { get => this["Value"] as string; set => this["Value"] = value; }
            public string Description { get => this["Description"] as string; set => this["Description"] = value; }
            public ushort Format { get => (ushort)this["Format"]; set => this["Format"] = value; }
            public string Version { get => this["Version"] as string; set => this["Version"] = value; }
        }
    }
}
