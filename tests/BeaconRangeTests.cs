/*
 * Tests that a beacon's range and function mask can be read, written and read back over a
 * simulated connection, both through the dongle directly and through the form's RFID toggle. Each
 * test connects to the simulated beacon, writes or reads by handle, checks the values, then
 * disconnects. The second test checks the device's value, not the form's state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xunit;

namespace FentaNo.Tests
{
    /// <summary>The RFID range and function of a beacon, read, written and read back as the form does.</summary>
    public class BeaconRangeTests
    {
        /// <summary>
        /// Reads a handle as an unsigned 8-bit value, fails the test unless the read reports
        /// success, and returns only the text form, dropping the raw bytes.
        /// </summary>
        private static string Read(ushort handle)
        {
            string data = null;
            byte[] value = null;
            Assert.True(BleDongle.ReadCharacteristic(handle, CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_UINT8, ref data, ref value).IsOK);
            return data;
        }

        [Fact]
        public void RangeAndFunctionMask_AreReadWrittenAndReadBack()
        {
            Simulation.Connect(Simulation.Beacon201);
            var settings = new List<BleDongle.PeerCustomInfo>();
            Assert.True(BleDongle.ReadCustomInfo(ref settings, false).IsOK);
            // The beacon's table must hold exactly these four handles in this order; the test then
            // reads 0x3F as the range and 0x2A as the function mask.
            Assert.Equal(new ushort[] { 0x17, 0x19, 0x2A, 0x3F }, settings.Select(i => i.Handle));
            Assert.Equal("36", settings.Single(i => i.Handle == 0x3F).Value);
            UInt16 function = Convert.ToUInt16(settings.Single(i => i.Handle == 0x2A).Value);
            Assert.Equal(1, function & 0x0001);

            // A decimal 40m formats as "40", which is the text sent to the device.
            Assert.True(BleDongle.WriteCharacteristic(0x3F, CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_UINT8, string.Format("{0}", 40m)).IsOK);
            Assert.Equal("40", Read(0x3F));

            // Clearing bit 0 turns the mask of 1 asserted above into 0, which is why the read back
            // expects "0".
            function &= 0xFFFE;
            Assert.True(BleDongle.WriteCharacteristic(0x2A, CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_UINT8, string.Format("{0}", function)).IsOK);
            Assert.Equal("0", Read(0x2A));
            BleDongle.DisconnectFromPeer();
        }

        [Fact]
        public void ToggleRFID_ChangesOnlyTheRfidBitOfTheMask()
        {
            Simulation.Connect(Simulation.Beacon201);
            Assert.True(BleDongle.WriteCharacteristic(0x2A, CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_UINT8, "11").IsOK);
            using (var form = new frmUPDATETOOL())
            {
                // The form's private mask is set to the same 11 written to the device, so the form
                // and the device start from the same value before the click handler runs with a
                // null sender.
                typeof(frmUPDATETOOL).GetField("m_BeaconFunctionValue", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, (UInt16)11);
                typeof(frmUPDATETOOL).GetMethod("button_ToggleRFID_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
            }
            // 11 is binary 1011, and clearing bit 0 gives 1010, which is 10; any other changed bit
            // would give a different number.
            Assert.Equal("10", Read(0x2A));
            BleDongle.DisconnectFromPeer();
        }
    }
}
