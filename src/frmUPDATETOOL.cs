using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Media;
using System.Net;
using System.Reflection;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Xml;
using AutoUpdaterDotNET;
using CySmart.Common.Base;
using CySmart.DongleCommunicator.API;
using FentaNo.Properties;

namespace FentaNo
{
    public partial class frmUPDATETOOL : Form
    {
        /// <summary>
        /// Lower and upper limits for the RFID range step buttons. They match the Minimum 6 and
        /// Maximum 96 set on numericUpDown_RFIDRange in the designer, so stepping with the buttons
        /// cannot push Value outside the control's allowed range.
        /// </summary>
        private const Int32 MIN_RFID_VALUE = 6;
        private const Int32 MAX_RFID_VALUE = 96;
        /// <summary>
        /// Bit mask that every accepted peer address must contain. A scan result passes only when
        /// (address &amp; mask) == mask, that is, when every bit set in this constant is also set
        /// in the address. Bits outside the mask are not looked at.
        /// </summary>
        private const ulong VALSAVAN_ID = 0xA050000000;
        /// <summary>
        /// How long a device that has just been handled is ignored. HandelScanResults divides this
        /// by the timer interval, so 5000 / 250 gives a countdown of 20 ticks. Each tick is spaced
        /// 250 ms plus the time the previous tick spent working, so the real pause is at least 5 s.
        /// </summary>
        private const Int32 CATCH_DELAY = 5000;                                 // delay in ms between catches

        /// <summary>
        /// States of the timer-driven process. m_ProcessStateNew holds a requested state, with NONE
        /// meaning "no request". m_ProcessState holds the state whose steady work runs on each tick
        /// that has no pending request.
        /// </summary>
        public enum PROCESS_STATES
        {
            NONE = 0,
            IDLE,
            INIT,
            SCAN,
            CONFIGURE,
            HALT,
        }

        /// <summary>
        /// One entry for each recently handled device. DelayTime is a countdown in ticks. While any
        /// entry for an address is in the list, HandelScanResults rejects records from that
        /// address.
        /// </summary>
        private class DeviceDelay
        {
            public UInt64 DeviceAddress;
            public Int32 DelayTime;
        }

        /// <summary>
        /// Countdown list. HandelScanResults checks it and appends to it, and the end of each tick
        /// decrements it while scanning is not halted.
        /// </summary>
        private List<DeviceDelay> m_DeviceDelayList = new List<DeviceDelay>();
        /// <summary>
        /// Address of the peer being connected. It is kept after the connect so that the reconnect
        /// after a firmware update, and the lock set after a failed RFID range write, both target
        /// the same device.
        /// </summary>
        private ulong m_CurrentAddressRaw;
        /// <summary>
        /// Address lock for range mode. A value of 0 lets the CONFIGURE steady work accept any
        /// matching beacon; a non-zero value restricts it to that one address. It is set when an
        /// RFID range read-back does not match, and cleared by INIT, by a failed connect, by a
        /// change of beacon ID and by leaving range mode.
        /// </summary>
        private ulong m_CurrentAddressRawBackup;
        /// <summary>
        /// Function mask last read from the beacon or last written by the toggle. When bit 0 is set
        /// the button shows "RFID disabled"; when it is clear the button shows "RFID enabled".
        /// </summary>
        private UInt16 m_BeaconFunctionValue;
        /// <summary>
        /// Name text taken from a local-name advertisement item. It is only read by the alert-name
        /// check in HandelScanResults.
        /// </summary>
        private string m_CurrentDeviceName;
        /// <summary>
        /// Manufacturer-data bytes rendered as spaced two-digit hex. This is the form the Functions
        /// detectors take to pick a decoder.
        /// </summary>
        private string m_ManufacturerDataString;
        /// <summary>
        /// Device and message type decoded from the last advertisement that produced a result. Both
        /// filters in HandelScanResults switch on these, and range mode also requires a device type
        /// of BEACON before it connects.
        /// </summary>
        private string m_DeviceType;
        private string m_MessageType;
        /// <summary>
        /// Firmware rows chosen in the SCAN steady work from the bootloader revision and model.
        /// They are passed unchanged to BleDongle.UpdateFirmware.
        /// </summary>
        private List<string[]> m_FirmwareData;
        /// <summary>
        /// Manufacturer-data bytes given to the decoders. On the raw-data path these are the
        /// advertisement bytes with the first 8 dropped.
        /// </summary>
        private List<byte> m_ManufacturerDataBytes;
        /// <summary>
        /// Current state. Its steady work runs on every tick that has no pending request.
        /// </summary>
        private PROCESS_STATES m_ProcessState;
        /// <summary>
        /// Pending request, set by handlers and by the tick itself. The next tick consumes it
        /// exactly once and runs that state's entry step instead of steady work. A later request
        /// made before that tick overwrites an earlier one.
        /// </summary>
        private PROCESS_STATES m_ProcessStateNew;
        /// <summary>
        /// When true, the next device connected in SCAN has its configuration read into the grid
        /// instead of being updated. The flag is cleared only after a successful read, so a device
        /// that cannot be read leaves the request armed for the next device.
        /// </summary>
        private bool m_ReadConfig;
        /// <summary>
        /// Range mode, toggled by the connect button. It routes requests to CONFIGURE instead of
        /// SCAN, lets BEACON devices through the device-type filter, and is cleared by the INIT
        /// entry step.
        /// </summary>
        private bool m_ConfigureRange;
        /// <summary>
        /// Status flag from the last decoded advertisement. When it is set and the device's
        /// firmware revision value is at least 344, the accelerometer box shows "NOT available!".
        /// </summary>
        private bool m_Flag1;
        /// <summary>
        /// Low-battery flag from the last decoded advertisement. On connect it colours the battery
        /// box red and plays a warning sound.
        /// </summary>
        private bool m_BattLowFlag;
        /// <summary>
        /// Battery voltage text from the last decoded advertisement. " V" is appended to it on
        /// connect. The alert-name path sets it to "n.a.".
        /// </summary>
        private string m_BattLevel;
        /// <summary>
        /// Folder the file dialogs open in. It starts as a subfolder of the user's documents folder
        /// and then follows the folder of the last file read or written.
        /// </summary>
        private string m_StorageLocation;
        private static Int32 writeConfigurationTimeout = 0;
        /// <summary>
        /// Guards the one-time subscription to AutoUpdater.CheckForUpdateEvent, so repeated clicks
        /// on the update button do not attach the handler more than once.
        /// </summary>
        private bool AddedAutoupdateHandler;

        /// <summary>
        /// Keeps the mode group visible but hides and disables the update/program radios, the type
        /// combo and the config-only checkbox, leaving the group's other checkboxes and buttons
        /// usable.
        /// </summary>
        public frmUPDATETOOL()
        {
            InitializeComponent();

            groupBox_SelectMode.Enabled = true;
            groupBox_SelectMode.Visible = true;
            radioButton_UpdateMode.Visible = false;
            radioButton_UpdateMode.Enabled = false;
            radioButton_ProgramMode.Visible = false;
            radioButton_ProgramMode.Enabled = false;
            comboBox_SelectedType.Visible = false;
            comboBox_SelectedType.Enabled = false;

            // Update mode is selected even though its radio button is hidden; the program-mode
            // handler only reacts if program mode becomes checked.
            radioButton_UpdateMode.Checked = true;
            radioButton_ProgramMode.Checked = false;

            checkBox_ConfigDeviceOnly.Visible = false;
            checkBox_ConfigDeviceOnly.Enabled = false;
        }

        /// <summary>
        /// Builds the window title and the storage folder, starts an auto-update check, resets the
        /// shared dongle globals and fills the type list. It then validates the built-in firmware
        /// tables and starts the timer with INIT pending: the first tick closes any old
        /// communicator, and the second tick searches for the dongle.
        /// </summary>
        private void frmMAINUpdateTool_Load(object sender, EventArgs e)
        {
            // The title is the resource title, then " V", then the assembly version.
            Text = Resources.application_MainTitleUpdateTool + " V" + Info.AssemblyVersion;

            // The path is the documents folder, then a fixed subfolder from resources, then one
            // named after the tool. The folder is created below if it is missing.
            m_StorageLocation = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\" + Resources.Valsavan + "\\" +
                                Resources.application_MainTitleUpdateTool;

            // Only makes the configuration grid, its label and its buttons visible; nothing is
            // resized.
            SetWindowHeight();

            // Create local file storage if it does not yet exist
            if (!Directory.Exists(m_StorageLocation))
            {
                Directory.CreateDirectory(m_StorageLocation);
            }

            // The update check at startup has no skip button and a reminder fixed at one minute.
            // It reports through the library's own dialogs, because the custom CheckForUpdateEvent
            // handler is only attached later by button_Update_Click.
            AutoUpdater.ShowSkipButton = false;
            AutoUpdater.LetUserSelectRemindLater = false;
            AutoUpdater.RemindLaterTimeSpan = RemindLaterFormat.Minutes;
            AutoUpdater.RemindLaterAt = 1;
            AutoUpdater.Start("https://updates.example/files/CT868BLEUpdateTool_UpdateInfo.xml");

            // Clears the shared callbacks, dongle info and communicator, and marks the dongle as
            // not scanning, so the INIT steps start from a known empty connection state.
            BleDongle.dongleConnectionInfo.bleScannerCb = null;          // Address of scan callback object
            BleDongle.dongleConnectionInfo.bleManagerCb = null;          // Address of manager callback object
            BleDongle.dongleConnectionInfo.dongleInfo = null;
            BleDongle.dongleConnectionInfo.dongleCommunicator = null;
            BleDongle.dongleConnectionInfo.Scanning = false;

            // Update
            comboBox_SelectedType.Items.Clear();
            // Model names for the program-mode combo. The combo stays hidden, and the firmware
            // choice in SCAN reads the model from the connected device instead of from here.
            comboBox_SelectedType.Items.Add("CTBLE");
            comboBox_SelectedType.Items.Add("CTALERT");
            comboBox_SelectedType.Items.Add("CT868G1");
            comboBox_SelectedType.Items.Add("CT868G2");
            comboBox_SelectedType.Items.Add("CT868BLE");
            comboBox_SelectedType.Items.Add("CT868KFB");
            comboBox_SelectedType.Items.Add("CT868OEM");
            comboBox_SelectedType.Items.Add("CT868OWR");
            comboBox_SelectedType.Items.Add("SE868G2");
            comboBox_SelectedType.Items.Add("SE868BLE");
            comboBox_SelectedType.Items.Add("IN868BLE");
            comboBox_SelectedType.Items.Add("IN868KFB");
            comboBox_SelectedType.Items.Add("IN868OEM");
            comboBox_SelectedType.Items.Add("IN868OWR");
            comboBox_SelectedType.Items.Add("LXBLE");
            comboBox_SelectedType.Items.Add("CTBEACON");
            comboBox_SelectedType.Items.Add("CTBCNDOS");
            comboBox_SelectedType.Items.Add("INBEACON");
            comboBox_SelectedType.Items.Add("INBCNDOS");

            // Index 0 must exist, so the items above must be added first; on an empty list this
            // line would throw.
            comboBox_SelectedType.SelectedIndex = 0;
            
            // IDLE does nothing by itself. The pending INIT makes the first tick run the INIT
            // entry step and the following tick run the dongle search.
            m_ProcessState = PROCESS_STATES.IDLE;
            m_ProcessStateNew = PROCESS_STATES.INIT;

            // Check whether firmware array has correct length 
            string strReturn = Functions.CheckFirmwareVersions();
            // CheckFirmwareVersions returns a message string. Anything longer than 30 characters
            // is treated as an error report about the built-in firmware tables, shown in a box
            // before the application exits.
            if (strReturn.Length > 30)
            {
                MessageBox.Show(strReturn,
                                "ERROR...",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error); // Error in firmware
                // Exit asks the message loop to stop and close the forms. The lines after it still
                // run, so the timer is started even on this path.
                Application.Exit();
            }

            // With a 250 ms interval, the tick stops the timer first and restarts it last, so
            // ticks never overlap. The real spacing between ticks is 250 ms plus whatever work the
            // previous tick did.
            timer1.Interval = 250;
            timer1.Start();
        }

        /// <summary>
        /// Each tick either consumes a pending request and runs only that state's entry step, or
        /// runs the steady work of the current state. After that, the delay list counts down and
        /// the scan toggle is locked while a peer is connected. Scan, connect, update and write
        /// calls all block inside the tick while the timer is stopped.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // The timer is stopped for the whole tick. Message boxes and Application.DoEvents pump
            // messages, and a running timer could then start a second tick in the middle of this
            // one.
            timer1.Stop();
            // Stays null; it is assigned to the hidden type combo's text in the result branches
            // below.
            string comPortMessage = null;

            // A pending request takes priority: its entry step runs on this tick, and that state's
            // steady work waits for the next tick.
            if (m_ProcessStateNew != PROCESS_STATES.NONE)
            {
                m_ProcessState = m_ProcessStateNew;
                // The request is cleared before the entry step runs, so a request the step makes
                // itself (such as INIT after a failed scan start) survives until the next tick.
                m_ProcessStateNew = PROCESS_STATES.NONE;

                switch (m_ProcessState)
                {
                    case PROCESS_STATES.NONE:
                    case PROCESS_STATES.IDLE:
                        break;
                    // Closes the old communicator and ignores any failure, for example when none
                    // was ever opened. It also drops range mode. The dongle search itself happens
                    // in the INIT steady work on the next tick.
                    case PROCESS_STATES.INIT:
                        try
                        {
                            CySmartDongleMgr.GetInstance().CloseCommunicator(BleDongle.dongleConnectionInfo.dongleCommunicator);
                        }
                        catch (Exception)
                        {
                        }
                        // With range mode off, the INIT steady work that follows requests SCAN,
                        // unless a handler turns range mode back on in between.
                        m_ConfigureRange = false;
                        label_Info.Text = Resources.status_Initializing;
                        label_Info.ForeColor = Color.Red;
                        break;
                    // Starts a generic scan. If the scan cannot start, INIT is requested to look
                    // for the dongle again.
                    case PROCESS_STATES.SCAN:
                        if (BleDongle.StartScan(CyScanType.GENERIC_SCAN_TYPE).IsNotOK)
                        {
                            m_ProcessStateNew = PROCESS_STATES.INIT;
                        }
                        break;
                    // Stops scanning. Only on success does the toggle button switch to its resume
                    // text, and that text is also what pauses the delay-list countdown at the end
                    // of the tick. If the scan cannot be stopped, INIT is requested.
                    case PROCESS_STATES.HALT:
                        if (BleDongle.StopScan().IsOK)
                        {
                            label_Info.Text = Resources.status_Halted;
                            label_Info.ForeColor = Color.DarkRed;
                            button_ToggleScanning.Text = Resources.button_ToggleScanning_ResumeScanning; 
                            button_ToggleScanning.BackColor = Color.Red;
                            button_ToggleScanning.ForeColor = Color.White;
                        }
                        else
                        {
                            m_ProcessStateNew = PROCESS_STATES.INIT;
                        }
                        break;
                    // Restarts scanning only when no peer is connected, so returning to CONFIGURE
                    // while a beacon is connected keeps that connection open.
                    case PROCESS_STATES.CONFIGURE:
                        if (BleDongle.peerConnectionInfo.DeviceHandle == null)
                        {
                            if (BleDongle.StartScan(CyScanType.GENERIC_SCAN_TYPE).IsNotOK)
                            {
                                m_ProcessStateNew = PROCESS_STATES.INIT;
                            }
                        }
                        break;
                    // m_ProcessState is only assigned from a request that is not NONE, so this is
                    // reached only by an enum value that has no case above.
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            else switch (m_ProcessState)
            {
                // Resets the address lock and both toggle buttons, then searches the serial ports
                // for a dongle. Whether or not one is found, it requests SCAN or CONFIGURE. If no
                // dongle was found and the scan cannot start in that entry step, INIT is requested
                // again, along with another error box.
                case PROCESS_STATES.INIT:
                    m_CurrentAddressRawBackup = 0;
                    button_ToggleScanning.Text = Resources.button_ToggleScanning_HaltScanning;
                    button_ToggleScanning.ForeColor = SystemColors.MenuText;
                    button_ToggleScanning.BackColor = SystemColors.Control;
                    button_ConnectBeacon.Text = "Connect";
                    button_ConnectBeacon.ForeColor = SystemColors.MenuText;
                    button_ConnectBeacon.BackColor = SystemColors.Control;
                    if (FindFirstDongle())
                    {
                        label_Info.Text = "Scanning...press any transmitter to update...";
                        label_Info.BackColor = Control.DefaultBackColor;
                        label_Info.ForeColor = Color.Green;
                        m_ProcessStateNew = m_ConfigureRange ? PROCESS_STATES.CONFIGURE : PROCESS_STATES.SCAN;
                    }
                    else
                    {
                        // This box blocks until it is dismissed. The timer is stopped at that
                        // moment, so no ticks run meanwhile.
                        MessageBox.Show(Resources.message_ErrorNoDongleFound,
                                        Resources.header_ConnectingToDongle,
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
                        label_Info.Text = "Dongle not found...Please reconnect...";
                        label_Info.BackColor = Control.DefaultBackColor;
                        label_Info.ForeColor = Color.Red;
                        m_ProcessStateNew = m_ConfigureRange ? PROCESS_STATES.CONFIGURE : PROCESS_STATES.SCAN;
                    }
                    break;
                // Range-mode work, run only while no peer is connected. It drains the scan queue
                // from the front, looking for a beacon that passes the address mask, the RSSI
                // threshold, the address lock and HandelScanResults. It then connects to that
                // beacon, shows its details, and loads its RFID range and function mask into the
                // controls.
                case PROCESS_STATES.CONFIGURE:
                    if (BleDongle.peerConnectionInfo.DeviceHandle == null)
                    {
                        // The grid is disabled while range mode is active; the SCAN steady work
                        // enables it again.
                        dataGridView_CurrentDeviceConfiguration.Enabled = false;
                        // The loop also ends as soon as range mode is switched off. The null check
                        // covers a queue that does not exist yet.
                        while (BleDongle.scanResults != null && BleDongle.scanResults.Count > 0 && m_ConfigureRange)
                        {
                            // The address must contain every bit of the mask, and the RSSI must
                            // reach the dBm threshold. The designer limits the threshold to -85..0
                            // with -55 as the default; for example, RSSI -60 fails a -55 threshold
                            // and -50 passes.
                            if ((((BleDongle.scanResults[0].PeerDeviceAddress.Address) & VALSAVAN_ID) == VALSAVAN_ID) &&
                                (BleDongle.scanResults[0].RSSI >= Convert.ToSByte(numericUpDown_RssiLevel.Value)))
                            {
                                // A lock of 0 accepts any address. Otherwise only the beacon whose
                                // range write failed to verify may be picked up again.
                                if (m_CurrentAddressRawBackup == 0 || BleDongle.scanResults[0].PeerDeviceAddress.Address == m_CurrentAddressRawBackup)
                                {
                                    // HandelScanResults also appends the address to the delay
                                    // list, so this beacon is not considered again for about 20
                                    // ticks, whatever happens next.
                                    if (HandelScanResults(BleDongle.scanResults[0]))
                                    {
                                        // A connection is made only when the beacon radio is
                                        // selected and the decoded type is BEACON. Other accepted
                                        // devices are simply removed from the queue at the end of
                                        // the loop body.
                                        if (radioButton_Beacons.Checked && m_DeviceType.Equals("BEACON"))
                                        {
                                            // The lock is released before connecting, so after a
                                            // failed connect any matching beacon can be picked
                                            // next.
                                            m_CurrentAddressRawBackup = 0;
                                            // Scanning has to stop before connecting. If it cannot
                                            // stop, the result is removed and the loop goes on to
                                            // the next one.
                                            if (BleDongle.StopScan().IsOK)
                                            {
                                                label_Info.Text = Resources.status_Connecting;
                                                label_Info.ForeColor = Color.Orange;
                                                // The address comes from the queued result, which is
                                                // still at index 0 because removal happens at the
                                                // end of the loop body.
                                                m_CurrentAddressRaw = BleDongle.scanResults[0].PeerDeviceAddress.Address;
                                                // The mode controls are locked during the blocking
                                                // connect. The connect button and beacon radio are
                                                // unlocked on either outcome; the doormanager radio
                                                // is unlocked only after a failed connect.
                                                button_ConnectBeacon.Enabled = false;
                                                radioButton_Beacons.Enabled = false;
                                                radioButton_Doormanagers.Enabled = false;
                                                // Connects, pairs and discovers the peer, showing
                                                // progress in the status-strip bar. GenericInfo is
                                                // read after this call succeeds.
                                                if (BleDongle.ConnectPairAndDiscover(m_CurrentAddressRaw, toolStripProgressBar).IsOK)
                                                {
                                                    // The doormanager radio stays disabled here, so
                                                    // range mode cannot be switched to doormanagers
                                                    // while a beacon is connected.
                                                    button_ConnectBeacon.Enabled = true;
                                                    radioButton_Beacons.Enabled = true;
                                                    PlaySound(Resources.Windows_Hardware_Insert);
                                                    // The device's bootloader revision goes into
                                                    // textBox_FirmwareRev and its firmware revision into
                                                    // textBox_SoftwareRev. The SCAN branch relies on
                                                    // this when it switches on textBox_FirmwareRev.
                                                    textBox_DeviceName.Text = BleDongle.peerConnectionInfo.GenericInfo.DeviceName;
                                                    textBox_Manufacturer.Text = BleDongle.peerConnectionInfo.GenericInfo.ManufacturerName;
                                                    textBox_Type.Text = BleDongle.peerConnectionInfo.GenericInfo.ModelNumber;
                                                    textBox_HardwareRev.Text = BleDongle.peerConnectionInfo.GenericInfo.HardwareRevision;
                                                    textBox_SoftwareRev.Text = BleDongle.peerConnectionInfo.GenericInfo.FirmwareRevision;
                                                    textBox_FirmwareRev.Text = BleDongle.peerConnectionInfo.GenericInfo.BootloaderRevision;

                                                    // The status text names the connected device by its
                                                    // GATT device name, not by the advertised name.
                                                    label_Info.Text = Resources.status_Connected + " to " + textBox_DeviceName.Text;
                                                    label_Info.ForeColor = Color.MediumBlue;
                                                    // The battery text and the low-battery flag come
                                                    // from the advertisement decoded in
                                                    // HandelScanResults, not from the connection.
                                                    textBox_BattLevel.Text = m_BattLevel + " V";
                                                    if (m_BattLowFlag)
                                                    {
                                                        textBox_BattLevel.ForeColor = Color.White;
                                                        textBox_BattLevel.BackColor = Color.Red;
                                                        PlaySound(Resources.Windows_Exclamation);
                                                    }
                                                    else
                                                    {
                                                        textBox_BattLevel.ForeColor = Color.White;
                                                        textBox_BattLevel.BackColor = Color.Green;
                                                    }

                                                    // Builds a revision value as major*1000 + minor*100
                                                    // + patch; for example "3.4.7" gives 3000 + 400 + 7
                                                    // = 3407. Text that does not split into three
                                                    // numeric parts gives 0, which shows the
                                                    // check-manually warning.
                                                    int iRev;
                                                    try
                                                    {
                                                        string[] version = textBox_SoftwareRev.Text.Split('.');
                                                        iRev = Convert.ToInt16(version[0]) * 1000 + Convert.ToInt16(version[1]) * 100 + Convert.ToInt16(version[2]);
                                                    }
                                                    catch
                                                    {
                                                        iRev = 0;
                                                    }
                                                    // Below 344 (for example "0.3.4" gives 304) the
                                                    // sensor flag is not used and the box asks for a
                                                    // manual check. At 344 or above, the decoded flag
                                                    // chooses between "NOT available!" and "OK".
                                                    if (iRev < 344)
                                                    {
                                                        // Very early prototype may have received wrongly programmed version. Check manual!
                                                        textBox_AccSensor.ForeColor = Color.White;
                                                        textBox_AccSensor.BackColor = Color.Orange;
                                                        textBox_AccSensor.Text = "Check manualy!";
                                                    }
                                                    else if (m_Flag1)
                                                    {
                                                        textBox_AccSensor.ForeColor = Color.White;
                                                        textBox_AccSensor.BackColor = Color.Red;
                                                        textBox_AccSensor.Text = "NOT available!";
                                                        PlaySound(Resources.Windows_User_Account_Control);
                                                    }
                                                    else
                                                    {
                                                        textBox_AccSensor.ForeColor = Color.White;
                                                        textBox_AccSensor.BackColor = Color.Green;
                                                        textBox_AccSensor.Text = "OK";
                                                    }
                                                    // A fresh list for ReadCustomInfo, which fills it
                                                    // through the ref argument.
                                                    BleDongle.peerConnectionInfo.CustomInfo = new List<BleDongle.PeerCustomInfo>();

                                                    // Only the four beacon model names can go on to
                                                    // range configuration. Beyond that, the beacon ID
                                                    // box filters by name: an empty box accepts any
                                                    // beacon, otherwise the device name must contain the
                                                    // entered text, ignoring case. Anything else falls
                                                    // through to the incompatible-device message and is
                                                    // disconnected.
                                                    if ((BleDongle.peerConnectionInfo.GenericInfo.ModelNumber == "CTBEACON") ||
                                                        (BleDongle.peerConnectionInfo.GenericInfo.ModelNumber == "CTBCNDOS") ||
                                                        (BleDongle.peerConnectionInfo.GenericInfo.ModelNumber == "INBEACON") ||
                                                        (BleDongle.peerConnectionInfo.GenericInfo.ModelNumber == "INBCNDOS"))
                                                    {
                                                        // Check if beacon has expected ID
                                                        if (textBox_BeaconID.Text.Equals("") ||
                                                            ((textBox_BeaconID.Text != "") && BleDongle.peerConnectionInfo.GenericInfo.DeviceName.ToLower().Contains(textBox_BeaconID.Text.ToLower())))
                                                        {
                                                            // Read device characteristics 
                                                            if (BleDongle.ReadCustomInfo(ref BleDongle.peerConnectionInfo.CustomInfo, false).IsOK)
                                                            {
                                                                // Rows left from an earlier device or a loaded file
                                                                // are removed, so the grid does not show stale
                                                                // values next to the new beacon.
                                                                if (dataGridView_CurrentDeviceConfiguration.Rows.Count > 0)
                                                                {
                                                                    // Clear earlier data
                                                                    while (dataGridView_CurrentDeviceConfiguration.RowCount > 0)
                                                                    {
                                                                        // Removing row 0 repeatedly empties the grid one row
                                                                        // at a time. The grid allows no new-row placeholder,
                                                                        // so RowCount reaches 0.
                                                                        dataGridView_CurrentDeviceConfiguration.Rows.RemoveAt(0);
                                                                    }
                                                                    textBox_ConfigFileRevision.Text = "";
                                                                    SetWindowHeight();
                                                                }

                                                                // Looks only for the RFID range handle and the
                                                                // function settings handle. All other
                                                                // characteristics are ignored, and none of them are
                                                                // added to the grid in range mode.
                                                                foreach (BleDongle.PeerCustomInfo item in BleDongle.peerConnectionInfo.CustomInfo)
                                                                {
                                                                    if (item.Handle == (ushort)CyEnumDefenitions.CTBEACON_V201.CTBEACON_RFID_RANGE_CHAR_HANDLE)
                                                                    {
                                                                        // Check RFID range
                                                                        numericUpDown_RFIDRange.Value = Convert.ToInt16(item.Value);
                                                                        // The range controls become usable only once the
                                                                        // beacon has reported a range characteristic.
                                                                        numericUpDown_RFIDRange.Enabled = true;
                                                                        button_DecrementRFIDRange.Enabled = true;
                                                                        button_IncrementRFIDRange.Enabled = true;
                                                                    }
                                                                    if (item.Handle == (ushort)CyEnumDefenitions.CTBEACON_V201.CTBEACON_DEVICE_FUNCTION_SETTINGS_CHAR_HANDLE)
                                                                    {
                                                                        // Check Beacon Function (mask)
                                                                        m_BeaconFunctionValue = Convert.ToUInt16(item.Value);
                                                                        // When bit 0 of the mask is set, the button reads
                                                                        // "RFID disabled" in red; when it is clear, "RFID
                                                                        // enabled" in green. For example, a mask of 3 shows
                                                                        // disabled and a mask of 2 shows enabled.
                                                                        button_ToggleRFID.Enabled = true;
                                                                        button_ToggleRFID.Text = ((m_BeaconFunctionValue & 0x0001) == 0x0001) ? "RFID disabled" : "RFID enabled";
                                                                        button_ToggleRFID.BackColor = ((m_BeaconFunctionValue & 0x0001) == 0x0001) ? Color.Red : Color.Green;
                                                                        button_ToggleRFID.ForeColor = Color.White;
                                                                    }
                                                                }
                                                                // Writes the displayed range back as an 8-bit value.
                                                                // After the loop above this is the value just read,
                                                                // unless the beacon reported no range handle, in
                                                                // which case it is whatever the box already held.
                                                                BleDongle.WriteCharacteristic((ushort)CyEnumDefenitions.CTBEACON_V201.CTBEACON_RFID_RANGE_CHAR_HANDLE,
                                                                                              CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_UINT8,
                                                                                              string.Format("{0}", numericUpDown_RFIDRange.Value));

                                                                // Re-shows the grid and its buttons after the rows
                                                                // were cleared above.
                                                                SetWindowHeight();
                                                                // Leaves the queue loop without removing this result
                                                                // or requesting a state. Later CONFIGURE ticks do
                                                                // nothing while the peer handle is set.
                                                                break;
                                                            }
                                                        }
                                                        // Not a compatible device
                                                    }

                                                    // Reached for a model that is not a beacon, a beacon
                                                    // ID that does not match, or a failed read. The peer
                                                    // is dropped and the loop exits without removing the
                                                    // result or requesting a state.
                                                    label_Info.Text = Resources.error_NotACompatibleDeviceRangeConfig;
                                                    label_Info.ForeColor = Color.Red;
                                                    BleDongle.DisconnectFromPeer();
                                                    break;
                                                }
                                                // The connect failed: re-enable the mode controls
                                                // and release the lock, so any beacon can be taken
                                                // next.
                                                button_ConnectBeacon.Enabled = true;
                                                radioButton_Beacons.Enabled = true;
                                                radioButton_Doormanagers.Enabled = true;
                                                m_CurrentAddressRawBackup = 0;
                                            }
                                        }
                                    }
                                }
                            }
                            // Reached for every result that did not end in a connection.
                            // Requesting the current mode lets the next tick's entry step restart
                            // the scan if it was stopped above.
                            m_ProcessStateNew = m_ConfigureRange ? PROCESS_STATES.CONFIGURE : PROCESS_STATES.SCAN;
                            // Removes the result just examined; the queue is always consumed from
                            // the front.
                            BleDongle.scanResults.RemoveAt(0);
                        }
                    }
                    break;
                // Update-mode work. It drains the scan queue from the front; the first result that
                // passes the address mask, the RSSI threshold and HandelScanResults stops the scan
                // and is connected to. That device either has its configuration read into the
                // grid, or is updated with matching firmware, has the grid's configuration written
                // to it and is optionally put into transport state. It is then disconnected and
                // SCAN is requested again.
                case PROCESS_STATES.SCAN:
                    // The grid is re-enabled here after range mode disabled it.
                    dataGridView_CurrentDeviceConfiguration.Enabled = true;
                    while (BleDongle.scanResults != null && BleDongle.scanResults.Count > 0)
                    {
                        if ((((BleDongle.scanResults[0].PeerDeviceAddress.Address) & VALSAVAN_ID) == VALSAVAN_ID) &&
                            (BleDongle.scanResults[0].RSSI >= Convert.ToSByte(numericUpDown_RssiLevel.Value)))
                        {
                            if (HandelScanResults(BleDongle.scanResults[0]))
                            {
                                // Scanning must stop before connecting. If it cannot stop, this
                                // device is skipped and no state is requested.
                                if (BleDongle.StopScan().IsOK)
                                {
                                    label_Info.Text = Resources.status_Connecting;
                                    label_Info.ForeColor = Color.Orange;
                                    // Any leftover peer connection is dropped first, so only one
                                    // peer is handled at a time.
                                    if (BleDongle.peerConnectionInfo.DeviceHandle != null)
                                    {
                                        BleDongle.DisconnectFromPeer();
                                    }
                                    m_CurrentAddressRaw = BleDongle.scanResults[0].PeerDeviceAddress.Address;
                                    // If the connect fails, the else branch below requests the
                                    // current mode, so the next tick restarts scanning.
                                    if (BleDongle.ConnectPairAndDiscover(m_CurrentAddressRaw, toolStripProgressBar).IsOK)
                                    {
                                        PlaySound(Resources.Windows_Hardware_Insert);

                                        // The info boxes are filled from GenericInfo, which the
                                        // connect call just read.
                                        label_Info.Text = Resources.status_Connected;
                                        label_Info.ForeColor = Color.MediumBlue;
                                        textBox_DeviceName.Text = BleDongle.peerConnectionInfo.GenericInfo.DeviceName;
                                        textBox_Manufacturer.Text = BleDongle.peerConnectionInfo.GenericInfo.ManufacturerName;
                                        textBox_Type.Text = BleDongle.peerConnectionInfo.GenericInfo.ModelNumber;
                                        textBox_HardwareRev.Text = BleDongle.peerConnectionInfo.GenericInfo.HardwareRevision;
                                        textBox_SoftwareRev.Text = BleDongle.peerConnectionInfo.GenericInfo.FirmwareRevision;
                                        textBox_FirmwareRev.Text = BleDongle.peerConnectionInfo.GenericInfo.BootloaderRevision;

                                        // Battery text and colour come from the advertisement
                                        // decoded in HandelScanResults.
                                        textBox_BattLevel.Text = m_BattLevel + " V";
                                        if (m_BattLowFlag)
                                        {
                                            textBox_BattLevel.ForeColor = Color.White;
                                            textBox_BattLevel.BackColor = Color.Red;
                                            PlaySound(Resources.Windows_Exclamation);
                                        }
                                        else
                                        {
                                            textBox_BattLevel.ForeColor = Color.White;
                                            textBox_BattLevel.BackColor = Color.Green;
                                        }

                                        // Uses the same revision value and the same 344 threshold
                                        // as the range-mode branch above.
                                        int iRev;
                                        try
                                        {
                                            string[] version = textBox_SoftwareRev.Text.Split('.');
                                            iRev = Convert.ToInt16(version[0]) * 1000 + Convert.ToInt16(version[1]) * 100 + Convert.ToInt16(version[2]);
                                        }
                                        catch
                                        {
                                            iRev = 0;
                                        }
                                        if (iRev < 344)
                                        {
                                            // Very early prototype may have received wrongly programmed version. Check manual!
                                            textBox_AccSensor.ForeColor = Color.White;
                                            textBox_AccSensor.BackColor = Color.Orange;
                                            textBox_AccSensor.Text = "Check manualy!";
                                        }
                                        else if (m_Flag1)
                                        {
                                            textBox_AccSensor.ForeColor = Color.White;
                                            textBox_AccSensor.BackColor = Color.Red;
                                            textBox_AccSensor.Text = "NOT available!";
                                            PlaySound(Resources.Windows_User_Account_Control);
                                        }
                                        else
                                        {
                                            textBox_AccSensor.ForeColor = Color.White;
                                            textBox_AccSensor.BackColor = Color.Green;
                                            textBox_AccSensor.Text = "OK";
                                        }

                                        // Read-configuration path: the device is read, not
                                        // updated. m_ReadConfig is cleared only when the read
                                        // succeeds, so a device that cannot be read leaves the
                                        // request armed.
                                        if (m_ReadConfig)
                                        {
                                            // The read button is restored from its red
                                            // "CONNECTING..." look as soon as a device is
                                            // connected.
                                            button_ConfigurationRead.Text = "Read configuration";
                                            button_ConfigurationRead.BackColor = SystemColors.Control;
                                            button_ConfigurationRead.ForeColor = SystemColors.ControlText;
                                            // The grid's table is emptied before the read, so a
                                            // failed read leaves the grid empty.
                                            dataSet_frmUPDATETOOL.tbl_CurrentDeviceConfiguration.Clear();
                                            BleDongle.peerConnectionInfo.CustomInfo = new List<BleDongle.PeerCustomInfo>();

                                            // read configuration from device, if supported
                                            if (BleDongle.ReadCustomInfo(ref BleDongle.peerConnectionInfo.CustomInfo, false).IsOK)
                                            {
                                                // Only characteristics marked visible become rows.
                                                // Each row stores the device's bootloader revision
                                                // as its Version, and the write path later requires
                                                // that value to match the device being written.
                                                foreach (BleDongle.PeerCustomInfo item in BleDongle.peerConnectionInfo.CustomInfo)
                                                {
                                                    if (item.Visible)
                                                    {
                                                        // Only keep parameters visible...
                                                        DataSet1.tbl_CurrentDeviceConfigurationRow row = dataSet_frmUPDATETOOL.tbl_CurrentDeviceConfiguration.Newtbl_CurrentDeviceConfigurationRow();
                                                        row.Handle = item.Handle;
                                                        row.Value = item.Value;
                                                        row.Description = item.Description;
                                                        row.Format = item.Format;
                                                        row.Version = BleDongle.peerConnectionInfo.GenericInfo.BootloaderRevision;
                                                        dataSet_frmUPDATETOOL.tbl_CurrentDeviceConfiguration.Addtbl_CurrentDeviceConfigurationRow(row);
                                                    }
                                                }
                                                SetWindowHeight();

                                                m_ReadConfig = false;
                                                // Range connect is allowed again only after a
                                                // successful read.
                                                button_ConnectBeacon.Enabled = true;
                                            }
                                            else
                                            {
                                                // A failed read keeps m_ReadConfig set and the
                                                // connect button disabled.
                                                label_Info.Text = Resources.error_NotACompatibleDevice;
                                                label_Info.ForeColor = Color.Red;
                                            }
                                        }
                                        else
                                        {
                                            // Firmware path. The outer switch keys on the
                                            // bootloader revision text, which is held in
                                            // textBox_FirmwareRev; the inner switch keys on the
                                            // model. fAllowed means an image was chosen and is
                                            // newer than the device's version or forced.
                                            // fNotSupported means there is no image for this
                                            // bootloader and model. Both false means an image
                                            // exists but the device already runs that version or a
                                            // newer one.
                                            bool fAllowed = false;
                                            bool fNotSupported = false;
                                            string deviceConnected = textBox_FirmwareRev.Text;
                                            switch (deviceConnected)
                                            {
                                                // Under this bootloader only one model has an image.
                                                // The older models listed get an error box, and any
                                                // other model is reported as not supported without a
                                                // box.
                                                case "1.0.3":
                                                    // Support for firmware for BOOTLOADER 1.0.3
                                                    switch (textBox_Type.Text)
                                                    {
                                                        case "CT868BLE":
                                                            // The version comparison uses the firmware revision
                                                            // from textBox_SoftwareRev against the image's own
                                                            // version text.
                                                            m_FirmwareData = FirmwareCT868BLE.CT868BLE_V103_latest_data;
                                                            fAllowed = updateToNewerVersionAllowed(textBox_SoftwareRev.Text, FirmwareCT868BLE.CT868BLE_V103_latest_version);
                                                            break;
                                                        case "CT868CL1":
                                                        case "CT868CL2":
                                                        case "CT000000":
                                                        case "LXBLE":
                                                        case "CTBLE":
                                                        case "CT868G1":
                                                        case "CT868G2":
                                                            MessageBox.Show("Can't update firmware to this device (CT000000).\r\n\r\n" +
                                                                            "Please contact your supplier!",
                                                                            "Error firmware upload...",
                                                                            MessageBoxButtons.OK,
                                                                            MessageBoxIcon.Error);
                                                            fNotSupported = true;
                                                            break;
                                                        default:
                                                            fNotSupported = true;
                                                            break;
                                                    }
                                                    break;
                                                // This bootloader has the same choice as the one
                                                // above: one model with an image, and an error box
                                                // for the listed older models.
                                                case "1.0.4":
                                                    // Support for firmware for BOOTLOADER 1.0.4
                                                    switch (textBox_Type.Text)
                                                    {
                                                        case "CT868BLE":
                                                            m_FirmwareData = FirmwareCT868BLE.CT868BLE_V104_latest_data;
                                                            fAllowed = updateToNewerVersionAllowed(textBox_SoftwareRev.Text, FirmwareCT868BLE.CT868BLE_V104_latest_version);
                                                            break;
                                                        case "CT868CL1":
                                                        case "CT868CL2":
                                                        case "CT000000":
                                                        case "CT868G1":
                                                        case "CT868G2":
                                                        case "LXBLE":
                                                        case "CTBLE":
                                                            MessageBox.Show("Can't update firmware to this device (CT000000).\r\n\r\n" +
                                                                            "Please contact your supplier!",
                                                                            "Error firmware upload...",
                                                                            MessageBoxButtons.OK,
                                                                            MessageBoxIcon.Error);
                                                            fNotSupported = true;
                                                            break;
                                                        default:
                                                            fNotSupported = true;
                                                            break;
                                                    }
                                                    break;
                                                // From this bootloader on, more models have images,
                                                // and some model names share another model's image
                                                // and version.
                                                case "1.0.5":
                                                    // Support for firmware for BOOTLOADER 1.0.5
                                                    switch (textBox_Type.Text)
                                                    {
                                                        case "CT868BLE":
                                                            m_FirmwareData = FirmwareCT868BLE.CT868BLE_V105_latest_data;
                                                            fAllowed = updateToNewerVersionAllowed(textBox_SoftwareRev.Text, FirmwareCT868BLE.CT868BLE_V105_latest_version);
                                                            break;
                                                        case "CT868G1":
                                                            m_FirmwareData = FirmwareCT868G1.CT868G1_V105_latest_data;
                                                            fAllowed = updateToNewerVersionAllowed(textBox_SoftwareRev.Text, FirmwareCT868G1.CT868G1_V105_latest_version);
                                                            break;
                                                        case "CT868G2":
                                                            m_FirmwareData = FirmwareCT868G2.CT868G2_V105_latest_data;
                                                            fAllowed = updateToNewerVersionAllowed(textBox_SoftwareRev.Text, FirmwareCT868G2.CT868G2_V105_latest_version);
                                                            break;
                                                        case "CT868CL1":
                                                            m_FirmwareData = FirmwareCT868G2.CT868G2_V105_latest_data;
                                                            fAllowed = updateToNewerVersionAllowed(textBox_SoftwareRev.Text, FirmwareCT868G2.CT868G2_V105_latest_version);
                                                            break;
                                                        case "CT868CL2":
                                                            m_FirmwareData = FirmwareCT868G1.CT868G1_V105_latest_data;
                                                            fAllowed = updateToNewerVersionAllowed(textBox_SoftwareRev.Text, FirmwareCT868G1.CT868G1_V105_latest_version);
                                                            break;
                                                        case "CTBLE":
                                                            m_FirmwareData = FirmwareCTBLE.CTBLE_V105_latest_data;
                                                            fAllowed = updateToNewerVersionAllowed(textBox_SoftwareRev.Text, FirmwareCTBLE.CTBLE_V105_latest_version);
                                                            break;
                                                        case "SE868G2":
                                                            m_FirmwareData = FirmwareSE868G2.SE868G2_V105_latest_data;
                                                            fAllowed = updateToNewerVersionAllowed(textBox_SoftwareRev.Text, FirmwareSE868G2.SE868G2_V105_latest_version);
                                                            break;
                                                        case "SE868CL1":
                                                            m_FirmwareData = FirmwareSE868G2.SE868G2_V105_latest_data;
                                                            fAllowed = updateToNewerVersionAllowed(textBox_SoftwareRev.Text, FirmwareSE868G2.SE868G2_V105_latest_version);
                                                            break;
                                                        case "CT000000":
                                                            MessageBox.Show("Can't update firmware to this device (CT000000).\r\n\r\n" +
                                                                            "Please contact your supplier!",
                                                                            "Error firmware upload...",
                                                                            MessageBoxButtons.OK,
                                                                            MessageBoxIcon.Error);
                                                            fNotSupported = true;
                                                            break;
                                                        default:
                                                            fNotSupported = true;
                                                            break;
                                                    }
                                                    break;
                                                case "1.1.0":
                                                    // Support for firmware for BOOTLOADER 1.1.0
                                                    switch (textBox_Type.Text)
                                                    {
                                                        case "CT868BLE":
                                                            m_FirmwareData = FirmwareCT868BLE.CT868BLE_V110_latest_data;
                                                            fAllowed = updateToNewerVersionAllowed(textBox_SoftwareRev.Text, FirmwareCT868BLE.CT868BLE_V110_latest_version);
                                                            break;
                                                        case "CT868G1":
                                                            m_FirmwareData = FirmwareCT868G1.CT868G1_V110_latest_data;
                                                            fAllowed = updateToNewerVersionAllowed(textBox_SoftwareRev.Text, FirmwareCT868G1.CT868G1_V110_latest_version);
                                                            break;
                                                        case "CT868G2":
                                                            m_FirmwareData = FirmwareCT868G2.CT868G2_V110_latest_data;
                                                            fAllowed = updateToNewerVersionAllowed(textBox_SoftwareRev.Text, FirmwareCT868G2.CT868G2_V110_latest_version);
                                                            break;
                                                        // Here and in the later bootloader cases, the models
                                                        // that share an image set fAllowed without a version
                                                        // comparison, so they are flashed every time they
                                                        // connect in update mode.
                                                        case "CT868CL1":
                                                            m_FirmwareData = FirmwareCT868G2.CT868G2_V110_latest_data;
                                                            fAllowed = true;
                                                            break;
                                                        case "CT868CL2":
                                                            m_FirmwareData = FirmwareCT868G1.CT868G1_V110_latest_data;
                                                            fAllowed = true;
                                                            break;
                                                        case "CTBLE":
                                                            m_FirmwareData = FirmwareCTBLE.CTBLE_V110_latest_data;
                                                            fAllowed = updateToNewerVersionAllowed(textBox_SoftwareRev.Text, FirmwareCTBLE.CTBLE_V110_latest_version);
                                                            break;
                                                        case "SE868G2":
                                                            m_FirmwareData = FirmwareSE868G2.SE868G2_V110_latest_data;
                                                            fAllowed = updateToNewerVersionAllowed(textBox_SoftwareRev.Text, FirmwareSE868G2.SE868G2_V110_latest_version);
                                                            break;
                                                        case "SE868CL1":
                                                            m_FirmwareData = FirmwareSE868G2.SE868G2_V110_latest_data;
                                                            fAllowed = true;
                                                            break;
                                                        case "CT000000":
                                                            MessageBox.Show("Can't update firmware to this device (CT000000).\r\n\r\n" +
                                                                            "Please contact your supplier!",
                                                                            "Error firmware upload...",
                                                                            MessageBoxButtons.OK,
                                                                            MessageBoxIcon.Error);
                                                            fNotSupported = true;
                                                            break;
                                                        default:
                                                            fNotSupported = true;
                                                            break;
                                                    }
                                                    break;
                                                case "1.2.0":
                                                    // Support for firmware for BOOTLOADER 1.2.0
                                                    switch (textBox_Type.Text)
                                                    {
                                                        case "CT868BLE":
                                                            m_FirmwareData = FirmwareCT868BLE.CT868BLE_V120_latest_data;
                                                            fAllowed = updateToNewerVersionAllowed(textBox_SoftwareRev.Text, FirmwareCT868BLE.CT868BLE_V120_latest_version);
                                                            break;
                                                        case "CT868G1":
                                                            m_FirmwareData = FirmwareCT868G1.CT868G1_V120_latest_data;
                                                            fAllowed = updateToNewerVersionAllowed(textBox_SoftwareRev.Text, FirmwareCT868G1.CT868G1_V120_latest_version);
                                                            break;
                                                        case "CT868G2":
                                                            m_FirmwareData = FirmwareCT868G2.CT868G2_V120_latest_data;
                                                            fAllowed = updateToNewerVersionAllowed(textBox_SoftwareRev.Text, FirmwareCT868G2.CT868G2_V120_latest_version);
                                                            break;
                                                        case "CT868CL1":
                                                            m_FirmwareData = FirmwareCT868G2.CT868G2_V120_latest_data;
                                                            fAllowed = true;
                                                            break;
                                                        case "CT868CL2":
                                                            m_FirmwareData = FirmwareCT868G1.CT868G1_V120_latest_data;
                                                            fAllowed = true;
                                                            break;
                                                        case "CTBLE":
                                                            m_FirmwareData = FirmwareCTBLE.CTBLE_V120_latest_data;
                                                            fAllowed = updateToNewerVersionAllowed(textBox_SoftwareRev.Text, FirmwareCTBLE.CTBLE_V120_latest_version);
                                                            break;
                                                        case "LXBLE":
                                                            m_FirmwareData = FirmwareLXBLE.LXBLE_V120_latest_data;
                                                            fAllowed = updateToNewerVersionAllowed(textBox_SoftwareRev.Text, FirmwareLXBLE.LXBLE_V120_latest_version);
                                                            break;
                                                        case "SE868G2":
                                                            m_FirmwareData = FirmwareSE868G2.SE868G2_V120_latest_data;
                                                            fAllowed = updateToNewerVersionAllowed(textBox_SoftwareRev.Text, FirmwareSE868G2.SE868G2_V120_latest_version);
                                                            break;
                                                        case "SE868CL1":
                                                            m_FirmwareData = FirmwareSE868G2.SE868G2_V120_latest_data;
                                                            fAllowed = true;
                                                            break;
                                                        case "CT000000":
                                                            MessageBox.Show("Can't update firmware to this device (CT000000).\r\n\r\n" +
                                                                            "Please contact your supplier!",
                                                                            "Error firmware upload...",
                                                                            MessageBoxButtons.OK,
                                                                            MessageBoxIcon.Error);
                                                            fNotSupported = true;
                                                            break;
                                                        default:
                                                            fNotSupported = true;
                                                            break;
                                                    }
                                                    break;
                                                case "1.3.0":
                                                    // Support for firmware for BOOTLOADER 1.3.0
                                                    switch (textBox_Type.Text)
                                                    {
                                                        case "CT868BLE":
                                                            m_FirmwareData = FirmwareCT868BLE.CT868BLE_V130_latest_data;
                                                            fAllowed = updateToNewerVersionAllowed(textBox_SoftwareRev.Text, FirmwareCT868BLE.CT868BLE_V130_latest_version);
                                                            break;
                                                        case "CT868G1":
                                                            m_FirmwareData = FirmwareCT868G1.CT868G1_V130_latest_data;
                                                            fAllowed = updateToNewerVersionAllowed(textBox_SoftwareRev.Text, FirmwareCT868G1.CT868G1_V130_latest_version);
                                                            break;
                                                        case "CT868G2":
                                                            m_FirmwareData = FirmwareCT868G2.CT868G2_V130_latest_data;
                                                            fAllowed = updateToNewerVersionAllowed(textBox_SoftwareRev.Text, FirmwareCT868G2.CT868G2_V130_latest_version);
                                                            break;
                                                        case "CT868CL1":
                                                            m_FirmwareData = FirmwareCT868G2.CT868G2_V130_latest_data;
                                                            fAllowed = true;
                                                            break;
                                                        case "CT868CL2":
                                                            m_FirmwareData = FirmwareCT868G1.CT868G1_V130_latest_data;
                                                            fAllowed = true;
                                                            break;
                                                        case "CTBLE":
                                                            m_FirmwareData = FirmwareCTBLE.CTBLE_V130_latest_data;
                                                            fAllowed = updateToNewerVersionAllowed(textBox_SoftwareRev.Text, FirmwareCTBLE.CTBLE_V130_latest_version);
                                                            break;
                                                        case "LXBLE":
                                                            m_FirmwareData = FirmwareLXBLE.LXBLE_V130_latest_data;
                                                            fAllowed = updateToNewerVersionAllowed(textBox_SoftwareRev.Text, FirmwareLXBLE.LXBLE_V130_latest_version);
                                                            break;
                                                        case "SE868G2":
                                                            m_FirmwareData = FirmwareSE868G2.SE868G2_V130_latest_data;
                                                            fAllowed = updateToNewerVersionAllowed(textBox_SoftwareRev.Text, FirmwareSE868G2.SE868G2_V130_latest_version);
                                                            break;
                                                        case "SE868CL1":
                                                            m_FirmwareData = FirmwareSE868G2.SE868G2_V130_latest_data;
                                                            fAllowed = true;
                                                            break;
                                                        case "CTDOS000":
                                                            m_FirmwareData = FirmwareCTDOS.CTRECWRP_V130_latest_data;
                                                            fAllowed = updateToNewerVersionAllowed(textBox_SoftwareRev.Text, FirmwareCTDOS.CTDOS_V130_latest_version);
                                                            break;
                                                        case "CT000000":
                                                            MessageBox.Show("Can't update firmware to this device (CT000000).\r\n\r\n" +
                                                                            "Please contact your supplier!",
                                                                            "Error firmware upload...",
                                                                            MessageBoxButtons.OK,
                                                                            MessageBoxIcon.Error);
                                                            fNotSupported = true;
                                                            break;
                                                        default:
                                                            fNotSupported = true;
                                                            break;
                                                    }
                                                    break;
                                                case "1.4.0":
                                                    // Support for firmware for BOOTLOADER 1.4.0
                                                    switch (textBox_Type.Text)
                                                    {
                                                        case "CT868BLE":
                                                            m_FirmwareData = FirmwareCT868BLE.CT868BLE_V140_latest_data;
                                                            fAllowed = updateToNewerVersionAllowed(textBox_SoftwareRev.Text, FirmwareCT868BLE.CT868BLE_V140_latest_version);
                                                            break;
                                                        case "CT868G1":
                                                            m_FirmwareData = FirmwareCT868G1.CT868G1_V140_latest_data;
                                                            fAllowed = updateToNewerVersionAllowed(textBox_SoftwareRev.Text, FirmwareCT868G1.CT868G1_V140_latest_version);
                                                            break;
                                                        case "CT868G2":
                                                            m_FirmwareData = FirmwareCT868G2.CT868G2_V140_latest_data;
                                                            fAllowed = updateToNewerVersionAllowed(textBox_SoftwareRev.Text, FirmwareCT868G2.CT868G2_V140_latest_version);
                                                            break;
                                                        case "CT868CL1":
                                                            m_FirmwareData = FirmwareCT868G2.CT868G2_V140_latest_data;
                                                            fAllowed = true;
                                                            break;
                                                        case "CT868CL2":
                                                            m_FirmwareData = FirmwareCT868G1.CT868G1_V140_latest_data;
                                                            fAllowed = true;
                                                            break;
                                                        case "CTBLE":
                                                            m_FirmwareData = FirmwareCTBLE.CTBLE_V140_latest_data;
                                                            fAllowed = updateToNewerVersionAllowed(textBox_SoftwareRev.Text, FirmwareCTBLE.CTBLE_V140_latest_version);
                                                            break;
                                                        case "LXBLE":
                                                            m_FirmwareData = FirmwareLXBLE.LXBLE_V140_latest_data;
                                                            fAllowed = updateToNewerVersionAllowed(textBox_SoftwareRev.Text, FirmwareLXBLE.LXBLE_V140_latest_version);
                                                            break;
                                                        case "SE868G2":
                                                            m_FirmwareData = FirmwareSE868G2.SE868G2_V140_latest_data;
                                                            fAllowed = updateToNewerVersionAllowed(textBox_SoftwareRev.Text, FirmwareSE868G2.SE868G2_V140_latest_version);
                                                            break;
                                                        case "SE868CL1":
                                                            m_FirmwareData = FirmwareSE868G2.SE868G2_V140_latest_data;
                                                            fAllowed = true;
                                                            break;
                                                        case "CT868OEM":
                                                            m_FirmwareData = FirmwareCT868OEM.CT868OEM_V140_latest_data;
                                                            fAllowed = updateToNewerVersionAllowed(textBox_SoftwareRev.Text, FirmwareCT868OEM.CT868OEM_V140_latest_version);
                                                            break;
                                                        case "CT868OWR":
                                                            m_FirmwareData = FirmwareCT868OWR.CT868OWR_V140_latest_data;
                                                            fAllowed = updateToNewerVersionAllowed(textBox_SoftwareRev.Text, FirmwareCT868OWR.CT868OWR_V140_latest_version);
                                                            break;
                                                        case "CT868KFB":
                                                            m_FirmwareData = FirmwareCT868KFB.CT868KFB_V140_latest_data;
                                                            fAllowed = updateToNewerVersionAllowed(textBox_SoftwareRev.Text, FirmwareCT868KFB.CT868KFB_V140_latest_version);
                                                            break;
                                                        case "IN868OEM":
                                                            m_FirmwareData = FirmwareIN868OEM.IN868OEM_V140_latest_data;
                                                            fAllowed = updateToNewerVersionAllowed(textBox_SoftwareRev.Text, FirmwareIN868OEM.IN868OEM_V140_latest_version);
                                                            break;
                                                        case "IN868OWR":
                                                            m_FirmwareData = FirmwareIN868OWR.IN868OWR_V140_latest_data;
                                                            fAllowed = updateToNewerVersionAllowed(textBox_SoftwareRev.Text, FirmwareIN868OWR.IN868OWR_V140_latest_version);
                                                            break;
                                                        case "CT000000":
                                                            MessageBox.Show("Can't update firmware to this device (CT000000).\r\n\r\n" +
                                                                            "Please contact your supplier!",
                                                                            "Error firmware upload...",
                                                                            MessageBoxButtons.OK,
                                                                            MessageBoxIcon.Error);
                                                            fNotSupported = true;
                                                            break;
                                                        default:
                                                            fNotSupported = true;
                                                            break;
                                                    }
                                                    break;
                                                case "1.5.0":
                                                    // Support for firmware for BOOTLOADER 1.5.0
                                                    switch (textBox_Type.Text)
                                                    {
                                                        case "CT868BLE":
                                                            m_FirmwareData = FirmwareCT868BLE.CT868BLE_V150_latest_data;
                                                            fAllowed = updateToNewerVersionAllowed(textBox_SoftwareRev.Text, FirmwareCT868BLE.CT868BLE_V150_latest_version);
                                                            break;
                                                        case "CT868G1":
                                                            m_FirmwareData = FirmwareCT868G1.CT868G1_V150_latest_data;
                                                            fAllowed = updateToNewerVersionAllowed(textBox_SoftwareRev.Text, FirmwareCT868G1.CT868G1_V150_latest_version);
                                                            break;
                                                        case "CT868G2":
                                                            m_FirmwareData = FirmwareCT868G2.CT868G2_V150_latest_data;
                                                            fAllowed = updateToNewerVersionAllowed(textBox_SoftwareRev.Text, FirmwareCT868G2.CT868G2_V150_latest_version);
                                                            break;
                                                        case "CT868CL1":
                                                            m_FirmwareData = FirmwareCT868G2.CT868G2_V150_latest_data;
                                                            fAllowed = true;
                                                            break;
                                                        case "CT868CL2":
                                                            m_FirmwareData = FirmwareCT868G1.CT868G1_V150_latest_data;
                                                            fAllowed = true;
                                                            break;
                                                        case "CTBLE":
                                                            m_FirmwareData = FirmwareCTBLE.CTBLE_V150_latest_data;
                                                            fAllowed = updateToNewerVersionAllowed(textBox_SoftwareRev.Text, FirmwareCTBLE.CTBLE_V150_latest_version);
                                                            break;
                                                        case "LXBLE":
                                                            m_FirmwareData = FirmwareLXBLE.LXBLE_V150_latest_data;
                                                            fAllowed = updateToNewerVersionAllowed(textBox_SoftwareRev.Text, FirmwareLXBLE.LXBLE_V150_latest_version);
                                                            break;
                                                        case "SE868G2":
                                                            m_FirmwareData = FirmwareSE868G2.SE868G2_V150_latest_data;
                                                            fAllowed = updateToNewerVersionAllowed(textBox_SoftwareRev.Text, FirmwareSE868G2.SE868G2_V150_latest_version);
                                                            break;
                                                        case "SE868CL1":
                                                            m_FirmwareData = FirmwareSE868G2.SE868G2_V150_latest_data;
                                                            fAllowed = true;
                                                            break;
                                                        case "CT868OEM":
                                                            m_FirmwareData = FirmwareCT868OEM.CT868OEM_V150_latest_data;
                                                            fAllowed = updateToNewerVersionAllowed(textBox_SoftwareRev.Text, FirmwareCT868OEM.CT868OEM_V150_latest_version);
                                                            break;
                                                        // Under this bootloader these two models still use
                                                        // the image and version tables from the case above.
                                                        case "CT868KFB":
                                                            m_FirmwareData = FirmwareCT868KFB.CT868KFB_V140_latest_data;
                                                            fAllowed = updateToNewerVersionAllowed(textBox_SoftwareRev.Text, FirmwareCT868KFB.CT868KFB_V140_latest_version);
                                                            break;
                                                        case "IN868BLE":
                                                            m_FirmwareData = FirmwareIN868BLE.IN868BLE_V150_latest_data;
                                                            fAllowed = updateToNewerVersionAllowed(textBox_SoftwareRev.Text, FirmwareIN868BLE.IN868BLE_V150_latest_version);
                                                            break;
                                                        case "IN868KFB":
                                                            m_FirmwareData = FirmwareIN868KFB.IN868KFB_V140_latest_data;
                                                            fAllowed = updateToNewerVersionAllowed(textBox_SoftwareRev.Text, FirmwareIN868KFB.IN868KFB_V140_latest_version);
                                                            break;
                                                        case "CT000000":
                                                            MessageBox.Show("Can't update firmware to this device (CT000000).\r\n\r\n" +
                                                                            "Please contact your supplier!",
                                                                            "Error firmware upload...",
                                                                            MessageBoxButtons.OK,
                                                                            MessageBoxIcon.Error);
                                                            fNotSupported = true;
                                                            break;
                                                        default:
                                                            fNotSupported = true;
                                                            break;
                                                    }
                                                    break;
                                                // This bootloader has no images, so every model is
                                                // reported as not supported. The same applies to the
                                                // two cases after 1.6.2.
                                                case "1.6.0":
                                                    // Support for firmware for BOOTLOADER 1.6.0
                                                    switch (textBox_Type.Text)
                                                    {
                                                        default:
                                                            fNotSupported = true;
                                                            break;
                                                    }
                                                    break;
                                                case "1.6.1":
                                                    // Support for firmware for BOOTLOADER 1.6.1
                                                    switch (textBox_Type.Text)
                                                    {
                                                        case "CT868BLE":
                                                            m_FirmwareData = FirmwareCT868BLE.CT868BLE_V161_latest_data;
                                                            fAllowed = updateToNewerVersionAllowed(textBox_SoftwareRev.Text, FirmwareCT868BLE.CT868BLE_V161_latest_version);
                                                            break;
                                                        case "CT868G1":
                                                            m_FirmwareData = FirmwareCT868G1.CT868G1_V161_latest_data;
                                                            fAllowed = updateToNewerVersionAllowed(textBox_SoftwareRev.Text, FirmwareCT868G1.CT868G1_V161_latest_version);
                                                            break;
                                                        case "CT868G2":
                                                            m_FirmwareData = FirmwareCT868G2.CT868G2_V161_latest_data;
                                                            fAllowed = updateToNewerVersionAllowed(textBox_SoftwareRev.Text, FirmwareCT868G2.CT868G2_V161_latest_version);
                                                            break;
                                                        case "CTBLE":
                                                            m_FirmwareData = FirmwareCTBLE.CTBLE_V161_latest_data;
                                                            fAllowed = updateToNewerVersionAllowed(textBox_SoftwareRev.Text, FirmwareCTBLE.CTBLE_V161_latest_version);
                                                            break;
                                                        case "LXBLE":
                                                            m_FirmwareData = FirmwareLXBLE.LXBLE_V161_latest_data;
                                                            fAllowed = updateToNewerVersionAllowed(textBox_SoftwareRev.Text, FirmwareLXBLE.LXBLE_V161_latest_version);
                                                            break;
                                                        case "SE868G2":
                                                            m_FirmwareData = FirmwareSE868G2.SE868G2_V161_latest_data;
                                                            fAllowed = updateToNewerVersionAllowed(textBox_SoftwareRev.Text, FirmwareSE868G2.SE868G2_V161_latest_version);
                                                            break;
                                                        case "SE868BLE":
                                                            m_FirmwareData = FirmwareSE868BLE.SE868BLE_V161_latest_data;
                                                            fAllowed = updateToNewerVersionAllowed(textBox_SoftwareRev.Text, FirmwareSE868BLE.SE868BLE_V161_latest_version);
                                                            break;
                                                        case "CT000000":
                                                            MessageBox.Show("Can't update firmware to this device (CT000000).\r\n\r\n" +
                                                                            "Please contact your supplier!",
                                                                            "Error firmware upload...",
                                                                            MessageBoxButtons.OK,
                                                                            MessageBoxIcon.Error);
                                                            fNotSupported = true;
                                                            break;
                                                        default:
                                                            fNotSupported = true;
                                                            break;
                                                    }
                                                    break;
                                                // Only one model has an image under this bootloader.
                                                case "1.6.2":
                                                    // Support for firmware for BOOTLOADER 1.6.2
                                                    switch (textBox_Type.Text)
                                                    {
                                                        case "CTALERT":
                                                            m_FirmwareData = FirmwareCTALERT.CTALERT_V162_latest_data;
                                                            fAllowed = updateToNewerVersionAllowed(textBox_SoftwareRev.Text, FirmwareCTALERT.CTALERT_V162_latest_version);
                                                            break;
                                                        default:
                                                            fNotSupported = true;
                                                            break;
                                                    }
                                                    break;
                                                case "1.7.0":
                                                    switch (textBox_Type.Text)
                                                    {
                                                        default:
                                                            fNotSupported = true;
                                                            break;
                                                    }
                                                    break;
                                                case "4.0.0":
                                                    switch (textBox_Type.Text)
                                                    {
                                                        default:
                                                            fNotSupported = true;
                                                            break;
                                                    }
                                                    break;
                                                // Any other bootloader text, including an empty one,
                                                // is reported as not supported.
                                                default:
                                                    fNotSupported = true;
                                                    break;
                                            }
                                            // Lets pending paint and input messages run before the
                                            // blocking update. Handlers that run here can set
                                            // requests or flags.
                                            Application.DoEvents();
                                            // UpdateFirmware receives the peer address, the chosen
                                            // image rows and the model, shows progress in the
                                            // status-strip bar, and blocks until it finishes. On
                                            // success the tool reconnects to the stored address
                                            // and refreshes the info boxes, so the new revision is
                                            // shown.
                                            if (fAllowed)
                                            {
                                                label_Info.BackColor = Color.Red;
                                                label_Info.ForeColor = Color.White;
                                                label_Info.Text = "Software update in progress...please wait...";
                                                // Repaints explicitly, because the update call
                                                // blocks the UI thread and the new text would
                                                // otherwise not be drawn.
                                                label_Info.Refresh();
                                                CyApiErr res = BleDongle.UpdateFirmware(BleDongle.peerConnectionInfo.DeviceAddress.Address,
                                                                                        null,
                                                                                        m_FirmwareData,
                                                                                        BleDongle.peerConnectionInfo.GenericInfo.ModelNumber,
                                                                                        null,
                                                                                        toolStripProgressBar,
                                                                                        this);
                                                // The banner colours are reset before the result
                                                // text is set.
                                                label_Info.Text = "";
                                                label_Info.BackColor = Control.DefaultBackColor;
                                                label_Info.ForeColor = Color.Black;
                                                if (res.IsOK)
                                                {
                                                    label_Info.Text = Resources.status_Reconnecting;
                                                    label_Info.ForeColor = Color.Orange;
                                                    if (BleDongle.ConnectPairAndDiscover(m_CurrentAddressRaw, toolStripProgressBar).IsOK)
                                                    {
                                                        textBox_DeviceName.Text = BleDongle.peerConnectionInfo.GenericInfo.DeviceName;
                                                        textBox_Manufacturer.Text = BleDongle.peerConnectionInfo.GenericInfo.ManufacturerName;
                                                        textBox_Type.Text = BleDongle.peerConnectionInfo.GenericInfo.ModelNumber;
                                                        textBox_HardwareRev.Text = BleDongle.peerConnectionInfo.GenericInfo.HardwareRevision;
                                                        textBox_SoftwareRev.Text = BleDongle.peerConnectionInfo.GenericInfo.FirmwareRevision;
                                                        textBox_FirmwareRev.Text = BleDongle.peerConnectionInfo.GenericInfo.BootloaderRevision;
                                                    }
                                                    // "READY" is shown even when the reconnect fails; in
                                                    // that case the info boxes keep the values from
                                                    // before the update.
                                                    label_Info.ForeColor = Color.Green;
                                                    label_Info.Text = "Firmware update READY";
                                                }
                                                else
                                                {
                                                    // The failure text includes the message from the
                                                    // CyApiErr the update returned.
                                                    label_Info.ForeColor = Color.Red;
                                                    label_Info.Text = "Firmware update FAILED: " + res.Message;
                                                    PlaySound(Resources.Windows_Error);
                                                }
                                            }
                                            else if (fNotSupported)
                                            {
                                                // The not-supported and up-to-date results differ
                                                // only in their message and colour; neither one
                                                // touches the device.
                                                label_Info.ForeColor = Color.Blue;
                                                comboBox_SelectedType.Text = comPortMessage;
                                                label_Info.Text = "Device not supported";
                                            }
                                            else
                                            {
                                                label_Info.ForeColor = Color.Green;
                                                comboBox_SelectedType.Text = comPortMessage;
                                                label_Info.Text = "Device already up-to-date";
                                            }

                                            // The configuration write runs after every firmware
                                            // attempt, whether the firmware was updated, failed or
                                            // was skipped, as long as the grid holds rows. The
                                            // grid is visible from Load onward because
                                            // SetWindowHeight sets it visible.
                                            if (dataGridView_CurrentDeviceConfiguration.Visible)
                                            {
                                                if (dataGridView_CurrentDeviceConfiguration.RowCount > 0)
                                                {
                                                    label_Info.ForeColor = Color.Green;
                                                    label_Info.Text = "Writing configuration to device...";
                                                    byte[] readBytes = null;
                                                    bool result = true;
                                                    // Rows are written in binding order. The first row
                                                    // whose Version differs from the device's bootloader
                                                    // revision stops the loop with an error, after the
                                                    // rows before it have already been written.
                                                    foreach (object item in tbl_CurrentDeviceConfigurationBindingSource.List)
                                                    {
                                                        DataSet1.tbl_CurrentDeviceConfigurationRow row = (DataSet1.tbl_CurrentDeviceConfigurationRow)((DataRowView)item).Row;
                                                        string readValue = null;

                                                        // check compatibility between bootloader version and parameter file revision...
                                                        if (BleDongle.peerConnectionInfo.GenericInfo.BootloaderRevision != row.Version)
                                                        {
                                                            // A Version mismatch is treated as an incompatible
                                                            // file and ends the whole write.
                                                            result = false;
                                                            MessageBox.Show("Configuration is NOT compatible with this bootloader revision...\r\n\r\nDevice version " +
                                                                            BleDongle.peerConnectionInfo.GenericInfo.BootloaderRevision + " <> File version " +
                                                                            row.Version,
                                                                            Resources.error_FailedDuringWriteAction,
                                                                            MessageBoxButtons.OK,
                                                                            MessageBoxIcon.Error);
                                                            break;
                                                        }

                                                        // Rows with handle 0 and rows in 32-bit format are
                                                        // skipped without being written.
                                                        UInt16 handle = row.Handle;
                                                        if((handle != 0) && (row.Format != (ushort)CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_UINT32))
                                                        {
                                                            // Each value is written, then read back in the same
                                                            // format and compared as text. A mismatch shows an
                                                            // error and marks the result failed, but the loop
                                                            // continues with the next row. A read that fails is
                                                            // not counted as an error; a failed write is.
                                                            if (BleDongle.WriteCharacteristic(handle, (CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES)row.Format, row.Value).IsOK)
                                                            {
                                                                // verify if value have been put in the device
                                                                if (BleDongle.ReadCharacteristic(handle, (CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES)row.Format, ref readValue, ref readBytes).IsOK)
                                                                {
                                                                    if (row.Value != readValue)
                                                                    {
                                                                        result = false;
                                                                        MessageBox.Show("Write error...\r\n\r\n" + row.Description + ":\r\n\r\nWritten (" + row.Value + ") <> Read (" + readValue +
                                                                                        ")\r\n\r\n>>> Parameter or Device may be locked! <<<",
                                                                                        Resources.error_FailedDuringWriteAction,
                                                                                        MessageBoxButtons.OK,
                                                                                        MessageBoxIcon.Error);
                                                                    }
                                                                }
                                                            }
                                                            else
                                                                result = false;
                                                        }
                                                    }
                                                    // One summary line for the whole table. The error
                                                    // case also plays a sound.
                                                    if (result)
                                                    {
                                                        label_Info.ForeColor = Color.Green;
                                                        label_Info.Text = "Writing configuration to device...OK";
                                                    }
                                                    else
                                                    {
                                                        label_Info.ForeColor = Color.Red;
                                                        label_Info.Text = "Writing configuration to device...ERROR";
                                                        SystemSounds.Exclamation.Play();
                                                    }
                                                }
                                            }

                                            // Transport state is written last, to the
                                            // bootloader-mode characteristic looked up from the
                                            // data table for the current handler index. A failed
                                            // write only shows a box; the device is disconnected
                                            // either way.
                                            if (checkBox_PutDeviceIntoTransportState.Checked)
                                            {
                                                if (BleDongle.WriteCharacteristic(BleDongle.GetTableEntry(CyEnumDefenitions.CT868BLE_DATA_ARRAY, BleDongle.GetBleHandlerTableIndex(), BleDongle.GetBleBootloaderModeDataIndex()).CHAR,
                                                                                  BleDongle.GetTableEntry(CyEnumDefenitions.CT868BLE_DATA_ARRAY, BleDongle.GetBleHandlerTableIndex(), BleDongle.GetBleBootloaderModeDataIndex()).FORMAT,
                                                                                  CyEnumDefenitions.BLE_BOOTMODE_TRANSPORT).IsNotOK)
                                                {
                                                    MessageBox.Show("Something went wrong while putting device into transport state!\r\n\r\nPlease retry...",
                                                                    "Error...",
                                                                    MessageBoxButtons.OK,
                                                                    MessageBoxIcon.Error);
                                                }
                                            }
                                        }
                                        // Every connected device on this path is disconnected with
                                        // a sound, and the current mode is requested, so the next
                                        // tick restarts the scan.
                                        BleDongle.DisconnectFromPeer();
                                        PlaySound(Resources.Windows_Hardware_Remove);
                                        m_ProcessStateNew = m_ConfigureRange ? PROCESS_STATES.CONFIGURE : PROCESS_STATES.SCAN;
                                    }
                                    else
                                        m_ProcessStateNew = m_ConfigureRange ? PROCESS_STATES.CONFIGURE : PROCESS_STATES.SCAN;
                                }
                            }
                        }
                        // Every examined result is removed, whether or not it led to a connection.
                        // The loop keeps draining the queue within this tick, so further matching
                        // results can be handled before the next tick.
                        BleDongle.scanResults.RemoveAt(0);
                    }
                    break;
                // IDLE and HALT have no steady work; they wait for a request from a handler.
                case PROCESS_STATES.IDLE: //Do nothing
                    break;
                case PROCESS_STATES.HALT: //Do nothing
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            
            {   // Erease device from list in given time...
                // The countdown runs only while the toggle button shows its halt text, that is,
                // while scanning has not been halted. Each positive entry loses one tick; an entry
                // that reaches 0 is removed, and RemoveAt(inx--) makes the loop revisit the same
                // index, which now holds the next entry.
                if (button_ToggleScanning.Text == Resources.button_ToggleScanning_HaltScanning)
                {
                    for (int inx = 0; inx < m_DeviceDelayList.Count; inx++)
                    {
                        if (m_DeviceDelayList[inx].DelayTime > 0)
                        {
                            if (--m_DeviceDelayList[inx].DelayTime <= 0)
                            {
                                m_DeviceDelayList.RemoveAt(inx--);
                            }
                        }
                        // This check sits inside the loop, so the scanning message comes back just
                        // after the last entry expires. With an empty list the loop body does not
                        // run and the label is left as it is. Blue text means a peer is still
                        // connected.
                        if (m_DeviceDelayList.Count == 0)
                        {
                            label_Info.Text = "Scanning...press any transmitter to update...";
                            label_Info.BackColor = Control.DefaultBackColor;
                            label_Info.ForeColor = BleDongle.peerConnectionInfo.DeviceHandle != null ? Color.Blue : Color.Green;
                        }
                    }
                }
            }
            // Halt/resume is locked while a peer is connected, so HALT cannot be requested in the
            // middle of a connection.
            if (BleDongle.peerConnectionInfo.DeviceHandle != null)
            {
                button_ToggleScanning.Enabled = false;
            }
            else
            {
                button_ToggleScanning.Enabled = true;
            }

            // The timer restarts only after all of the tick's work is done.
            timer1.Start();
        }

        /// <summary>
        /// Tries every serial port. On each port it sends a heartbeat request at 115200 baud and
        /// then at 921600 baud, until one attempt reads 8 reply bytes. The first port whose reply
        /// starts with the two expected bytes and then accepts a dongle connection as type V1, V2
        /// or V3 (tried in that order) is used. Returns false when no port qualifies; the status
        /// label shows the progress.
        /// </summary>
        private bool FindFirstDongle()
        {
            label_Info.Text = Resources.status_SearchingDongle;
            label_Info.ForeColor = Color.Red;
            // An empty port list skips straight to returning false.
            string[] theSerialPortNames = SerialPort.GetPortNames();
            if (theSerialPortNames.Count() > 0)
            {
                foreach (string name in theSerialPortNames)
                {
                    SerialPort serialPort = new SerialPort();
                    // Six-byte request: two marker bytes, a command id and an empty parameter
                    // field.
                    byte[] per_protocol_heartbeat = new byte[]
                    {
                        0x43, 0x59,     // CY
                        0x00, 0xFC,     // PARAMETER COMMAND ID
                        0x00, 0x00      // PARAMETERS
                    };
                    // Reply buffer; only its first two bytes are checked after reading.
                    byte[] fromDongle = new byte[8];
                    // Baud rates to try, in order; brate walks through them as attempts fail.
                    int[] baudrate = new[] {115200, 921600};
                    int inx = 0;
                    int brate = 0;
                    int i = 0;
                    // Two attempts per port, one for each baud rate. A complete 8-byte read sets i
                    // to 2 to stop. Any exception, such as a port that is in use or a byte not
                    // arriving within the 500 ms read timeout, closes the port and moves on to the
                    // next rate.
                    while (i < 2)
                    {
                        try
                        {
                            if (serialPort.IsOpen)
                            {
                                serialPort.Close();
                            }
                            serialPort.PortName = name;
                            serialPort.BaudRate = baudrate[brate++];
                            serialPort.DataBits = 8;
                            serialPort.StopBits = StopBits.One;
                            serialPort.Parity = Parity.None;
                            serialPort.ReadTimeout = 500;
                            serialPort.WriteTimeout = 2000;
                            serialPort.Handshake = Handshake.None;
                            serialPort.Open();
                            serialPort.Write(per_protocol_heartbeat, 0, per_protocol_heartbeat.Length);
                            // Reads one byte at a time, so each byte gets its own 500 ms timeout.
                            // After a full reply, inx is 8.
                            for (inx = 0; inx < fromDongle.Length; inx++)
                            {
                                serialPort.Read(fromDongle, inx, 1);
                            }
                            serialPort.Close();
                            i = 2;
                        }
                        catch (Exception)
                        {
                            if (serialPort.IsOpen)
                            {
                                serialPort.Close();
                            }
                            i++;
                        }
                    }

                    // inx > 0 excludes ports where nothing was read. The two byte checks accept
                    // only the expected reply header.
                    if ((inx > 0) && (fromDongle[0] == 0xBD) && (fromDongle[1] == 0xA7) )
                    {
                        CyApiErr status = CyApiErr.OK;
                        // Saves the label text so it can be restored when the port answers but no
                        // dongle type connects.
                        string _messageInfo = label_Info.Text;
                        {
                            label_Info.Text += ("(" + name + ")");
                            Refresh();

                            // Connect to the CySmart BLE USB dongle attached to COM port name
                            status = BleDongle.ConnectToDongle(name,
                                                               CyDongleInfo.CySmartDongleType.CYSMART_USB_DONGLE_V1);
                            // Tries the dongle types in order; the first OK status ends the chain.
                            if (status.IsNotOK)
                            {
                                status = BleDongle.ConnectToDongle(name,
                                                                   CyDongleInfo.CySmartDongleType.CYSMART_USB_DONGLE_V2);
                            }
                            if (status.IsNotOK)
                            {
                                status = BleDongle.ConnectToDongle(name,
                                                                   CyDongleInfo.CySmartDongleType.CYSMART_USB_DONGLE_V3);
                            }
                            if (status.IsOK)
                            {
                                // The status text shows the connected dongle type and COM port
                                // reported in dongleInfo.
                                label_Info.Text = Resources.status_Connected + "(" +
                                                  BleDongle.dongleConnectionInfo.dongleInfo.DongleType + " - " +
                                                  BleDongle.dongleConnectionInfo.dongleInfo.COMPortName + ")";
                                label_Info.ForeColor = Color.Green;
                                Refresh();
                                // Returns on the first port that connects; later ports are not
                                // probed.
                                return true;
                            }
                            label_Info.Text = _messageInfo;
                            Refresh();
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Decides whether a scan record is a device to act on. It decodes the name or manufacturer
        /// data into the type, battery and flag fields, then applies the device-type and
        /// message-type filters, which are relaxed by the all-devices box and by range mode.
        /// Finally it rejects addresses still in the delay list and records the address in that
        /// list. Any exception ends the method with the verdict reached so far.
        /// </summary>
        private bool HandelScanResults(CyScanRecord item)
        {
            bool fFoundValsavanBeacon = false;
            try
            {
                // adapt to known device protocols
                if (item.AdvertisementType != CyBleAdvEventType.SCAN_RESPONSE)
                {
                    // Scan responses are not accepted. Records with parsed items are decoded item
                    // by item; records without items fall back to fixed offsets in the raw bytes.
                    if (item.AdvertisementData.Items.Count > 0)
                    {
                        // first iteration through list to confirm correct beacon
                        for (int i = 0; i < item.AdvertisementData.Items.Count; i++)
                        {
                            // Known item types that carry nothing needed are skipped. Any other
                            // type value reaches the default case; its exception is caught at the
                            // end of the method and returns the verdict so far without touching
                            // the delay list.
                            switch ((CyEnumDefenitions.BLE_ADVERTISEMENT_DATA_TYPES)item.AdvertisementData.Items[i].Type)
                            {
                                // ignore advertisements we don't need
                                // close when one is found which we need
                                case CyEnumDefenitions.BLE_ADVERTISEMENT_DATA_TYPES.FLAGS:
                                    break;

                                case CyEnumDefenitions.BLE_ADVERTISEMENT_DATA_TYPES.INCOMPLETE_16_BIT_SERVICE_UUID:
                                    break;

                                case CyEnumDefenitions.BLE_ADVERTISEMENT_DATA_TYPES.COMPLETE_16_BIT_SERVICE_UUID:
                                    break;

                                case CyEnumDefenitions.BLE_ADVERTISEMENT_DATA_TYPES.INCOMPLETE_32_BIT_SERVICE_UUID:
                                    break;

                                case CyEnumDefenitions.BLE_ADVERTISEMENT_DATA_TYPES.COMPLETE_32_BIT_SERVICE_UUID:
                                    break;

                                case CyEnumDefenitions.BLE_ADVERTISEMENT_DATA_TYPES.INCOMPLETE_128_BIT_SERVICE_UUID:
                                    break;
                                case CyEnumDefenitions.BLE_ADVERTISEMENT_DATA_TYPES.COMPLETE_128_BIT_SERVICE_UUID:
                                    break;

                                case CyEnumDefenitions.BLE_ADVERTISEMENT_DATA_TYPES.TX_POWER_LEVEL:
                                    break;
                                case CyEnumDefenitions.BLE_ADVERTISEMENT_DATA_TYPES.SLAVE_CONNECTION_INTERVAL_RANGE:
                                    break;
                                case CyEnumDefenitions.BLE_ADVERTISEMENT_DATA_TYPES.SERVICE_SOLICITATION_16_BIT_UUID:
                                    break;
                                case CyEnumDefenitions.BLE_ADVERTISEMENT_DATA_TYPES.SERVICE_SOLICITATION_128_BIT_UUID:
                                    break;

                                case CyEnumDefenitions.BLE_ADVERTISEMENT_DATA_TYPES.SERVICE_DATA_16_BIT_UUID:
                                    break;
                                case CyEnumDefenitions.BLE_ADVERTISEMENT_DATA_TYPES.PUBLIC_TARGET_ADDRESS:
                                    break;
                                case CyEnumDefenitions.BLE_ADVERTISEMENT_DATA_TYPES.RANDOM_ADDRESS:
                                    break;
                                case CyEnumDefenitions.BLE_ADVERTISEMENT_DATA_TYPES.APPEARANCE:
                                    break;
                                case CyEnumDefenitions.BLE_ADVERTISEMENT_DATA_TYPES.ADVERTISING_INTERVAL:
                                    break;
                                case CyEnumDefenitions.BLE_ADVERTISEMENT_DATA_TYPES.LE_BLUETOOTH_DEVICE_ADDRESS:
                                    break;
                                case CyEnumDefenitions.BLE_ADVERTISEMENT_DATA_TYPES.LE_ROLE:
                                    break;
                                case CyEnumDefenitions.BLE_ADVERTISEMENT_DATA_TYPES.SERVICE_SOLICITATION_32_BIT_UUID:
                                    break;
                                case CyEnumDefenitions.BLE_ADVERTISEMENT_DATA_TYPES.SERVICE_DATA_32_BIT_UUID:
                                    break;
                                case CyEnumDefenitions.BLE_ADVERTISEMENT_DATA_TYPES.SERVICE_DATA_128_BIT_UUID:
                                    break;
                                case CyEnumDefenitions.BLE_ADVERTISEMENT_DATA_TYPES.URI:
                                    break;

                                case CyEnumDefenitions.BLE_ADVERTISEMENT_DATA_TYPES.SHORTENED_LOCAL_NAME:
                                case CyEnumDefenitions.BLE_ADVERTISEMENT_DATA_TYPES.COMPLETE_LOCAL_NAME:
                                case CyEnumDefenitions.BLE_ADVERTISEMENT_DATA_TYPES.DEVICE_ID:
                                    // A local name containing the alert marker needs no
                                    // manufacturer data. Both types are set to "0", which passes
                                    // both filters, and the battery text becomes "n.a.". Other
                                    // names leave the verdict unchanged.
                                    m_CurrentDeviceName = Functions.FormatDataToString(item.AdvertisementData.Items[i]);
                                    if (m_CurrentDeviceName.Contains("CTALERT"))
                                    {
                                        m_DeviceType = "0";
                                        m_MessageType = "0";
                                        m_Flag1 = false;
                                        m_BattLowFlag = false;
                                        m_BattLevel = "n.a.";
                                        fFoundValsavanBeacon = true;
                                    }
                                    break;

                                case CyEnumDefenitions.BLE_ADVERTISEMENT_DATA_TYPES.MANUFACTURER_SPECIFIC_DATA:
                                    // The manufacturer data is decoded by one of three decoders,
                                    // chosen from its hex text. Every branch accepts the record;
                                    // the real filtering happens further down.
                                    m_ManufacturerDataBytes = item.AdvertisementData.Items[i].Data;
                                    m_ManufacturerDataString = Functions.FormatDataToString(item.AdvertisementData.Items[i]);
                                    if (Functions.DetectIbeacon(m_ManufacturerDataString))
                                    {
                                        // The two detector branches use the same decoder, which
                                        // also takes the local device address; the third branch
                                        // decodes the raw bytes alone.
                                        Functions.APPLE_MESSAGE_INFO _theAppleMessageInfo = Functions.GetAppleMessageInfo(m_ManufacturerDataBytes, item.LocalDeviceAddress.Address);
                                        m_DeviceType = _theAppleMessageInfo.DeviceType;
                                        m_MessageType = _theAppleMessageInfo.MessageStatus.MessageType;
                                        m_Flag1 = _theAppleMessageInfo.MessageStatus.Flag1;
                                        m_BattLowFlag = _theAppleMessageInfo.MessageStatus.LowBatt;
                                        m_BattLevel = _theAppleMessageInfo.DeviceBatteryVoltage;
                                        fFoundValsavanBeacon = true;
                                    }
                                    else if (Functions.DetectImessage(m_ManufacturerDataString))
                                    {
                                        Functions.APPLE_MESSAGE_INFO _theAppleMessageInfo = Functions.GetAppleMessageInfo(m_ManufacturerDataBytes, item.LocalDeviceAddress.Address);
                                        m_DeviceType = _theAppleMessageInfo.DeviceType;
                                        m_MessageType = _theAppleMessageInfo.MessageStatus.MessageType;
                                        m_Flag1 = _theAppleMessageInfo.MessageStatus.Flag1;
                                        m_BattLowFlag = _theAppleMessageInfo.MessageStatus.LowBatt;
                                        m_BattLevel = _theAppleMessageInfo.DeviceBatteryVoltage;
                                        fFoundValsavanBeacon = true;
                                    }
                                    else
                                    {
                                        Functions.VALSAVAN_MESSAGE_INFO _theValsavanMessageInfo = Functions.GetValsavanMessageInfo(m_ManufacturerDataBytes);
                                        m_DeviceType = _theValsavanMessageInfo.DeviceType;
                                        m_MessageType = _theValsavanMessageInfo.MessageStatus.MessageType;
                                        m_Flag1 = _theValsavanMessageInfo.MessageStatus.Flag1;
                                        m_BattLowFlag = _theValsavanMessageInfo.MessageStatus.LowBatt;
                                        m_BattLevel = _theValsavanMessageInfo.DeviceBatteryVoltage;
                                        fFoundValsavanBeacon = true;
                                    }
                                    break;

                                default:
                                    throw new ArgumentOutOfRangeException();
                            }
                        }
                    }
                    else if (item.AdvertisementData.RawData.Length > 0)
                    {
                        // catch some advertisements which don't have a devide ID
                        try
                        {
                            // Raw fallback. Bytes 8 to 17 become spaced hex (for example, 0x0A and
                            // 0xFF give "0A FF"), and the byte list drops the first 8 bytes. A
                            // record shorter than 18 bytes throws, is caught, and is rejected.
                            // This path does not set the battery and flag fields, so they keep the
                            // values from an earlier record.
                            string format = "";
                            for (int i = 8; i < 18; i++)
                            {
                                if (format.Length > 0)
                                {
                                    format += " ";
                                }
                                format += item.AdvertisementData.RawData[i].ToString("X2");
                            }
                            m_ManufacturerDataString = format;
                            // A copy of the raw bytes, trimmed so the decoders see the same
                            // offsets as on the parsed-item path.
                            m_ManufacturerDataBytes = new List<byte>(item.AdvertisementData.RawData);
                            m_ManufacturerDataBytes.RemoveRange(0, 8);
                            if (Functions.DetectIbeacon(m_ManufacturerDataString))
                            {
                                Functions.APPLE_MESSAGE_INFO _theAppleMessageInfo = Functions.GetAppleMessageInfo(m_ManufacturerDataBytes, item.LocalDeviceAddress.Address);
                                m_DeviceType = _theAppleMessageInfo.DeviceType;
                                m_MessageType = _theAppleMessageInfo.MessageStatus.MessageType;
                                fFoundValsavanBeacon = true;
                            }
                            else if (Functions.DetectImessage(m_ManufacturerDataString))
                            {
                                Functions.APPLE_MESSAGE_INFO _theAppleMessageInfo = Functions.GetAppleMessageInfo(m_ManufacturerDataBytes, item.LocalDeviceAddress.Address);
                                m_DeviceType = _theAppleMessageInfo.DeviceType;
                                m_MessageType = _theAppleMessageInfo.MessageStatus.MessageType;
                                fFoundValsavanBeacon = true;
                            }
                            else
                            {
                                Functions.VALSAVAN_MESSAGE_INFO _theValsavanMessageInfo = Functions.GetValsavanMessageInfo(m_ManufacturerDataBytes);
                                m_DeviceType = _theValsavanMessageInfo.DeviceType;
                                m_MessageType = _theValsavanMessageInfo.MessageStatus.MessageType;
                                fFoundValsavanBeacon = true;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }

                // confirm correct device type
                if (fFoundValsavanBeacon)
                {
                    // Device-type filter. The listed types pass. Reserved and unknown types pass
                    // only when the all-devices box is checked. BEACON passes only in range mode.
                    // Any other type passes.
                    switch (m_DeviceType)
                    {
                        case "HANDZN":
                        case "CONTAC":      //Contact, Sense
                        case "ROOKML":
                        case "MOTION":
                        case "WATERM":      //Sense
                        case "DEURCN":
                        case "TAFELA":
                        case "WARMTE":
                        case "COMELD":
                        case "TREKRD":
                        case "WELZYN":
                        case "VALDET":      //Sense
                        case "USBDNG":
                        case "LOCATR":      //Sense
                        case "1-WIRE":      //Sense
                            break;
                        case "RESRVD":
                        case "UNKNWN":
                            if (!checkBox_AllDevices.Checked)
                            {
                                fFoundValsavanBeacon = false;
                            }
                            break;
                        case "BEACON":
                            // Outside range mode this rejects beacons, so update mode never
                            // connects to them.
                            fFoundValsavanBeacon = m_ConfigureRange;   // beacons only to configure their range
                            break;
                        default:
                            break;
                    }
                }
                // confirm correct message type
                if (fFoundValsavanBeacon)
                {
                    // Message-type filter. Alarm and failsafe messages pass. The routine messages
                    // listed next pass only when the all-devices box is checked. Anything else
                    // passes.
                    switch (m_MessageType)
                    {
                        case "Alarm":       //Sense
                        case "Failsafe":    //Sense
                            break;
                        case "Controlemelding"://Sense  
                        case "Valdetectie"://Sense    
                        case "Heartbeat":   //Sense
                        case "Powerup":     //Sense
                            if (!checkBox_AllDevices.Checked)
                            {
                                fFoundValsavanBeacon = false;
                            }
                            break;
                        default:
                            break;
                    }
                }

                // check second delay list...
                if (fFoundValsavanBeacon)
                {
                    // Any delay entry for this address rejects the record. An entry is appended
                    // either way, so one address can hold several entries and stays blocked until
                    // its last entry expires.
                    for(int i=0; i<m_DeviceDelayList.Count; i++)
                    {
                        if(m_DeviceDelayList[i].DeviceAddress == item.PeerDeviceAddress.Address)
                        {
                            fFoundValsavanBeacon = false;
                        }
                    }
                    DeviceDelay d = new DeviceDelay();
                    // Countdown in ticks: 5000 / 250 gives 20. Integer division rounds down if the
                    // interval does not divide evenly.
                    d.DelayTime = CATCH_DELAY / timer1.Interval;
                    d.DeviceAddress = item.PeerDeviceAddress.Address;
                    m_DeviceDelayList.Add(d);
                }

                return fFoundValsavanBeacon;
            }
            catch (Exception)
            {
                // Reached by exceptions from the decoders or from the default case of the type
                // switch.
                return fFoundValsavanBeacon;
            }
        }

        /// <summary>
        /// Drops the peer, stops scanning and closes the dongle communicator before the form
        /// closes.
        /// </summary>
        private void frmUPDATETOOL_FormClosing(object sender, FormClosingEventArgs e)
        {
            BleDongle.DisconnectFromPeer();
            BleDongle.StopScan();
            CySmartDongleMgr.GetInstance().CloseCommunicator(BleDongle.dongleConnectionInfo.dongleCommunicator);
        }

        /// <summary>
        /// Forces an immediate repaint whenever the status text changes. Most changes happen inside
        /// blocking calls on the UI thread, where normal painting would be delayed.
        /// </summary>
        private void label_Info_TextChanged(object sender, EventArgs e)
        {
            label_Info.Refresh();
        }

        /// <summary>
        /// Makes the type combo usable only in program mode. Both the combo and the program-mode
        /// radio are disabled by the constructor.
        /// </summary>
        private void radioButton_ProgramMode_CheckedChanged(object sender, EventArgs e)
        {
            comboBox_SelectedType.Enabled = radioButton_ProgramMode.Checked;
        }

        /// <summary>
        /// Only arms m_ReadConfig and turns the button red. The read itself happens the next time
        /// the SCAN steady work connects to a device, and range connect stays locked until that
        /// read succeeds.
        /// </summary>
        private void button_ConfigurationRead_Click(object sender, EventArgs e)
        {
            button_ConfigurationRead.Text = "CONNECTING...";
            button_ConfigurationRead.BackColor = Color.Red;
            button_ConfigurationRead.ForeColor = Color.White;

            m_ReadConfig = true;
            button_ConnectBeacon.Enabled = false;
        }

        private void button_ReadFromFile_Click(object sender, EventArgs e)
        {
            // The timer is disabled while the modal dialog is open, because the dialog pumps
            // messages and ticks would otherwise keep running behind it. It is re-enabled on every
            // outcome.
            timer1.Enabled = false;
            try
            {
                openConfigurationFileDialog.Filter = "Valsavan XML files|*.cxf|All files|*.*";
                openConfigurationFileDialog.InitialDirectory = m_StorageLocation;
                if(openConfigurationFileDialog.ShowDialog() == DialogResult.OK)
                {
                    dataSet_frmUPDATETOOL.tbl_CurrentDeviceConfiguration.Clear();
                    // The XML reader prohibits DTDs and has no resolver, so the file cannot pull
                    // in external content.
                    XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                    using (XmlReader reader = XmlReader.Create(openConfigurationFileDialog.FileName, settings))
                    {
                        // The table was cleared just before this read, so a read error leaves it
                        // empty or partly filled.
                        dataSet_frmUPDATETOOL.tbl_CurrentDeviceConfiguration.ReadXml(reader);
                    }
                    // Later dialogs open in the folder of this file.
                    m_StorageLocation = Path.GetDirectoryName(openConfigurationFileDialog.FileName);
                    SetWindowHeight();
                    // The revision box shows the first row's Version. A file with no rows throws
                    // here, which is caught below after the table has already been replaced.
                    textBox_ConfigFileRevision.Text = dataSet_frmUPDATETOOL.tbl_CurrentDeviceConfiguration[0].Version;
                }
            }
            catch (Exception exception)
            {
                // Any failure is reported with the exception type as the box title.
                MessageBox.Show(exception.Message, exception.GetType().ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            timer1.Enabled = true;
        }

        private void button_WriteToFile_Click(object sender, EventArgs e)
        {
            timer1.Enabled = false;
            try
            {
                saveConfigurationFileDialog.Filter = "Valsavan XML files|*.cxf|All files|*.*";
                saveConfigurationFileDialog.InitialDirectory = m_StorageLocation;
                if (saveConfigurationFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // Writes the table as XML, in the form the read path loads back into the same
                    // table.
                    dataSet_frmUPDATETOOL.tbl_CurrentDeviceConfiguration.WriteXml(saveConfigurationFileDialog.FileName);
                    m_StorageLocation = Path.GetDirectoryName(saveConfigurationFileDialog.FileName);
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, exception.GetType().ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            timer1.Enabled = true;
        }

        /// <summary>
        /// With rows present, asks for confirmation, then empties the grid one row at a time and
        /// clears the revision box. With no rows, nothing is asked.
        /// </summary>
        private void button_ClearConfiguration_Click(object sender, EventArgs e)
        {
            if(dataGridView_CurrentDeviceConfiguration.Rows.Count > 0)
            {
                if (MessageBox.Show("The current configuration will be cleared...\r\n\r\nAre you sure?",
                                    "Clear configuration in table...",
                                    MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Warning,
                                    MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    // Clear earlier readings
                    while (dataGridView_CurrentDeviceConfiguration.RowCount > 0)
                    {
                        dataGridView_CurrentDeviceConfiguration.Rows.RemoveAt(0);
                    }
                    textBox_ConfigFileRevision.Text = "";
                    SetWindowHeight();
                }
            }
        }

        /// <summary>
        /// Sets the configuration grid, its info label and its four buttons visible. No sizes are
        /// changed.
        /// </summary>
        private void SetWindowHeight()
        {
            dataGridView_CurrentDeviceConfiguration.Visible = true;
            label_ConfigurationInfo.Visible = true;
            button_ConfigurationRead.Visible = true;
            button_ClearConfiguration.Visible = true;
            button_ReadFromFile.Visible = true;
            button_WriteToFile.Visible = true;
        }

        /// <summary>
        /// Requests INIT. The next tick closes the communicator, and the tick after that searches
        /// the ports for the dongle again.
        /// </summary>
        private void button_ReconnectDongle_Click(object sender, EventArgs e)
        {
            m_ProcessStateNew = PROCESS_STATES.INIT;
        }

        /// <summary>
        /// The confirmation defaults to No. Declining unchecks the box, which raises this handler
        /// again with the box cleared; the colour code below then reflects the final state.
        /// </summary>
        private void checkBox_PutDeviceIntoTransportState_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox_PutDeviceIntoTransportState.Checked)
            {
                if (MessageBox.Show("WARNING!\r\n\r\n" +
                                    "All devices that connect or update will be put in TRANSPORT STATE, that is, the device is completely switched off and all beacon functions will STOP.\r\n\r\n" +
                                    " Do you want to continue?",
                                    "Transport state...",
                                    MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Warning,
                                    MessageBoxDefaultButton.Button2) == DialogResult.No)
                {
                    checkBox_PutDeviceIntoTransportState.Checked = false;
                }
            }

            // Red on white marks transport state as armed; the yellow colours restore the
            // designer's look.
            if (checkBox_PutDeviceIntoTransportState.Checked)
            {
                checkBox_PutDeviceIntoTransportState.BackColor = Color.Red;
                checkBox_PutDeviceIntoTransportState.ForeColor = Color.White;
            }
            else
            {
                checkBox_PutDeviceIntoTransportState.BackColor = Color.LightYellow;
                checkBox_PutDeviceIntoTransportState.ForeColor = Color.DarkBlue;
            }
        }

        /// <summary>
        /// SoundPlayer.Play plays asynchronously, so the tick does not wait for the sound to
        /// finish.
        /// </summary>
        private void PlaySound(UnmanagedMemoryStream SoundFile)
        { 
             SoundPlayer audio = new SoundPlayer(SoundFile);

             audio.Play();
        }

        /// <summary>
        /// Only recolours the box. The box itself is hidden and disabled by the constructor.
        /// </summary>
        private void checkBox_ConfigDeviceOnly_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox_ConfigDeviceOnly.Checked)
            {
                checkBox_ConfigDeviceOnly.BackColor = Color.Red;
                checkBox_ConfigDeviceOnly.ForeColor = Color.White;
            }
            else
            {
                checkBox_ConfigDeviceOnly.BackColor = Color.LightYellow;
                checkBox_ConfigDeviceOnly.ForeColor = Color.DarkBlue;
            }
        }

        /// <summary>
        /// Returns true when force update is checked or the image version is strictly greater than
        /// the device's. Each version becomes major*1000 + minor*100 + patch: device "1.2.3" gives
        /// 1203 and image "1.3.0" gives 1300, so the update is allowed; equal values are not. An
        /// empty device version counts as "0.0.0". Fewer than three parts, or a part that is not a
        /// number, throws to the caller.
        /// </summary>
        private bool updateToNewerVersionAllowed(string connectedVersion, string newestVersion)
        {
            // Convert device version to integer value
            string[] connected = (connectedVersion.Length > 0) ? connectedVersion.Split('.') : "0.0.0".Split('.');
            string[] newest = newestVersion.Split('.');
            int cVersion = Convert.ToInt16(connected[0])*1000 + Convert.ToInt16(connected[1])*100 + Convert.ToInt16(connected[2]);
            int nVersion = Convert.ToInt16(newest[0])   *1000 + Convert.ToInt16(newest[1])   *100 + Convert.ToInt16(newest[2]);
            return ((checkBox_ForceUpdate.Checked) || (nVersion > cVersion));
        }

        /// <summary>
        /// Attaches the custom result handler once, then starts an update check. From then on that
        /// handler reports the outcome instead of the library's dialog.
        /// </summary>
        private void button_Update_Click(object sender, EventArgs e)
        {
            if (!AddedAutoupdateHandler)
            {
                AddedAutoupdateHandler = true;
                AutoUpdater.CheckForUpdateEvent += AutoUpdaterOnCheckForUpdateEvent;
            }
            AutoUpdater.Start("https://updates.example/files/CT868BLEUpdateTool_UpdateInfo.xml");
        }

        /// <summary>
        /// Handles an update-check result. A mandatory update offers only OK; an optional one
        /// offers Yes/No. After a confirmed download that reports success, the application exits.
        /// Network errors and other errors get separate messages.
        /// </summary>
        private void AutoUpdaterOnCheckForUpdateEvent(UpdateInfoEventArgs args)
        {
            if (args.Error == null)
            {
                if (args.IsUpdateAvailable)
                {
                    DialogResult dialogResult;
                    // Mandatory is read through its Value, which decides whether the user may
                    // decline.
                    if (args.Mandatory.Value)
                    {
                        dialogResult =
                            MessageBox.Show(
                                $@"There is new version {args.CurrentVersion} available. You are using version {args.InstalledVersion}. This is required update. Press Ok to begin updating the application.", @"Update Available",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        dialogResult =
                            MessageBox.Show(
                                $@"There is new version {args.CurrentVersion} available. You are using version {args.InstalledVersion}. Do you want to update the application now?", @"Update Available",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                    }

                    // OK comes from the mandatory box and Yes from the optional one; both lead to
                    // a download.
                    if (dialogResult.Equals(DialogResult.Yes) || dialogResult.Equals(DialogResult.OK))
                    {
                        try
                        {
                            // Exits only when DownloadUpdate returns true; otherwise the tool
                            // keeps running.
                            if (AutoUpdater.DownloadUpdate(args))
                            {
                                Application.Exit();
                            }
                        }
                        catch (Exception exception)
                        {
                            MessageBox.Show(exception.Message, exception.GetType().ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
                else
                {
                    MessageBox.Show(@"There is no update available please try again later.", @"No update available",
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            else
            {
                // A WebException is shown as a connection problem; any other error shows its own
                // message and type.
                if (args.Error is WebException)
                {
                    MessageBox.Show(
                        @"There is a problem reaching update server. Please check your internet connection and try again later.",
                        @"Update Check Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show(args.Error.Message,
                                    args.Error.GetType().ToString(), MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                }
            }
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Re-requests the current mode. Outside range mode it also drops the peer, empties the
        /// scan queue and the grid, releases the address lock and requests SCAN.
        /// </summary>
        private void checkBox_ConfigureRange_CheckedChanged(object sender, EventArgs e)
        {
            m_ProcessStateNew = m_ConfigureRange ? PROCESS_STATES.CONFIGURE : PROCESS_STATES.SCAN;
            if (!m_ConfigureRange)
            {
                BleDongle.DisconnectFromPeer();
                BleDongle.scanResults.Clear();
                label_Info.Text = Resources.status_Scanning;
                label_Info.ForeColor = Color.Green;
                if (dataGridView_CurrentDeviceConfiguration.Rows.Count > 0)
                {
                    // Clear earlier readings
                    while (dataGridView_CurrentDeviceConfiguration.RowCount > 0)
                    {
                        dataGridView_CurrentDeviceConfiguration.Rows.RemoveAt(0);
                    }
                    textBox_ConfigFileRevision.Text = "";
                    SetWindowHeight();
                }
                m_CurrentAddressRawBackup = 0;
                m_ProcessStateNew = PROCESS_STATES.SCAN;
            }
        }

        /// <summary>
        /// Runs on every keystroke. Any change to the beacon ID drops the peer, releases the lock,
        /// empties the grid and re-requests the current mode, so the next beacon is matched against
        /// the new ID.
        /// </summary>
        private void textBox_BeaconID_TextChanged(object sender, EventArgs e)
        {
            m_CurrentAddressRawBackup = 0;
            BleDongle.DisconnectFromPeer();
            if (dataGridView_CurrentDeviceConfiguration.Rows.Count > 0)
            {
                // Clear earlier readings
                while (dataGridView_CurrentDeviceConfiguration.RowCount > 0)
                {
                    dataGridView_CurrentDeviceConfiguration.Rows.RemoveAt(0);
                }
                textBox_ConfigFileRevision.Text = "";
                SetWindowHeight();
            }

            m_ProcessStateNew = m_ConfigureRange ? PROCESS_STATES.CONFIGURE : PROCESS_STATES.SCAN;
        }

        /// <summary>
        /// Writes the new range only in range mode with a peer connected, then reads it back. On a
        /// mismatch it locks the address to the current beacon, closes and reopens the dongle and
        /// requests CONFIGURE, so the same beacon is connected again. On a match it copies the read
        /// value into any grid row for the range handle.
        /// </summary>
        private void numericUpDown_RFIDRange_ValueChanged(object sender, EventArgs e)
        {
            if ((BleDongle.peerConnectionInfo.DeviceHandle != null) &&
                (m_ConfigureRange))
            {
                byte[] value = null;
                string data = null;
                if (BleDongle.WriteCharacteristic((ushort)CyEnumDefenitions.CTBEACON_V201.CTBEACON_RFID_RANGE_CHAR_HANDLE,
                                                  CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_UINT8,
                                                  string.Format("{0}", numericUpDown_RFIDRange.Value)).IsOK)
                {
                    // verify if value have been set ok
                    if (BleDongle.ReadCharacteristic((ushort)CyEnumDefenitions.CTBEACON_V201.CTBEACON_RFID_RANGE_CHAR_HANDLE,
                                                     CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_UINT8,
                                                     ref data, ref value).IsOK)
                    {
                        // The comparison is on text: for example, Value 12 formats as "12" and
                        // must equal the text read back.
                        if (string.Format("{0}", numericUpDown_RFIDRange.Value) != data)
                        {
                            label_Info.ForeColor = Color.Red;
                            label_Info.Text = "Writing configuration to device...ERROR";
                            SystemSounds.Exclamation.Play();
                            // Locks range mode to this beacon, so the reconnect does not pick up a
                            // different one.
                            m_CurrentAddressRawBackup = m_CurrentAddressRaw;
                            // Closing the communicator ends the connection. If no dongle is found
                            // again, no state is requested here.
                            CySmartDongleMgr.GetInstance().CloseCommunicator(BleDongle.dongleConnectionInfo.dongleCommunicator);
                            // Reconnect
                            if (FindFirstDongle())
                            {
                                label_Info.Text = "Reconnecting, please wait...";
                                label_Info.BackColor = Control.DefaultBackColor;
                                label_Info.ForeColor = Color.Red;
                                m_ProcessStateNew = PROCESS_STATES.CONFIGURE;
                            }
                        }
                        else
                        {
                            foreach (object item in tbl_CurrentDeviceConfigurationBindingSource.List)
                            {
                                DataSet1.tbl_CurrentDeviceConfigurationRow row = (DataSet1.tbl_CurrentDeviceConfigurationRow)((DataRowView)item).Row;
                                if (row.Handle == (ushort)CyEnumDefenitions.CTBEACON_V201.CTBEACON_RFID_RANGE_CHAR_HANDLE)
                                {
                                    // Only the bound grid row is updated; the device already holds
                                    // the value.
                                    row.Value = data;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Toggles range mode. Entering it requests CONFIGURE, disables the file, update and read
        /// buttons and the doormanager radio, and selects the beacon radio. Leaving it drops the
        /// peer, clears the queue and the grid, disables the range controls and requests SCAN.
        /// </summary>
        private void button_ConnectBeacon_Click(object sender, EventArgs e)
        {
            m_ConfigureRange = !m_ConfigureRange;
            m_ProcessStateNew = m_ConfigureRange ? PROCESS_STATES.CONFIGURE : PROCESS_STATES.SCAN;

            button_ConnectBeacon.Text = m_ConfigureRange ? "Disconnect" : "Connect";
            button_ConnectBeacon.BackColor = m_ConfigureRange ? Color.Red : SystemColors.Control;
            button_ConnectBeacon.ForeColor = m_ConfigureRange ? Color.White : SystemColors.MenuText ;
            button_ConfigurationRead.Enabled = !m_ConfigureRange;
            button_ReadFromFile.Enabled = !m_ConfigureRange;
            button_ClearConfiguration.Enabled = !m_ConfigureRange;
            button_WriteToFile.Enabled = !m_ConfigureRange;
            button_Update.Enabled = !m_ConfigureRange;
            // Setting this raises radioButton_Beacons_CheckedChanged when the state changes, which
            // empties the grid.
            radioButton_Beacons.Checked = true;
            radioButton_Doormanagers.Enabled = !m_ConfigureRange;
            if (!m_ConfigureRange)
            {
                label_Info.Text = Resources.status_Scanning;
                label_Info.ForeColor = Color.Green;
                BleDongle.DisconnectFromPeer();
                BleDongle.scanResults.Clear();
                numericUpDown_RFIDRange.Enabled = false;
                button_DecrementRFIDRange.Enabled = false;
                button_IncrementRFIDRange.Enabled = false;
                button_ToggleRFID.Enabled = false;
                if (dataGridView_CurrentDeviceConfiguration.Rows.Count > 0)
                {
                    // Clear earlier readings
                    while (dataGridView_CurrentDeviceConfiguration.RowCount > 0)
                    {
                        dataGridView_CurrentDeviceConfiguration.Rows.RemoveAt(0);
                    }
                    textBox_ConfigFileRevision.Text = "";
                    SetWindowHeight();
                }
                // Releases the lock, and the SCAN request overrides the request made at the top of
                // the method.
                m_CurrentAddressRawBackup = 0;
                m_ProcessStateNew = PROCESS_STATES.SCAN;
            }
        }

        /// <summary>
        /// Steps down by 1 while staying at or above 6. The new Value raises ValueChanged, which
        /// writes it to a connected beacon in range mode.
        /// </summary>
        private void button_DecrementRFIDRange_Click(object sender, EventArgs e)
        {
            if (numericUpDown_RFIDRange.Value > MIN_RFID_VALUE)
            {
                numericUpDown_RFIDRange.Value--;
            }
        }

        /// <summary>
        /// Steps up by 1 while staying at or below 96. As with decrement, the change is written
        /// through ValueChanged.
        /// </summary>
        private void button_IncrementRFIDRange_Click(object sender, EventArgs e)
        {
            if (numericUpDown_RFIDRange.Value < MAX_RFID_VALUE)
            {
                numericUpDown_RFIDRange.Value++;
            }
        }

        /// <summary>
        /// Flips bit 0 of the function mask: 0x0003 becomes 0x0002 through &amp; 0xFFFE, and 0x0002
        /// becomes 0x0003 through | 0x0001. The local mask is flipped before the write and stays
        /// flipped if the write fails. The button's look follows the value read back, not the local
        /// mask.
        /// </summary>
        private void button_ToggleRFID_Click(object sender, EventArgs e)
        {
            if ((m_BeaconFunctionValue & 0x0001) == 0x0001)
            {
                m_BeaconFunctionValue &= 0xFFFE;
            }
            else
            {
                m_BeaconFunctionValue |= 0x0001;
            }

            byte[] value = null;
            string data = null;
            if (BleDongle.WriteCharacteristic((ushort)CyEnumDefenitions.CTBEACON_V201.CTBEACON_DEVICE_FUNCTION_SETTINGS_CHAR_HANDLE,
                                              CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_UINT8,
                                              string.Format("{0}", m_BeaconFunctionValue)).IsOK)
            {
                // verify if value have been set ok
                if (BleDongle.ReadCharacteristic((ushort)CyEnumDefenitions.CTBEACON_V201.CTBEACON_DEVICE_FUNCTION_SETTINGS_CHAR_HANDLE,
                                                 CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_UINT8,
                                                 ref data, ref value).IsOK)
                {
                    // The read text is parsed as a number; bit 0 set means RFID is off.
                    if ((Convert.ToUInt16(data) & 0x0001) == 0x0001)
                    {
                        button_ToggleRFID.Text = "RFID disabled";
                        button_ToggleRFID.BackColor = Color.Red;
                        button_ToggleRFID.ForeColor = Color.White;
                    }
                    else
                    {
                        button_ToggleRFID.Text = "RFID enabled";
                        button_ToggleRFID.BackColor = Color.Green;
                        button_ToggleRFID.ForeColor = Color.White;
                    }
                }
            }

            // The range is written again after the mask change, whether or not the mask write
            // succeeded.
            BleDongle.WriteCharacteristic((ushort)CyEnumDefenitions.CTBEACON_V201.CTBEACON_RFID_RANGE_CHAR_HANDLE,
                                          CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_UINT8,
                                          string.Format("{0}", numericUpDown_RFIDRange.Value));
        }

        /// <summary>
        /// CheckedChanged fires on both checking and unchecking, so switching between beacons and
        /// doormanagers in either direction empties the grid.
        /// </summary>
        private void radioButton_Beacons_CheckedChanged(object sender, EventArgs e)
        {
            if (dataGridView_CurrentDeviceConfiguration.Rows.Count > 0)
            {
                // Clear earlier readings
                while (dataGridView_CurrentDeviceConfiguration.RowCount > 0)
                {
                    dataGridView_CurrentDeviceConfiguration.Rows.RemoveAt(0);
                }
                textBox_ConfigFileRevision.Text = "";
                SetWindowHeight();
            }
        }

        /// <summary>
        /// Uses the button text to tell the current mode. The halt text requests HALT and locks
        /// range connect and configuration read; the HALT entry step changes the text only once the
        /// scan has stopped. Any other text requests SCAN and restores the halt text at once.
        /// </summary>
        private void button_ToggleScanning_Click(object sender, EventArgs e)
        {
            if (button_ToggleScanning.Text == Resources.button_ToggleScanning_HaltScanning)
            {
                m_ProcessStateNew = PROCESS_STATES.HALT;
                button_ConnectBeacon.Enabled = false;
                button_ConfigurationRead.Enabled = false;
            }
            else
            {
                m_ProcessStateNew = PROCESS_STATES.SCAN;
                label_Info.Text = Resources.status_Scanning;
                label_Info.ForeColor = Color.Green;

                button_ToggleScanning.Text = Resources.button_ToggleScanning_HaltScanning;
                button_ToggleScanning.ForeColor = SystemColors.MenuText;
                button_ToggleScanning.BackColor = SystemColors.Control;
                button_ConnectBeacon.Enabled = true;
                button_ConfigurationRead.Enabled = true;
            }
        }
    }
}
