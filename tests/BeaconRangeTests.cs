using System;
using Xunit;

namespace FentaNo.Tests
{
    /// <summary>The RFID range and function of a beacon, written and read back as the form does.</summary>
    public class BeaconRangeTests
    {
        private static string Read(ushort handle)
        {
            string data = null;
            byte[] value = null;
            Assert.True(BleDongle.ReadCharacteristic(handle, CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_UINT8, ref data, ref value).IsOK);
            return data;
        }

        [Fact]
        public void RangeAndFunctionMask_AreWrittenAndReadBack()
        {
            Simulation.Connect(Simulation.Beacon201);
            Assert.True(BleDongle.WriteCharacteristic(0x3F, CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_UINT8, string.Format("{0}", 40m)).IsOK);
            Assert.Equal("40", Read(0x3F));

            UInt16 function = Convert.ToUInt16(Read(0x2A));
            Assert.Equal(1, function & 0x0001);
            function &= 0xFFF0;
            Assert.True(BleDongle.WriteCharacteristic(0x2A, CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_UINT8, string.Format("{0}", function)).IsOK);
            Assert.Equal("0", Read(0x2A));
            BleDongle.DisconnectFromPeer();
        }
    }
}
