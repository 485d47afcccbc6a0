using CySmart.Common.Base;
using CySmart.DongleCommunicator.API;
using FentaNo.Properties;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace FentaNo
{
    /// <summary>
    /// Every member is static, so only one dongle and one peer are handled at a time. Each
    /// operation replaces a handler property on a shared callback object, so only one pending
    /// operation of each kind can be waited on at once.
    /// </summary>
    public static class BleDongle
    {
        #region Structures
        /// <summary>
        /// A struct held in a static field. All code writes through dongleConnectionInfo directly,
        /// so changes stay in place; a local copy would not see later updates.
        /// </summary>
        public struct DongleConnectionInfo
        {
            /// <summary>
            /// Port and Type are kept so that the recovery paths in StartScan and
            /// ConnectPairAndDiscover can reopen the same dongle with ConnectToDongle.
            /// </summary>
            public string Port;
            public CyDongleInfo.CySmartDongleType Type;
            /// <summary>
            /// While true, ConnectToPeer, DisconnectFromPeer, PairWithPeer and every discovery,
            /// read and write method return OK without doing anything.
            /// </summary>
            public bool Scanning;
            /// <summary>
            /// Null until ConnectToDongle succeeds; ConnectToDongle closes and clears any previous
            /// communicator before it asks for a new one.
            /// </summary>
            public ICySmartDongleCommunicator dongleCommunicator;
            public CyDongleInfo dongleInfo;
            /// <summary>
            /// Created anew by ConnectToDongle and registered with BleMgr; ConnectToPeer and
            /// DisconnectFromPeer overwrite its ConnectionHandler, DisconnectionHandler and
            /// CancelConnectionHandler for each call.
            /// </summary>
            public BleMgrCallback bleManagerCb;
            /// <summary>
            /// Its ScanResultHandler is installed once by SetupScanResultHandler; StartScan and
            /// StopScan replace its ScanStatusChangedHandler on every call.
            /// </summary>
            public BleScanCallback bleScannerCb;
        }

        /// <summary>
        /// State of the one peer, reset to default values by ConnectToDongle and partly reset by
        /// DisconnectFromPeer, PairWithPeer and BootloaderCommand.
        /// </summary>
        public struct PeerConnectionInfo
        {
            /// <summary>
            /// Set by ConnectToPeer once the connection callback reports success within the
            /// timeout; cleared by DisconnectFromPeer, by a failed PairWithPeer with clearHandle,
            /// and by BootloaderCommand when the link drops.
            /// </summary>
            public bool Connected;
            /// <summary>
            /// Gate for discovery, MTU exchange and all reads and writes. PairWithPeer also sets it
            /// when pairing fails with AUTH_PAIRING_NOT_SUPPORTED, so it means the link is usable
            /// rather than strictly paired.
            /// </summary>
            public bool Paired;
            /// <summary>
            /// Set from the DisconnectionHandler installed by ConnectToPeer when the peer drops the
            /// link on its own; BootloaderCommand reads it to tell a dropped link from a missing
            /// reply.
            /// </summary>
            public bool Disconnected;
            /// <summary>
            /// Written only by the MTU callback in SetGattMtuSizeInPeer. Because ConnectToDongle
            /// resets the struct, it is 0 until the first successful exchange. WriteCharacteristic
            /// and WriteDescriptor compare payload length against it to choose a long write.
            /// </summary>
            public ushort GattMtuSize;
            /// <summary>
            /// Filled by ReadGenericInfo; its ModelNumber and BootloaderRevision select the handle
            /// table, table row and bootloader handles in the lookup methods below.
            /// </summary>
            public PeerGenericInfo GenericInfo;
            public List<PeerCustomInfo> CustomInfo;
            /// <summary>
            /// Taken from the connection callback and used for every pair, discover, read and write
            /// call; set to null whenever the connection state is cleared.
            /// </summary>
            public ICyBleDevice DeviceHandle;
            public CyBleBdAddress DeviceAddress;
            /// <summary>
            /// Null after each new connection until DiscoverPrimaryServices succeeds;
            /// ReadGenericInfo, the custom discovery methods and UpdateFirmware iterate it.
            /// </summary>
            public List<CyGattService> PrimaryServices;
            /// <summary>
            /// Together with CustomCharacteristicsInfo, holds the result of discovery limited to
            /// the handle range of the custom service chosen in DiscoverCustomCharacteristics; both
            /// are cleared on each new connection.
            /// </summary>
            public List<CyGattDescriptor> CustomDescriptorsInfo;
            public List<CyGattCharacteristic> CustomCharacteristicsInfo;
            /// <summary>
            /// These five callback objects are created fresh by ConnectToPeer for every connection,
            /// so handlers installed during an earlier connection do not carry over.
            /// </summary>
            public BleDeviceCallback DeviceCallback;
            public BleGattClientCallback GattClientCallback;
            public BleDiscoverPrimaryServicesCallback DiscoverPrimaryServicesCallback;
            public BleDiscoverCharacteristicsCallback DiscoverCharacteristicsCallback;
            public BleDiscoverDescriptorCallback DiscoverDescriptorCallback;
        }

        /// <summary>
        /// Values read from the standard services by ReadGenericInfo.
        /// </summary>
        public struct PeerGenericInfo
        {
            /// <summary>
            /// StartHandle and EndHandle are the range of the device information service, stored
            /// only when all five of its reads succeed.
            /// </summary>
            public ushort StartHandle;

            public ushort EndHandle;

            /// <summary>
            /// The string fields receive the characteristic bytes of ReadCharacteristicByUUID with
            /// zero bytes dropped, each byte turned into one character.
            /// </summary>
            public string DeviceName;

            public string ManufacturerName;

            public string ModelNumber;

            public string HardwareRevision;

            /// <summary>
            /// Filled from the software revision characteristic, while BootloaderRevision below
            /// comes from the firmware revision characteristic.
            /// </summary>
            public string FirmwareRevision;

            /// <summary>
            /// Compared as exact text against the BL_VERSION_ constants to select handle tables,
            /// rows and bootloader handles, and against the image's revision in UpdateFirmware.
            /// </summary>
            public string BootloaderRevision;

            /// <summary>
            /// Every ReadCharacteristicByUUID call in ReadGenericInfo passes this list as its byte
            /// output, so after each read it holds the raw bytes of that read.
            /// </summary>
            public List<byte> BattLevelData;

            /// <summary>
            /// Decimal text of the first battery byte; for example a read of {0x5A} gives "90".
            /// </summary>
            public string BattLevelPercentage;
        }

        /// <summary>
        /// One row produced by ReadCustomInfo from a handle-table entry and the two values read for
        /// it.
        /// </summary>
        public struct PeerCustomInfo
        {
            /// <summary>
            /// The CHAR handle of the table entry, so a later WriteCharacteristic can target the
            /// same value.
            /// </summary>
            public ushort Handle;

            /// <summary>
            /// Text read from the entry's DESC handle as a UTF-8 string.
            /// </summary>
            public string Description;

            /// <summary>
            /// The value decoded by ReadCharacteristic with the entry's own format.
            /// </summary>
            public string Value;

            /// <summary>
            /// The table entry's format enum value cast to ushort, so it can be cast back when the
            /// value is written.
            /// </summary>
            public ushort Format;

            /// <summary>
            /// Copied unchanged from the table entry's VISIBLE flag.
            /// </summary>
            public bool Visible;
        }

        /// <summary>
        /// Identity fields that ReadFirmwareInfo extracts from the ID record of a firmware image.
        /// </summary>
        public struct FirmwareInfo
        {
            public string Manufacturer;
            public string Model;
            public string HardwareRevision;
            public string FirmwareRevision;
            public string BootloaderRevision;
        }

        /// <summary>
        /// Parsed from the first line of a firmware image: twelve hex characters, of which the
        /// first eight give the silicon id, the next two the revision and the last two the checksum
        /// type.
        /// </summary>
        public class FlashHeader
        {
            #region Variables
            /// <summary>
            /// Stored in reverse text order: header text "11223344AABB" gives {0x44, 0x33, 0x22,
            /// 0x11}. It is compared byte for byte with the first four bytes of the ENTER reply.
            /// </summary>
            public byte[] SiliconId = new byte[4];
            /// <summary>
            /// Hex characters 8-9 of the header; it must equal byte 4 of the ENTER reply for the
            /// image to be chosen.
            /// </summary>
            public byte SiliconRevision;
            /// <summary>
            /// Hex characters 10-11 of the header.
            /// </summary>
            public byte ChecksumType;
            #endregion
        }

        /// <summary>
        /// One ':' line of the firmware image: array id, row number, big-endian data length, data
        /// bytes and a one-byte checksum, all as hex pairs.
        /// </summary>
        public class FlashDataRecord
        {
            #region Variables
            /// <summary>
            /// First hex pair after the colon; sent as the first byte of each PROGRAM_ROW payload.
            /// </summary>
            public byte ArrayId;
            /// <summary>
            /// Kept in text order, high byte first. UpdateFirmware sends it swapped, so text "0012"
            /// gives {0x00, 0x12} and is transmitted as 0x12, 0x00.
            /// </summary>
            public byte[] RowNumber = new byte[2];
            /// <summary>
            /// Big-endian byte count of Data: {0x00, 0x80} means 128 data bytes.
            /// </summary>
            public byte[] Length = new byte[2];
            public byte[] Data;
            /// <summary>
            /// Two's complement of the byte sum of array id, row, length and data; UpdateFirmware
            /// rejects the image when it does not match.
            /// </summary>
            public byte Checksum;
            #endregion
        }

        /// <summary>
        /// One firmware image. The five identity strings stay null unless one of its records
        /// decodes to text containing both &lt;START&gt; and &lt;END&gt;.
        /// </summary>
        public class FlashFile
        {
            #region Variables
            public string Manufacturer;
            public string Model;
            public string HardwareRevision;
            public string FirmwareRevision;
            public string BootloaderRevision;
            public FlashHeader Header = new FlashHeader();
            /// <summary>
            /// Records in file order; UpdateFirmware programs them in this order and sizes the
            /// progress bar by their count.
            /// </summary>
            public List<FlashDataRecord> Data = new List<FlashDataRecord>();
            #endregion
        }

        /// <summary>
        /// A bootloader frame: start byte, command or status byte, 16-bit little-endian length,
        /// data, 16-bit little-endian checksum, end byte, which is 7 bytes plus the data length.
        /// </summary>
        public class BootloaderPacketInfo
        {
            #region Variables
            /// <summary>
            /// Part of the checksum; replies take the value received and do not keep this default.
            /// </summary>
            public byte StartOfPackage = BOOTLOADER_START_OF_PACKET;
            /// <summary>
            /// Holds the command on outgoing frames and the status code on replies;
            /// BootloaderCommand treats any reply value other than BOOTLOADER_SUCCESS as an error.
            /// </summary>
            public CyEnumDefenitions.BLE_BOOTLOADER_COMMANDS_RESULTS CommandResult;
            /// <summary>
            /// When 0, Data is neither counted in the checksum nor serialized, even if it is not
            /// null.
            /// </summary>
            public ushort DataLength;
            public byte[] Data;
            public ushort Checksum;
            /// <summary>
            /// Not part of the checksum and not checked when a reply is parsed.
            /// </summary>
            public byte EndOfPacket = BOOTLOADER_END_OF_PACKET;
            #endregion
        }
        #endregion

        #region Constants
        // Program defines
        private const int CONNECT_TIMEOUT = 120;
        /// <summary>
        /// Each attempt waits CONNECT_TIMEOUT (120 ms) for the connect callback, and
        /// ConnectPairAndDiscover allows up to this many failed attempts, so the connect waits
        /// alone can add up to roughly 12 s, plus as much again for cancel confirmations.
        /// </summary>
        private const int CONNECT_RETRIES = 100;
        /// <summary>
        /// Used as the wait limit not only for disconnects but also for pairing, discovery, MTU
        /// exchange and every read and write, each limited to one second.
        /// </summary>
        private const int DISCONNECT_TIMEOUT = 1000;
        /// <summary>
        /// Wait limit for the start or stop status callback of a scan.
        /// </summary>
        private const int SCAN_START_STOP_TIMEOUT = 10000;
        /// <summary>
        /// Wait for a bootloader reply notification. EXIT uses the shorter value below, because the
        /// device can drop the link instead of replying and BootloaderCommand then accepts the
        /// disconnect.
        /// </summary>
        private const int NOTIFICATION_TIMEOUT = 5000;
        private const int NOTIFICATION_DISCONNECT_TIMEOUT = 250;
        private const int BOOTLOADER_DELAY = 3000;
        /// <summary>
        /// Written to the bootloader characteristic's CCCD; BitConverter.GetBytes(0x0001) gives
        /// {0x01, 0x00} on little-endian machines, the value that enables notifications.
        /// </summary>
        private const ushort ENABLE_NOTIFICATION = 0x0001;
        private const ushort DISABLE_NOTIFICATION = 0x0000;
        /// <summary>
        /// Compared with a service's 128-bit UUID after its bytes are reversed and written as
        /// uppercase hex without dashes.
        /// </summary>
        private const string BOOTLOADER_SERVICE_UUID = "00060000F8CE11E4ABF40002A5D5C51B";
        /// <summary>
        /// Start and end framing bytes of every bootloader packet built by
        /// ConvertPacketInfoToByteArray.
        /// </summary>
        private const byte BOOTLOADER_START_OF_PACKET = 0x01;
        private const byte BOOTLOADER_END_OF_PACKET = 0x17;
        /// <summary>
        /// 512 is the MTU requested in SetGattMtuSizeInPeer; the peer may agree to less, and only
        /// the negotiated value is stored.
        /// </summary>
        private const ushort BOOTLOADER_REQUISTED_GAT_MTU_SIZE = 0x0200;
        /// <summary>
        /// ID records are split on this separator. For the text
        /// "&lt;START&gt;;a;b;c;d;e;&lt;END&gt;", parts 1 to 5 give manufacturer "a", model "b",
        /// bootloader revision "c", hardware revision "d" and firmware revision "e".
        /// </summary>
        private const char FLASH_RECORD_ID_SEPERATOR = ';';
        private const string FLASH_RECORD_ID_START = "<START>";
        private const string FLASH_RECORD_ID_END = "<END>";
        // Device address filter used for the scan results
        private const ulong VALSAVAN_ID_MASK = 0xFFFFFF000000UL;
        /// <summary>
        /// The only two prefixes the scan result handler accepts; devices with any other prefix are
        /// dropped before their advertisement type is checked.
        /// </summary>
        private const ulong VALSAVAN_ID1 = 0x00A050000000UL;
        private const ulong VALSAVAN_ID2 = 0x0025B9000000UL;
        // Firmware types
        /* 
         * CTBLE: Communication type device
         * CTALERT: SmartConnect device
         * CT868G1: v3.0
         * CT868G2: SmartConnect 1.8+ v4.0
         * CT868CL: Communication over LoRaWAN using LoRaMAC
         * CT868BLE: for HEM (gold coloured boxes)
         * CT868OEM: for LTE units
         * CT868OWR: for OWR units
         * CT000000: For device which should not get an update
         */

        public const string DEVICE_NAME_CTBLE = "CTBLE";
        /// <summary>
        /// UpdateFirmware compares these names with the Model from the image's ID record and with
        /// the ModelNumber read from the device. Both checks accept the same 19 names, and CT000000
        /// is refused outright. DeviceName selects a bootloader key only for the beacon and
        /// door-manager names.
        /// </summary>
        public const string DEVICE_NAME_CTALERT = "CTALERT";
        public const string DEVICE_NAME_CT868G1 = "CT868G1";                // Current production - do not use
        public const string DEVICE_NAME_CT868G2 = "CT868G2";                // Current production
        public const string DEVICE_NAME_CT868CL1 = "CT868CL1"; //#06          // Current production
        public const string DEVICE_NAME_CT868CL2 = "CT868CL2";              // Not for production
        public const string DEVICE_NAME_CT868BLE = "CT868BLE";              // Not for production
        public const string DEVICE_NAME_CT868OEM = "CT868OEM";              // Not for production
        public const string DEVICE_NAME_CT868OWR = "CT868OWR";              // Not for production
        public const string DEVICE_NAME_CT000000 = "CT000000"; //#08        // Not for production
        public const string DEVICE_NAME_CT868KFB = "CT868KFB"; //#16        // Current production
        public const string DEVICE_NAME_CTBEACON = "CTBEACON";              // Current production
        public const string DEVICE_NAME_CTBCNDOS = "CTBCNDOS";              // Current production
        public const string DEVICE_NAME_CTDRMNGR = "CTDRMNGR"; //#08        // Not for production
        public const string DEVICE_NAME_CTDOS000 = "CTDOS000"; //#27        // Current production
        public const string DEVICE_NAME_CTDOSSTD = "CTDOSSTD"; //#40-2     // Current production
        public const string DEVICE_NAME_CTDOSPLS = "CTDOSPLS"; //#50        // Not for production - CT868DOSPLS is no more a standalone device but integrated in CTREC868. There is no release plan yet to update OWR or HEM with this, at the last LL call. 
        public const string DEVICE_NAME_CTDOSDUO = "CTDOSDUO"; //#57        // Firmware to come
        public const string DEVICE_NAME_CTRECSTD = "CTRECSTD"; //#50        // Firmware to come
        public const string DEVICE_NAME_CTREPSTD = "CTREPSTD"; //#50        // Firmware to come
        public const string DEVICE_NAME_CTDRCTRL = "CTDRCTRL"; //#08        // Not for production
        public const string DEVICE_NAME_CTRECWRP = "CTRECWRP"; //#18        // Current production
        public const string DEVICE_NAME_CTREC868 = "CTREC868"; //#18        // Current production
        public const string DEVICE_NAME_CTWRP868 = "CTWRP868"; //#18        // Current production
        //later version
        public const string DEVICE_NAME_LXBLE = "LXBLE";
        /// <summary>
        /// Names from this group that are not in UpdateFirmware's two compatibility lists are
        /// refused there as incompatible.
        /// </summary>
        public const string DEVICE_NAME_SE868CL1 = "SE868CL1"; //#06      // Not for production
        public const string DEVICE_NAME_SE868G2 = "SE868G2";  //#07        // Future production
        public const string DEVICE_NAME_SE868BLE = "SE868BLE"; //#07       // Future production
        public const string DEVICE_NAME_IN868BLE = "IN868BLE"; //#08       // Future production
        public const string DEVICE_NAME_IN868OEM = "IN868OEM"; //#08       // Future production
        public const string DEVICE_NAME_IN868OWR = "IN868OWR"; //#08       // Future production
        public const string DEVICE_NAME_IN868KFB = "IN868KFB"; //#16       // Future production
        public const string DEVICE_NAME_INREC868 = "INREC868"; //#36       // Future production
        public const string DEVICE_NAME_INBEACON = "INBEACON"; //#08       // Future production
        public const string DEVICE_NAME_INBCNDOS = "INBCNDOS"; //#08       // Future production
        public const string DEVICE_NAME_INDRMNGR = "INDRMNGR"; //#08       // Future production
        public const string DEVICE_NAME_INDRCTRL = "INDRCTRL"; //#08       // Future production
        // Device types
        public const string DEVICE_TYPE_BEACON = "BEACON";
        public const string DEVICE_TYPE_DRMNGR = "CTDOS";
        // Bootloader firmware revision support numbers
        public const string BL_VERSION_V301J4 = "3.0.1.J4"; //#06
        /// <summary>
        /// Matched by exact string equality with GenericInfo.BootloaderRevision in switch
        /// statements, so any text differing in even one character falls to the default branch.
        /// </summary>
        public const string BL_VERSION_V102 = "1.0.2";
        public const string BL_VERSION_V103 = "1.0.3";
        public const string BL_VERSION_V104 = "1.0.4";
        public const string BL_VERSION_V105 = "1.0.5";
        public const string BL_VERSION_V110 = "1.1.0";
        public const string BL_VERSION_V120 = "1.2.0";
        public const string BL_VERSION_V130 = "1.3.0";
        public const string BL_VERSION_V140 = "1.4.0";
        public const string BL_VERSION_V150 = "1.5.0";
        public const string BL_VERSION_V160 = "1.6.0";
        public const string BL_VERSION_V161 = "1.6.1";
        public const string BL_VERSION_V162 = "1.6.2";
        public const string BL_VERSION_V170 = "1.7.0";
        public const string BL_VERSION_V201 = "2.0.1";
        public const string BL_VERSION_V211 = "2.1.1";
        public const string BL_VERSION_V400 = "4.0.0"; // Current production. Ver 4.0.0 over the air is possible too.
        #endregion

        #region Global Variables
        /// <summary>
        /// Callback lambdas write into this field too, for example Disconnected and GattMtuSize, so
        /// its contents change between calls as dongle events arrive.
        /// </summary>
        public static PeerConnectionInfo peerConnectionInfo;
        public static DongleConnectionInfo dongleConnectionInfo;
        /// <summary>
        /// ConnectPairAndDiscover sets it to false on entry, so only a change made while that
        /// method runs can stop it.
        /// </summary>
        public static bool QuitNowFlag = false;
        /// <summary>
        /// True only while ConnectPairAndDiscover runs; it is cleared after both the normal path
        /// and the exception path.
        /// </summary>
        static public bool WaitingOnConnection = false;
        #endregion

        #region Public Functions
        /// <summary>
        /// Opens a communicator for the port and dongle type. On success it resets the dongle
        /// state, creates new callback objects, resets all peer state, installs the scan filter and
        /// registers the manager callback. It returns the registration result; on failure it
        /// returns the open error and leaves the rest untouched.
        /// </summary>
        public static CyApiErr ConnectToDongle(string donglePort, CyDongleInfo.CySmartDongleType dongleType)
        {
            // Any previous communicator is closed and cleared first, so at most one is held in the
            // static field, including when the recovery paths call this method again with the
            // saved port.
            if (dongleConnectionInfo.dongleCommunicator != null)
            {
                CySmartDongleMgr.GetInstance().CloseCommunicator(dongleConnectionInfo.dongleCommunicator);
                dongleConnectionInfo.dongleCommunicator = null;
            }

            // See if the port is already open
            dongleConnectionInfo.dongleInfo = new CyDongleInfo(donglePort, dongleType);
            // The out argument writes straight into the static field, so a failed attempt may
            // leave whatever value the library assigns there.
            CyApiErr result = CySmartDongleMgr.GetInstance().TryGetCySmartDongleCommunicator(dongleConnectionInfo.dongleInfo, out dongleConnectionInfo.dongleCommunicator);
            if (result.IsOK)
            {
                // Open the port succeeded
                // Initialize the dongle connection info
                dongleConnectionInfo.Port = donglePort;
                dongleConnectionInfo.Type = dongleType;
                dongleConnectionInfo.Scanning = false;

                // Initialize peer connection info
                dongleConnectionInfo.bleManagerCb = new BleMgrCallback(); //#26
                dongleConnectionInfo.bleScannerCb = new BleScanCallback(); //#26
                // Wiping the peer state here is needed because the new callback objects replace
                // the ones the old peer state was registered with; Connected, Paired and
                // GattMtuSize all return to their defaults.
                peerConnectionInfo = new PeerConnectionInfo();
                // Must come after bleScannerCb is created, because it assigns a property on that
                // object.
                SetupScanResultHandler();
                // Register for events that dongle sends and handle the events
                result = dongleConnectionInfo.dongleCommunicator.BleMgr.RegisterBleMgrCallback(dongleConnectionInfo.bleManagerCb); //#26
            }
            // Either the failed open result or the result of registering the manager callback.
            return result;
        }

        /// <summary>
        /// Installs the scan-result filter that fills scanResults. Nothing here clears the list,
        /// and duplicate filtering is disabled in both scan settings, so the same device can appear
        /// once per advertisement report until a caller clears it.
        /// </summary>
        public static void SetupScanResultHandler()
        {
            dongleConnectionInfo.bleScannerCb.ScanResultHandler = (CyScanResult result) =>
            {
                // A null result is ignored; otherwise each record is filtered on its address
                // prefix.
                if (result != null)
                {
                    // The masked address must equal one of the two accepted prefixes; for example
                    // 0x0025B9ABCDEF & 0xFFFFFF000000 = 0x0025B9000000 passes.
                    foreach (CyScanRecord scanRecord in result.ScanRecords)
                        if ((scanRecord.PeerDeviceAddress.Address & VALSAVAN_ID_MASK) == VALSAVAN_ID1 || (scanRecord.PeerDeviceAddress.Address & VALSAVAN_ID_MASK) == VALSAVAN_ID2)
                            switch (scanRecord.AdvertisementType)
                            {
                                // The five known advertisement types are all added the same way;
                                // unknown and any other types are dropped.
                                case CyBleAdvEventType.CYBLE_ADV_EVT_NON_CONN:
                                    scanResults.Add(scanRecord);
                                    break;

                                case CyBleAdvEventType.CYBLE_ADV_EVT_DIRECTED:
                                    scanResults.Add(scanRecord);
                                    break;

                                case CyBleAdvEventType.CYBLE_ADV_EVT_CONN:
                                    scanResults.Add(scanRecord);
                                    break;

                                case CyBleAdvEventType.CYBLE_ADV_EVT_IND:
                                    scanResults.Add(scanRecord);
                                    break;

                                case CyBleAdvEventType.CYBLE_ADV_EVT_SCAN:
                                    scanResults.Add(scanRecord);
                                    break;

                                case CyBleAdvEventType.CYBLE_ADV_EVT_UNKNOWN:
                                default: break;
                            }
                }
            };
        }

        /// <summary>
        /// Filled only by the handler that SetupScanResultHandler installs.
        /// </summary>
        public static List<CyScanRecord> scanResults = new List<CyScanRecord>();
        /// <summary>
        /// Starts an active or passive scan and waits up to 10 s for the status callback. It
        /// returns OK without acting when no communicator is open or a scan is already running.
        /// After a start timeout the communicator is closed and reopened, which also resets all
        /// peer state.
        /// </summary>
        public static CyApiErr StartScan(CyScanType scanType)
        {
            CyApiErr result = CyApiErr.OK;
            if ((dongleConnectionInfo.dongleCommunicator != null) && (!dongleConnectionInfo.Scanning))
            {
                // Signalled by the status handler, so the method returns only after the dongle has
                // reported the scan state or the wait has expired.
                AutoResetEvent sync = new AutoResetEvent(false);

                // Callback handler for status of the scan
                dongleConnectionInfo.bleScannerCb.ScanStatusChangedHandler = (CyScanStatus status) =>
                {
                    // Any status other than STARTED becomes an error in the captured result, which
                    // the method returns after the wait.
                    if (status != CyScanStatus.CY_SCAN_STATUS_STARTED)
                        result = new CyApiErr(Properties.Resources.error_FailedToStartTheScan + "\r\n(" + status.ToString() + ")");
                    sync.Set();
                };
                CyBleScanSettings scanSettings;
                // Only the scan type and the interval and window values (10 versus 16) differ
                // between the two settings; address type, filter policy, discovery type and
                // duplicate filtering are the same.
                if (scanType == CyScanType.CY_SCAN_ACTIVE)
                {
                    /* Active scanning is similar to passive scanning. Scanner will send scan requests to advertisers. 
                     * In response, advertiser sends scan response. 
                     * The scan response data will be reported to a dedicated callback handler registered during the scan start.
                     * Default scanning interval and windows are used for active scanning.
                     * Own address public is the use for scanning - this is a 12 bit device specific code in the lower bits in the BD-address
                     * No whitelist is used in this context. 
                     * To be used when more data (other than the advertising packages) is expected. Not recommended in general. It shall be done through GATT anyway.
                     */
                    scanSettings = new CyBleScanSettings(CyScanType.CY_SCAN_ACTIVE, 10, 10, CyInitiatorAddrType.CY_INITIATOR_OWN_ADDR_TYPE_PUBLIC, CyScanInitiatorFilterPolicy.SCAN_DISCOVERY_TYPE_GEN_DISC, CyDiscoveryType.SCAN_DISCOVERY_TYPE_GEN_DISC, 0, CyScanDuplicateFilterPolicy.SCAN_FILTER_DUPLICATE_ADV_DISABLED);
                }
                else
                {
                    /* Passive scanning is where Scanner only listens all advertising packets. 
                     * The scan parameters like scan-interval and window, own-address-type, filter-policy, 
                     * scanning-type, discovery-type etc are set before starting the scan. 
                     */
                    scanSettings = new CyBleScanSettings(CyScanType.CY_SCAN_PASSIVE, 16, 16, CyInitiatorAddrType.CY_INITIATOR_OWN_ADDR_TYPE_PUBLIC, CyScanInitiatorFilterPolicy.SCAN_DISCOVERY_TYPE_GEN_DISC, CyDiscoveryType.SCAN_DISCOVERY_TYPE_GEN_DISC, 0, CyScanDuplicateFilterPolicy.SCAN_FILTER_DUPLICATE_ADV_DISABLED);
                }

                // Send the command to the dongle to start the scan
                result = dongleConnectionInfo.dongleCommunicator.BleMgr.StartScan(scanSettings, dongleConnectionInfo.bleScannerCb);
                // The command result only says the dongle accepted the request; whether the scan
                // really started arrives later through the status handler.
                if (result.IsOK)
                {
                    // Wait for result of Start
                    if (!sync.WaitOne(SCAN_START_STOP_TIMEOUT))
                    {
                        // The error remains the timeout even if the reconnect below succeeds, and
                        // the reconnect resets Scanning to false.
                        result = new CyApiErr(Properties.Resources.error_TimeoutOccurred);
                        // Failed to receive response in expected time.  Dongle possibly is not responding.  Close the communicator and probably dongle will be rebooted in this case.
                        CySmartDongleMgr.GetInstance().CloseCommunicator(dongleConnectionInfo.dongleCommunicator);
                        // Just in case, try to reconnect
                        ConnectToDongle(dongleConnectionInfo.Port, dongleConnectionInfo.Type);
                    }
                    // Scanning becomes true only when both the command and the status callback
                    // succeeded.
                    dongleConnectionInfo.Scanning = result.IsOK;
                }
            }
            return result;
        }

        /// <summary>
        /// Stops a running scan and waits up to 10 s for the STOPPED status; it returns OK without
        /// acting when no scan is running or no communicator is open.
        /// </summary>
        public static CyApiErr StopScan()
        {
            CyApiErr result = CyApiErr.OK;
            if ((dongleConnectionInfo.dongleCommunicator != null) && (dongleConnectionInfo.Scanning))
            {
                // Signalled by the status handler once the dongle reports the new scan state.
                AutoResetEvent sync = new AutoResetEvent(false);

                // Callback handler for status of the scan
                dongleConnectionInfo.bleScannerCb.ScanStatusChangedHandler = (CyScanStatus status) =>
                {
                    // Any status other than STOPPED turns into an error that includes the status
                    // name.
                    if (status != CyScanStatus.CY_SCAN_STATUS_STOPPED)
                        result = new CyApiErr(Properties.Resources.error_FailedToStopTheScan + "\r\n(" + status.ToString() + ")");
                    sync.Set();
                };

                // Send the command to the dongle to stop the scan
                result = dongleConnectionInfo.dongleCommunicator.BleMgr.StopScan();
                // Only when the stop command was accepted does the method wait; if it was refused,
                // Scanning keeps its value.
                if (result.IsOK)
                {
                    // Wait for result of Stop
                    if (!sync.WaitOne(SCAN_START_STOP_TIMEOUT))
                        result = new CyApiErr(Properties.Resources.error_TimeoutOccurred);
                    // After a failed or timed-out stop, Scanning stays true, so all connect, read
                    // and write methods keep doing nothing and a later StopScan tries again.
                    dongleConnectionInfo.Scanning = result.IsNotOK; //#27
                }
            }
            return result;
        }

        /// <summary>
        /// Connects to the peer, pairs, sets the MTU, discovers the custom service and reads the
        /// generic info. A failed connect, or a failed step after it, is retried up to
        /// CONNECT_RETRIES times in all. The progress bar counts down one step per failed connect.
        /// QuitNowFlag, checked after each step and set by the UI during DoEvents, stops the process.
        /// If any step after connecting fails, the peer is disconnected and the dongle communicator
        /// is reopened, so the next attempt starts clean.
        /// </summary>
        public static CyApiErr ConnectPairAndDiscover(UInt64 deviceAddress, ToolStripProgressBar pBar)
        {
            // The overall outcome; it ends as the last step's result, or as a generic connect
            // error when an exception is caught.
            CyApiErr result = CyApiErr.OK;
            try
            {
                // Counts down on each failed connect and on each failed pass after a successful
                // connect, so both kinds of failure share the 100 attempts.
                int retryCounter = CONNECT_RETRIES;

                // The bar starts full and moves down on failures; it is set to 0 on the normal
                // exit.
                if (pBar != null) pBar.Value = pBar.Maximum; //#27

                // WaitingOnConnection is true from here until the method returns, including the
                // time spent inside DoEvents.
                QuitNowFlag = false;
                WaitingOnConnection = true;

                do
                {
                    // The result is reset at the top of every pass, so each attempt starts with a
                    // fresh connect rather than an error carried over from the last one.
                    result = CyApiErr.OK;
                    if (result.IsOK)
                        result = ConnectToPeer(deviceAddress);
                    // A failed connect uses up one attempt. When the counter is already 0, neither
                    // branch runs and the loop ends on its own condition.
                    if (result.IsNotOK && retryCounter > 0)
                    {
                        retryCounter--;
                        try
                        {
                            // The step is Maximum / 100 in integer division: a Maximum of 200
                            // moves 2 per failure, while a Maximum below 100 gives a step of 0 and
                            // the bar does not move. A value below Minimum throws, and the catch
                            // then sets 0.
                            if (pBar != null) pBar.Value -= pBar.Maximum / CONNECT_RETRIES; //#27
                            // Lets other UI handlers run inside this call between attempts; they
                            // see WaitingOnConnection as true while they run.
                            System.Windows.Forms.Application.DoEvents(); //#28
                        }

                        catch (Exception)
                        {
                            if (pBar != null) pBar.Value = 0;
                        }

                        // Setting the counter to 0 ends the loop with the result still failed, so
                        // the cleanup after the loop runs.
                        if (QuitNowFlag)
                            retryCounter = 0;
                    }
                    else if (result.IsOK)
                    {
                        // Tries security mode 1 level 3 first, without clearing state on failure,
                        // then level 1 with clearHandle. If level 3 sets Paired through the
                        // not-supported case, the level-1 call sees Paired and returns OK at once.
                        if (result.IsOK && !QuitNowFlag)
                            result = PairWithPeer(CySecurityLevel.CY_SEC_MODE_1_LEVEL_3, false);
                        if (result.IsNotOK && !QuitNowFlag)
                            result = PairWithPeer(CySecurityLevel.CY_SEC_MODE_1_LEVEL_1, true);
                        // The remaining steps run in a fixed order because each depends on the one
                        // before: MTU and discovery need Paired, the custom discoveries and
                        // ReadGenericInfo iterate PrimaryServices, and the lookup tables need
                        // GenericInfo.
                        if (result.IsOK && !QuitNowFlag)
                            result = SetGattMtuSizeInPeer();
                        if (result.IsOK && !QuitNowFlag)
                            result = DiscoverPrimaryServices();
                        if (result.IsOK && !QuitNowFlag)
                            result = DiscoverCustomCharacteristics();
                        if (result.IsOK && !QuitNowFlag)
                            result = DiscoverCustomDescriptors();
                        if (result.IsOK && !QuitNowFlag)
                            result = ReadGenericInfo();
                        // A failure after the connect disconnects, closes and reopens the dongle,
                        // and uses up one attempt. Because ConnectToDongle resets
                        // peerConnectionInfo, the next pass starts with Connected false.
                        if (result.IsNotOK || QuitNowFlag)
                        {
                            // Failed discovery disconnect from peer
                            DisconnectFromPeer();

                            //#38 START ++++++++++++  
                            // Close the communicator and probably dongle will be rebooted
                            CySmartDongleMgr.GetInstance().CloseCommunicator(dongleConnectionInfo.dongleCommunicator);

                            // Program is no going to reconnect if the ConnectToPeer fails
                            ConnectToDongle(dongleConnectionInfo.Port, dongleConnectionInfo.Type);
                            //#38 END +++++++++++  
                            retryCounter--;
                        }
                    }
                } while (result.IsNotOK && retryCounter > 0);
                // This cleanup also runs after the last attempt, or after a quit, so the method
                // never leaves a half-set-up link behind when it fails.
                if (result.IsNotOK || QuitNowFlag)
                {
                    // Failed discovery disconnect from peer
                    DisconnectFromPeer();

                    //#38 START +++++++++++  
                    // Close the communicator and probably dongle will be rebooted
                    CySmartDongleMgr.GetInstance().CloseCommunicator(dongleConnectionInfo.dongleCommunicator);

                    // Program is no going to reconnect if the ConnectToPeer fails
                    ConnectToDongle(dongleConnectionInfo.Port, dongleConnectionInfo.Type);
                    //#38 END +++++++++++  
                }
                // Reached on success and on failure; on the exception path the bar keeps whatever
                // value it had.
                if (pBar != null) pBar.Value = 0; //#27
            }

            catch (Exception)
            {
                // Exception: disconnect from peer
                try { DisconnectFromPeer(); } catch { }
                CySmartDongleMgr.GetInstance().CloseCommunicator(dongleConnectionInfo.dongleCommunicator);
                try { ConnectToDongle(dongleConnectionInfo.Port, dongleConnectionInfo.Type); } catch { }
                result = new CyApiErr(FentaNo.Properties.Resources.error_FailedToConnectToThePeerDevice);
            }
            // Cleared after both exits, so other code can tell that the connect sequence has
            // finished.
            WaitingOnConnection = false;
            return result;
        }

        /// <summary>
        /// Connects to the peer at the given public address and waits 120 ms for the result. On
        /// timeout it asks the dongle to cancel. On success it stores the handle, resets flags and
        /// discovery lists, and registers fresh device and GATT client callbacks. It returns OK
        /// without acting when already connected or scanning.
        /// </summary>
        private static CyApiErr ConnectToPeer(UInt64 deviceAddress)
        {
            CyApiErr result = CyApiErr.OK;
            // The handle from the callback is held here and copied into peerConnectionInfo only
            // when the wait also succeeded, so a late callback after a timeout is not committed.
            ICyBleDevice saveResult = null; //#00
            if ((!peerConnectionInfo.Connected) && (!dongleConnectionInfo.Scanning)) //#27
            {
                AutoResetEvent sync = new AutoResetEvent(false);

                // Callback handler for connection connecting status
                dongleConnectionInfo.bleManagerCb.ConnectionHandler = (CyConnectResult connectResult, CyStatus status) => //#26
                {
                    // A failed status writes the captured result, which replaces the accepted
                    // command's OK before the method checks it after the wait.
                    if (status == CyStatus.CY_STATUS_SUCCESS)
                        saveResult = connectResult.Device; //#00
                    else
                        result = new CyApiErr(FentaNo.Properties.Resources.error_FailedToConnectToThePeerDevice + "\r\n(" + status.ToString() + ")");
                    // Signalled on both success and failure, so the wait ends as soon as the
                    // dongle reports anything.
                    sync.Set();
                };

                // Callback handler for peer connection status
                dongleConnectionInfo.bleManagerCb.DisconnectionHandler = (CyBleBdAddress currentDeviceAddress, CyStatus status) => //#26
                {
                    // This handler stays installed after the connect and marks peer-initiated
                    // drops; it remains until DisconnectFromPeer replaces it.
                    if (status == CyStatus.CY_STATUS_SUCCESS)
                        peerConnectionInfo.Disconnected = true;
                };
                // Use specified device address for peer
                peerConnectionInfo.DeviceAddress = new CyBleBdAddress(deviceAddress, CyBleBdAddressType.CY_ADDRESS_PUBLIC);

                // Setup the connection settings and attempt to connect
                //#26
                var connectionSettings = new CyBleConnectionSettings(6, 6, 0, 0,
                    CyConnectionInitiatorFilterPolicy.CONN_DISCOVERY_TYPE_GEN_DISC,
                    CyInitiatorAddrType.CY_INITIATOR_OWN_ADDR_TYPE_PUBLIC,
                    0, 10, 16, 16);
                // Try to connect with the specified settings and wait for a result
                result = dongleConnectionInfo.dongleCommunicator.BleMgr.Connect(new CyConnectInfo(peerConnectionInfo.DeviceAddress, connectionSettings));
                // Only an accepted connect command is waited on; a refused command returns its own
                // error at once.
                if (result.IsOK)
                {
                    // After a timeout the pending connect is cancelled, so the dongle is not left
                    // trying to connect while the next attempt starts.
                    if (!sync.WaitOne(CONNECT_TIMEOUT))
                    {
                        result = new CyApiErr(Properties.Resources.error_TimeoutOccurred);
                        // Got a timeout cancel the connection
                        AutoResetEvent sync2 = new AutoResetEvent(false);
                        dongleConnectionInfo.bleManagerCb.CancelConnectionHandler = (status) => //#26
                        {
                            // Only signals the wait; the status of the cancel is not inspected.
                            sync2.Set();
                        };
                        // Its result and the result of the wait below are ignored, and the method
                        // still returns the timeout error.
                        dongleConnectionInfo.dongleCommunicator.BleMgr.CancelConnection(peerConnectionInfo.DeviceAddress);
                        sync2.WaitOne(CONNECT_TIMEOUT);
                    }
                    // Reached when the callback reported success within the wait; a failed status
                    // or a timeout skips all state changes.
                    if (result.IsOK)
                    {
                        // Save the device handle that came with the connection success
                        peerConnectionInfo.DeviceHandle = saveResult; //#00
                        // Paired is reset together with Connected, so the pairing step that
                        // follows always runs for a new connection.
                        peerConnectionInfo.Connected = true;
                        peerConnectionInfo.Disconnected = false;
                        peerConnectionInfo.Paired = false;
                        // Clear peer values for new connection
                        peerConnectionInfo.PrimaryServices = null;
                        // Cleared with PrimaryServices, so lists left from the previous peer
                        // cannot be mistaken for this one's until discovery runs again.
                        peerConnectionInfo.CustomDescriptorsInfo = null;
                        peerConnectionInfo.CustomCharacteristicsInfo = null;
                        // Initialize the callbacks to handle async notifications for this connection
                        peerConnectionInfo.DiscoverPrimaryServicesCallback = new BleDiscoverPrimaryServicesCallback();
                        peerConnectionInfo.DiscoverCharacteristicsCallback = new BleDiscoverCharacteristicsCallback();
                        peerConnectionInfo.DiscoverDescriptorCallback = new BleDiscoverDescriptorCallback();
                        // Carries PairingHandler; it is registered on the new device handle before
                        // any pairing starts.
                        peerConnectionInfo.DeviceCallback = new BleDeviceCallback();
                        // Register the device callback to handle asynchronous events for this peer
                        peerConnectionInfo.DeviceHandle.RegisterCallback(peerConnectionInfo.DeviceCallback);
                        // Setup the GATT client callbacks and register them with the device
                        peerConnectionInfo.GattClientCallback = new BleGattClientCallback(); //#26
                        // Registered last, after DeviceHandle has been stored, because it is
                        // reached through DeviceHandle.
                        peerConnectionInfo.DeviceHandle.GattClient.RegisterCallback(peerConnectionInfo.GattClientCallback); //#26
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Disconnects the current peer and waits up to 1 s for confirmation. Whatever the outcome,
        /// the local connection flags and handle are then cleared, so callers can always connect
        /// again. It returns OK without acting when not connected or while scanning.
        /// </summary>
        public static CyApiErr DisconnectFromPeer()
        {
            CyApiErr result = CyApiErr.OK;
            if ((peerConnectionInfo.Connected) && (!dongleConnectionInfo.Scanning)) //#27
            {
                // Signalled by the handler below once the dongle reports the disconnect.
                AutoResetEvent sync = new AutoResetEvent(false);

                // Callback handler for disconnection
                dongleConnectionInfo.bleManagerCb.DisconnectionHandler = (CyBleBdAddress deviceAddress, CyStatus status) => //#26
                {
                    // Replacing the handler ends the peer-drop tracking that ConnectToPeer
                    // installed, until the next connect installs it again.
                    if (status != CyStatus.CY_STATUS_SUCCESS)
                        result = new CyApiErr(Properties.Resources.error_FailedToDisconnectFromThePeerDevice + "\r\n(" + status.ToString() + ")");
                    sync.Set();
                };
                // Try to disconnect and wait for a result
                result = dongleConnectionInfo.dongleCommunicator.BleMgr.Disconnect(peerConnectionInfo.DeviceHandle);
                // When the disconnect command itself fails, no wait happens, but the state below
                // is still cleared.
                if (result.IsOK)
                {
                    // Wait for result of Disconnect
                    if (!sync.WaitOne(DISCONNECT_TIMEOUT))
                        result = new CyApiErr(Properties.Resources.error_TimeoutOccurred);
                }
                // Reinitialize connection info
                peerConnectionInfo.Connected = false;
                // These resets run whether the disconnect succeeded, failed or timed out;
                // discovery lists and GenericInfo are left as they were, and UpdateFirmware's
                // final message reads GenericInfo after a disconnect.
                peerConnectionInfo.Disconnected = false;
                peerConnectionInfo.Paired = false;
                peerConnectionInfo.DeviceHandle = null;
            }
            return result;
        }

        /// <summary>
        /// Pairs at the given security level with bonding requested and waits up to 1 s. It returns
        /// OK without acting when Paired is already set or a scan is running.
        /// </summary>
        private static CyApiErr PairWithPeer(CySecurityLevel cySecurityLevel, bool clearHandle)
        {
            CyApiErr result = CyApiErr.OK;
            if ((!peerConnectionInfo.Paired) && (!dongleConnectionInfo.Scanning)) //#27
            {
                // Signalled by the pairing handler whether pairing succeeded or failed.
                AutoResetEvent sync = new AutoResetEvent(false);

                // Callback handler for pairing status
                peerConnectionInfo.DeviceCallback.PairingHandler = (CyStatus status) =>
                {
                    // A failed pairing status becomes an error whose message contains the status
                    // name, which the not-supported test below looks for.
                    if (status != CyStatus.CY_STATUS_SUCCESS)
                        result = new CyApiErr(FentaNo.Properties.Resources.error_FailedToCommunicateWithPeer + "\r\n(" + status.ToString() + ")");
                    sync.Set();
                };
                // Try to pair and wait for a result
                result = peerConnectionInfo.DeviceHandle.Pair(new CyPairSettings(cySecurityLevel, false, 16, CyPairingProperties.CY_PAIR_PROPERTY_BONDING_REQ));
                if (result.IsOK)
                {
                    // Wait for result of Pairing
                    if (!sync.WaitOne(DISCONNECT_TIMEOUT)) //#26
                        result = new CyApiErr(Properties.Resources.error_TimeoutOccurred);
                    // ToUpper makes the test case-insensitive. A peer that refuses pairing is
                    // treated as paired, but the method still returns the error, and the next
                    // PairWithPeer call then returns OK because Paired is set.
                    if (result.IsOK || result.Message.ToUpper().Contains("AUTH_PAIRING_NOT_SUPPORTED"))
                        peerConnectionInfo.Paired = true;
                    else
                    {
                        // With clearHandle, a failed pairing drops the local connection state
                        // without sending a disconnect, so DisconnectFromPeer afterwards does
                        // nothing because Connected is false.
                        if (clearHandle)
                        {
                            peerConnectionInfo.DeviceHandle = null;
                            peerConnectionInfo.Connected = false;
                            peerConnectionInfo.Disconnected = false;
                            peerConnectionInfo.Paired = false;
                            peerConnectionInfo.PrimaryServices = null;
                            peerConnectionInfo.CustomDescriptorsInfo = null;
                            peerConnectionInfo.CustomCharacteristicsInfo = null;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Discovers all primary services and stores the list only when the callback reports
        /// success within 1 s; it requires Paired, and otherwise returns OK without acting.
        /// </summary>
        private static CyApiErr DiscoverPrimaryServices()
        {
            List<CyGattService> saveResult = null;
            CyApiErr result = CyApiErr.OK;
            if (peerConnectionInfo.Paired && !dongleConnectionInfo.Scanning)
            {
                saveResult = null;
                AutoResetEvent sync = new AutoResetEvent(false);

                // Callback handler for result of the discovery
                peerConnectionInfo.DiscoverPrimaryServicesCallback.DiscoveredPrimaryServicesHandler = (List<CyGattService> processResult, CyStatus status) => //#00
                {
                    // The list is kept in a local and committed only after the wait, so a callback
                    // arriving after a timeout is not used.
                    if (status == CyStatus.CY_STATUS_SUCCESS)
                        saveResult = processResult;
                    else
                        result = new CyApiErr(FentaNo.Properties.Resources.error_FailedToCommunicateWithPeer + "\r\n(" + status.ToString() + ")");
                    sync.Set();
                };
                // Try to discover primary services and wait for a result
                result = peerConnectionInfo.DeviceHandle.GattClient.DiscoverPrimaryServices(peerConnectionInfo.DiscoverPrimaryServicesCallback); //#00
                if (result.IsOK)
                {
                    // Wait for result of Discover
                    if (!sync.WaitOne(DISCONNECT_TIMEOUT)) //#26
                        result = new CyApiErr(Properties.Resources.error_TimeoutOccurred);
                    // On failure PrimaryServices keeps its previous value, which after a new
                    // connection is null.
                    if (result.IsOK)
                        peerConnectionInfo.PrimaryServices = saveResult; //#00
                }
            }
            return result;
        }

        /// <summary>
        /// Discovers the characteristics of the custom service and stores them in
        /// CustomCharacteristicsInfo. When no service qualifies, it returns OK without discovering,
        /// and the list stays null.
        /// </summary>
        private static CyApiErr DiscoverCustomCharacteristics()
        {
            List<CyGattCharacteristic> saveResult = null;
            CyApiErr result = CyApiErr.OK;
            if (peerConnectionInfo.Paired && !dongleConnectionInfo.Scanning)
            {
                saveResult = null;
                AutoResetEvent sync = new AutoResetEvent(false);
                // Both handles stay 0 unless a service qualifies, and the check below then skips
                // discovery.
                UInt16 startHandle = 0, endHandle = 0;
                // find beginning and end characteristics handles for custom service        
                foreach (CyGattService gattService in peerConnectionInfo.PrimaryServices)
                {
                    // The custom service is chosen as one without a 16-bit UUID and with at least
                    // 10 characteristics; if several qualify, the last one in the list wins,
                    // because the loop does not stop.
                    if (gattService.UUID.IsUUID16Valid == false && gattService.Characteristics.Count >= 10) //#18
                    {
                        startHandle = gattService.StartHandle;
                        endHandle = gattService.EndHandle;
                    }
                }
                // Discovery runs only when both handles are non-zero.
                if ((startHandle != 0) && (endHandle != 0))
                {
                    // Callback handler for result of the discover all characteristics
                    peerConnectionInfo.DiscoverCharacteristicsCallback.DiscoveredAllCharacteristicsHandler = (processResult, status) => //#00
                    {
                        // On success the characteristic list is held until the wait confirms it
                        // arrived in time.
                        if (status == CyStatus.CY_STATUS_SUCCESS)
                            saveResult = processResult.Characteristics; //#00
                        else
                            result = new CyApiErr(FentaNo.Properties.Resources.error_FailedToCommunicateWithPeer + "\r\n(" + status.ToString() + ")");
                        sync.Set();
                    };
                    // Try to get all characteristics and wait for a result
                    result = peerConnectionInfo.DeviceHandle.GattClient.DiscoverCharacteristics(new CyDiscoverCharacteristicsInfo(startHandle, endHandle), peerConnectionInfo.DiscoverCharacteristicsCallback);
                    if (result.IsOK)
                    {
                        // Wait for result of Discover
                        if (!sync.WaitOne(DISCONNECT_TIMEOUT)) //#26
                            result = new CyApiErr(Properties.Resources.error_TimeoutOccurred);
                        // Stored only when both the command and its callback succeeded in time.
                        if (result.IsOK)
                            peerConnectionInfo.CustomCharacteristicsInfo = saveResult; //#00
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Applies the same service choice as DiscoverCustomCharacteristics and then discovers the
        /// descriptors in that handle range; with no qualifying service it returns OK and
        /// CustomDescriptorsInfo stays null.
        /// </summary>
        private static CyApiErr DiscoverCustomDescriptors()
        {
            List<CyGattDescriptor> saveResult = null;
            CyApiErr result = CyApiErr.OK;
            if (peerConnectionInfo.Paired && !dongleConnectionInfo.Scanning)
            {
                saveResult = null;
                AutoResetEvent sync = new AutoResetEvent(false);
                UInt16 startHandle = 0, endHandle = 0;
                // find beginning and end characteristics handles for custom service
                foreach (CyGattService gattService in peerConnectionInfo.PrimaryServices)
                {
                    // Must use the same rule as the characteristic discovery so that both lists
                    // describe the same service.
                    if (gattService.UUID.IsUUID16Valid == false && gattService.Characteristics.Count >= 10) //#18
                    {
                        startHandle = gattService.StartHandle;
                        endHandle = gattService.EndHandle;
                    }
                }
                if ((startHandle != 0) && (endHandle != 0))
                {
                    // Callback handler for result of the discover descriptors
                    peerConnectionInfo.DiscoverDescriptorCallback.DiscoveredDescriptorHandler = (processResult, status) => //#00
                    {
                        // The descriptor list is kept in a local until the wait below confirms the
                        // callback came in time.
                        if (status == CyStatus.CY_STATUS_SUCCESS)
                            saveResult = processResult.Descriptors; //#00
                        else
                            result = new CyApiErr(FentaNo.Properties.Resources.error_FailedToCommunicateWithPeer + "\r\n(" + status.ToString() + ")");
                        sync.Set();
                    };
                    // Try to get all descriptors and wait for a result
                    result = peerConnectionInfo.DeviceHandle.GattClient.DiscoverDescriptors(new CyDiscoverDescriptorsInfo(startHandle, endHandle), peerConnectionInfo.DiscoverDescriptorCallback);
                    if (result.IsOK)
                    {
                        // Wait for result of Discover
                        if (!sync.WaitOne(DISCONNECT_TIMEOUT)) //#26
                            result = new CyApiErr(FentaNo.Properties.Resources.error_TimeoutOccurred);
                        // Only a successful, timely callback replaces the stored list.
                        if (result.IsOK)
                            peerConnectionInfo.CustomDescriptorsInfo = saveResult; //#00
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Requests a 512-byte ATT MTU and stores the value the peer agrees to. On failure or
        /// timeout GattMtuSize keeps its previous value, which is 0 after ConnectToDongle.
        /// </summary>
        private static CyApiErr SetGattMtuSizeInPeer()
        {
            CyApiErr result = CyApiErr.OK;
            if (peerConnectionInfo.Paired && !dongleConnectionInfo.Scanning)
            {
                AutoResetEvent sync = new AutoResetEvent(false);

                // Callback handler for result of the set GATT MTU
                peerConnectionInfo.GattClientCallback.GattMtuExchangedHandler = (CyGattExchangeMtuResult exchangeMtuResult, CyStatus status) =>
                {
                    // The negotiated value, not the requested one, is what the write methods
                    // compare against.
                    if (status == CyStatus.CY_STATUS_SUCCESS)
                        peerConnectionInfo.GattMtuSize = exchangeMtuResult.NegotiatedGattMtu;
                    else
                        result = new CyApiErr(FentaNo.Properties.Resources.error_FailedToCommunicateWithPeer + "\r\n(" + status.ToString() + ")");
                    sync.Set();
                };
                // Try to set GATT MTU size
                result = peerConnectionInfo.DeviceHandle.GattClient.ExchangeMtu(new CyGattExchangeMtuInfo(BOOTLOADER_REQUISTED_GAT_MTU_SIZE));
                if (result.IsOK)
                {
                    // A timeout sets an error, and ConnectPairAndDiscover then abandons this
                    // attempt.
                    if (!sync.WaitOne(DISCONNECT_TIMEOUT))
                        result = new CyApiErr(FentaNo.Properties.Resources.error_TimeoutOccurred);
                }
            }
            return result;
        }

        /// <summary>
        /// Reads every characteristic with the given 16-bit UUID inside the handle range. The bytes
        /// of all returned records are concatenated into numValue, and the non-zero bytes become
        /// characters of value. Both ref outputs are written only on success.
        /// </summary>
        public static CyApiErr ReadCharacteristicByUUID(CyEnumDefenitions.BLE_GATT_CHAR_TYPE_UUIDS uuid, ushort startHandle, ushort endHandle, ref string value, ref List<byte> numValue)
        {
            string saveResult = null;
            // Collects the raw bytes of all records, including zero bytes, in the order received.
            List<byte> saveNumber = new List<byte>();
            CyApiErr result = CyApiErr.OK;
            if (peerConnectionInfo.Paired && !dongleConnectionInfo.Scanning)
            {
                saveResult = null;
                AutoResetEvent sync = new AutoResetEvent(false);

                // Callback handler for result of the read
                peerConnectionInfo.GattClientCallback.CharacteristicReadByUUIDHandler = (CyReadCharacteristicByUUIDResult readResult, CyStatus status) => //#00
                {
                    if (status == CyStatus.CY_STATUS_SUCCESS)
                    {
                        foreach (CyGattReadResult gattReadResult in readResult.Records) //#18
                            foreach (byte valueByte in gattReadResult.Value)
                            {
                                saveNumber.Add(valueByte);
                                // Convert.ToChar(byte) maps each byte to the character with the
                                // same code, so {0x41, 0x00, 0x42} gives "AB", while numValue
                                // holds all three bytes; multi-byte UTF-8 text comes out as
                                // separate characters.
                                if (valueByte != 0x00) saveResult += Convert.ToChar(valueByte).ToString();
                            }
                    }
                    else
                        result = new CyApiErr(FentaNo.Properties.Resources.error_FailedToCommunicateWithPeer + "\r\n(" + status.ToString() + ")");
                    sync.Set();
                };
                // Try to read value for the specified UUID in the specified range
                result = peerConnectionInfo.DeviceHandle.GattClient.ReadCharacteristicByUUID(new CyReadCharacteristicByUUIDInfo(new CyUUID((ushort)uuid), startHandle, endHandle)); //#00
                // Only an accepted read request is waited on; a refused request returns its own
                // error.
                if (result.IsOK)
                {
                    // Wait for value
                    if (!sync.WaitOne(DISCONNECT_TIMEOUT)) //#26
                        result = new CyApiErr(Properties.Resources.error_TimeoutOccurred);
                    // When every byte was zero, saveResult is still null, so value is set to null
                    // even though the read succeeded.
                    if (result.IsOK)
                    {
                        value = saveResult;
                        numValue = saveNumber;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Reads one handle and decodes it according to format into value, or into byteArray for
        /// the byte-array format. It tries a long read first and, if that reports an error, a plain
        /// read. Any failure except a bare INVALID_HANDLE message is also shown in a message box.
        /// </summary>
        public static CyApiErr ReadCharacteristic(ushort handle, CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES format, ref string value, ref byte[] byteArray)
        {
            // Written only by the byte-array case; byteArray is replaced only when this is
            // non-null.
            byte[] saveArray = null;
            CyApiErr result = CyApiErr.OK;
            // Copied so that the handler lambda uses the format of this call.
            CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES saveFormat = format;
            // Stays null for formats with no decoder and for empty strings, so value is then left
            // as the caller passed it.
            string saveResult = null; //#38
            string resultMessage = null; //#37
            if (peerConnectionInfo.Paired && !dongleConnectionInfo.Scanning) //#26
            {
                saveArray = null;
                AutoResetEvent sync = new AutoResetEvent(false);

                // Callback handler for result of the read
                peerConnectionInfo.GattClientCallback.CharacteristicReadHandler = (CyGattReadResult readResult, CyStatus status) => //#00
                {
                    resultMessage = status.ToString(); //#37
                    if (status == CyStatus.CY_STATUS_SUCCESS)
                    {
                        // Any exception while decoding, such as a value shorter than its format
                        // needs or the default case's throw, is swallowed. The call then returns
                        // OK with value unchanged.
                        try //#27
                        {
                            switch (saveFormat)
                            {
                                case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_BOOLEAN:
                                    // Any non-zero first byte gives "1"; other bytes are ignored.
                                    saveResult = (readResult.Value[0] != 0) ? "1" : "0";//#27-1#18
                                    break;

                                case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_UINT2:
                                case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_UINT4:
                                case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_UINT8:
                                    // These narrow unsigned formats use only the first byte, so
                                    // {0x07} gives "7".
                                    saveResult = readResult.Value[0].ToString(CultureInfo.InvariantCulture); //#18
                                    break;

                                case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_INT8:
                                    // The sbyte cast reads the byte as signed: 0xFF gives "-1".
                                    saveResult = ((sbyte)readResult.Value[0]).ToString(CultureInfo.InvariantCulture); //#18
                                    break;

                                case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_UINT12:
                                case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_UINT16:
                                    // Little-endian: {0x34, 0x12} gives 0x1234, written as "4660".
                                    saveResult = (Convert.ToUInt16(readResult.Value[0] +
                                        readResult.Value[1] * 256)
                                        ).ToString(CultureInfo.InvariantCulture);//#27
                                    break;

                                case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_INT12:
                                case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_INT16:
                                    // The cast keeps the two's complement: {0xFF, 0xFF} gives -1.
                                    saveResult = ((Int16)(readResult.Value[0] +
                                        readResult.Value[1] * 256)).ToString(CultureInfo.InvariantCulture);
                                    break;

                                case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_UINT24:
                                    // Little-endian 24-bit: {0x01, 0x00, 0x01} gives 1 + 65536 =
                                    // 65537.
                                    saveResult = (Convert.ToUInt32(
                                        readResult.Value[0] +
                                        readResult.Value[1] * 256 +
                                        readResult.Value[2] * 65536)
                                        ).ToString(CultureInfo.InvariantCulture);//#27
                                    break;

                                case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_INT24:
                                    // Subtracting 2^24 when the top byte is 0x80 or more applies
                                    // the sign: {0xFF, 0xFF, 0xFF} gives 16777215 - 16777216 = -1.
                                    saveResult = (Convert.ToInt32(
                                        readResult.Value[0] +
                                        readResult.Value[1] * 256 +
                                        readResult.Value[2] * 65536 -
                                        (readResult.Value[2] >= 0x80 ? 16777216 : 0))
                                        ).ToString(CultureInfo.InvariantCulture); //#27
                                    break;

                                case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_UINT32:
                                    // The long factor on the top byte makes the whole sum 64-bit,
                                    // so {0xFF, 0xFF, 0xFF, 0xFF} gives 4294967295, which still
                                    // fits UInt32.
                                    saveResult = (Convert.ToUInt32(
                                        readResult.Value[0] +
                                        readResult.Value[1] * 256 +
                                        readResult.Value[2] * 65536 +
                                        readResult.Value[3] * 16777216L)
                                        ).ToString(CultureInfo.InvariantCulture);//#27
                                    break;

                                case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_INT32:
                                    // Computed in int: in the default unchecked context, a top
                                    // byte of 0x80 or more wraps the sum into the negative range,
                                    // so {0xFF, 0xFF, 0xFF, 0xFF} gives -1.
                                    saveResult = (Convert.ToInt32(
                                        readResult.Value[0] +
                                        readResult.Value[1] * 256 +
                                        readResult.Value[2] * 65536 +
                                        readResult.Value[3] * 16777216)
                                        ).ToString(CultureInfo.InvariantCulture);//#27
                                    break;

                                case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_UINT48:
                                    // 4294967296 is 2^32 and 1099511627776 is 2^40, so six bytes
                                    // give at most 2^48 - 1 = 281474976710655.
                                    saveResult = (Convert.ToUInt64(
                                        readResult.Value[0] +
                                        readResult.Value[1] * 256 +
                                        readResult.Value[2] * 65536 +
                                        readResult.Value[3] * 16777216L +
                                        readResult.Value[4] * 4294967296 +
                                        readResult.Value[5] * 1099511627776)
                                        ).ToString(CultureInfo.InvariantCulture);//#27
                                    break;

                                case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_INT48:
                                    // Subtracting 2^48 when the sixth byte is 0x80 or more applies
                                    // the sign: six 0xFF bytes give -1.
                                    saveResult = (Convert.ToInt64(
                                        readResult.Value[0] +
                                        readResult.Value[1] * 256 +
                                        readResult.Value[2] * 65536 +
                                        readResult.Value[3] * 16777216L +
                                        readResult.Value[4] * 4294967296 +
                                        readResult.Value[5] * 1099511627776 -
                                        (readResult.Value[5] >= 0x80 ? 281474976710656 : 0))
                                        ).ToString(CultureInfo.InvariantCulture); //#27
                                    break;

                                case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_UINT64:
                                    // The sum is computed as long. In the default unchecked
                                    // context a top byte of 0x80 or more goes negative, and the
                                    // UInt64 cast restores the bit pattern: eight 0xFF bytes give
                                    // 18446744073709551615.
                                    saveResult = ((UInt64)(
                                        readResult.Value[0] +
                                        readResult.Value[1] * 256 +
                                        readResult.Value[2] * 65536 +
                                        readResult.Value[3] * 16777216L +
                                        readResult.Value[4] * 4294967296 +
                                        readResult.Value[5] * 1099511627776 +
                                        readResult.Value[6] * 281474976710656 +
                                        readResult.Value[7] * 72057594037927936)
                                        ).ToString(CultureInfo.InvariantCulture);//#27
                                    break;

                                case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_INT64:
                                    // Eight bytes fill the long exactly, so its two's complement
                                    // already carries the sign: eight 0xFF bytes give -1.
                                    saveResult = (Convert.ToInt64(
                                        readResult.Value[0] +
                                        readResult.Value[1] * 256 +
                                        readResult.Value[2] * 65536 +
                                        readResult.Value[3] * 16777216L +
                                        readResult.Value[4] * 4294967296 +
                                        readResult.Value[5] * 1099511627776 +
                                        readResult.Value[6] * 281474976710656 +
                                        readResult.Value[7] * 72057594037927936)
                                        ).ToString(CultureInfo.InvariantCulture);//#27
                                    break;

                                case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_HEX_STRING_1:
                                    // Each byte becomes two uppercase hex digits in received
                                    // order; the wider cases just join more bytes, so {0x0A, 0x1B}
                                    // as HEX_STRING_2 gives "0A1B".
                                    saveResult = BitConverter.ToString(readResult.Value, 0, 1).Replace("-", string.Empty);
                                    break;

                                case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_HEX_STRING_2:
                                    saveResult = BitConverter.ToString(readResult.Value, 0, 1).Replace("-", string.Empty) +
                                                  BitConverter.ToString(readResult.Value, 1, 1).Replace("-", string.Empty);
                                    break;

                                case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_HEX_STRING_3:
                                    saveResult = BitConverter.ToString(readResult.Value, 0, 1).Replace("-", string.Empty) +
                                                  BitConverter.ToString(readResult.Value, 1, 1).Replace("-", string.Empty) +
                                                  BitConverter.ToString(readResult.Value, 2, 1).Replace("-", string.Empty);
                                    break;

                                case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_HEX_STRING_4:
                                    saveResult = BitConverter.ToString(readResult.Value, 0, 1).Replace("-", string.Empty) +
                                                  BitConverter.ToString(readResult.Value, 1, 1).Replace("-", string.Empty) +
                                                  BitConverter.ToString(readResult.Value, 2, 1).Replace("-", string.Empty) +
                                                  BitConverter.ToString(readResult.Value, 3, 1).Replace("-", string.Empty);
                                    break;

                                case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_UTF8_STRING:
                                case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_UTF16_STRING:
                                    // An empty value leaves saveResult null, so value keeps the
                                    // caller's text.
                                    if (readResult.Value.Length == 0) break;
                                    foreach (byte valueByte in readResult.Value)
                                    {
                                        // Zero bytes are dropped and every other byte becomes one
                                        // character: {0x48, 0x69, 0x00, 0x00} gives "Hi". The
                                        // UTF16 format is handled the same way, byte by byte.
                                        if (valueByte != 0x00) saveResult += Convert.ToChar(valueByte);
                                    }
                                    break;

                                case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_BYTE_ARRAY:
                                    // Returns the received array itself; value is left as passed.
                                    saveArray = readResult.Value;
                                    break;

                                case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_UINT128:
                                case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_INT128:

                                case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_IEEE754_FP32:
                                case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_IEEE754_FP64:
                                case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_IEEE11073_SFLOAT16:
                                case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_IEEE11073_FLOAT32:
                                case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_IEEE20601_FORMAT:
                                case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_OPAQUE_STRUCTURE:
                                    // These formats are read but produce no output, so value and
                                    // byteArray stay as the caller passed them.
                                    break;

                                default:
                                    throw new ArgumentOutOfRangeException();
                            }
                        } //#27
                        catch (Exception) { };
                    }
                    else
                    {
                        // This branch keeps the message equal to the bare status name. The
                        // INVALID_HANDLE comparisons here and in ReadCustomInfo match only
                        // messages built this way, because the other branch adds resource text in
                        // front.
                        if ((int)status == 65037) //18 workaround for empty characteristics 
                            result = new CyApiErr(status.ToString()); // D14 error codes are difficult to add in resources, too many resource lines, better to keep it simple
                        else
                            result = new CyApiErr(FentaNo.Properties.Resources.error_FailedToCommunicateWithPeer + "\r\n(" + status.ToString() + ")");
                    }
                    // Signalled after success or failure, so the wait ends as soon as the read
                    // completes.
                    sync.Set();
                };
                // Try to read value for the specified attribute handle
                result = peerConnectionInfo.DeviceHandle.GattClient.ReadLongCharacteristic(new CyGattReadInfo(handle));
                // A refused long-read request skips both waits and returns its error directly.
                if (result.IsOK)//#26
                {
                    // Wait for value
                    if (!sync.WaitOne(DISCONNECT_TIMEOUT)) result = new CyApiErr(FentaNo.Properties.Resources.error_TimeoutOccurred); //#26
                    else if (result.IsNotOK)//#26
                    {
                        // Clears any stray signal so that the second wait ends only on the plain
                        // read's own callback.
                        sync.Reset();//#26
                        // The command's result replaces the long read's error, and the handler
                        // writes only on failure, so a successful plain read makes the call
                        // succeed.
                        result = peerConnectionInfo.DeviceHandle.GattClient.ReadCharacteristic(new CyGattReadInfo(handle)); //#00
                        if (result.IsOK)//#26
                            if (!sync.WaitOne(DISCONNECT_TIMEOUT)) result = new CyApiErr(FentaNo.Properties.Resources.error_TimeoutOccurred); //#26
                    }
                    // Outputs are copied only when decoding produced something, so a caller's
                    // default value survives unsupported formats and empty strings.
                    if (result.IsOK)
                    {
                        if (saveResult != null)
                            value = saveResult;
                        if (saveArray != null)
                            byteArray = saveArray;
                    }
                }
            }
            // The box also appears when this method is called from ReadCustomInfo, once for each
            // entry that fails with any error other than the bare INVALID_HANDLE message.
            if (result.IsNotOK)
            {
                if (result.Message != CyStatus.CY_STATUS_ERROR_INVALID_HANDLE.ToString()) //#37
                    MessageBox.Show(result.Message, @"ERROR...", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return result;
        }

        /// <summary>
        /// Encodes value, or uses byteArray, according to format and writes it to the handle, using
        /// a long write when the payload is longer than the negotiated MTU. It waits up to 1 s for
        /// the write callback and returns OK without acting when not paired or while scanning.
        /// </summary>
        public static CyApiErr WriteCharacteristic(ushort handle, CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES format, string value, byte[] byteArray = null)
        {
            CyApiErr result = CyApiErr.OK;
            if (peerConnectionInfo.Paired && !dongleConnectionInfo.Scanning)
            {
                byte[] sendArray = null;
                List<byte> bytes = new List<byte>();

                // Callback handler for result of the write
                AutoResetEvent sync = new AutoResetEvent(false);
                // Signalled after any write result; only a failed status changes the captured
                // result.
                peerConnectionInfo.GattClientCallback.CharacteristicWriteHandler = (CyGattWriteResult writeResult, CyStatus status) => //#26
                {
                    if (status != CyStatus.CY_STATUS_SUCCESS)
                        result = new CyApiErr(FentaNo.Properties.Resources.error_FailedToCommunicateWithPeer + "\r\n(" + status.ToString() + ")"); //#26
                    sync.Set();
                };
                switch (format)
                {
                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_BOOLEAN:
                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_UINT2:
                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_UINT4:
                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_UINT8:
                        // Parses decimal text into one byte: "255" gives {0xFF}; text that does
                        // not parse, or a value over 255, throws, and this method does not catch
                        // it.
                        sendArray = new[] { Convert.ToByte(value) };
                        break;

                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_INT8:
                        // Two's complement in one byte: "-1" gives {0xFF}.
                        sendArray = new[] { (byte)Convert.ToSByte(value) };
                        break;

                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_UINT12:
                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_UINT16:
                        // BitConverter follows the machine byte order; on little-endian machines
                        // "4660" gives {0x34, 0x12}, the same order ReadCharacteristic decodes.
                        sendArray = BitConverter.GetBytes(Convert.ToUInt16(value));
                        break;

                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_INT12:
                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_INT16:
                        sendArray = BitConverter.GetBytes(Convert.ToInt16(value));
                        break;

                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_UINT24:
                        // Keeps the three low bytes: "65537" gives {0x01, 0x00, 0x01}; anything
                        // above 16777215 loses its top byte.
                        sendArray = BitConverter.GetBytes(Convert.ToUInt32(value)); sendArray = new[] { sendArray[0], sendArray[1], sendArray[2] };
                        break;

                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_INT24:
                        // The three low bytes of the Int32 keep the 24-bit two's complement: "-1"
                        // gives {0xFF, 0xFF, 0xFF}.
                        sendArray = BitConverter.GetBytes(Convert.ToInt32(value)); sendArray = new[] { sendArray[0], sendArray[1], sendArray[2] };
                        break;

                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_UINT32:
                        sendArray = BitConverter.GetBytes(Convert.ToUInt32(value));
                        break;

                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_INT32:
                        sendArray = BitConverter.GetBytes(Convert.ToInt32(value));
                        break;

                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_UINT48:
                        // Keeps the six low bytes of the 64-bit value, matching the six bytes
                        // ReadCharacteristic decodes for 48-bit formats.
                        sendArray = BitConverter.GetBytes(Convert.ToUInt64(value)); sendArray = new[] { sendArray[0], sendArray[1], sendArray[2], sendArray[3], sendArray[4], sendArray[5] };
                        break;

                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_INT48:
                        sendArray = BitConverter.GetBytes(Convert.ToInt64(value)); sendArray = new[] { sendArray[0], sendArray[1], sendArray[2], sendArray[3], sendArray[4], sendArray[5] };
                        break;

                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_UINT64:
                        sendArray = BitConverter.GetBytes(Convert.ToUInt64(value));
                        break;

                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_INT64:
                        sendArray = BitConverter.GetBytes(Convert.ToInt64(value));
                        break;

                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_HEX_STRING_1:
                        // Reads fixed two-character hex pairs from the start of value, so "0A"
                        // gives {0x0A}; extra characters are ignored, and a shorter string throws
                        // from Substring.
                        bytes.Add(Convert.ToByte(value.Substring(0, 2), 16));
                        sendArray = bytes.ToArray();
                        break;

                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_HEX_STRING_2:
                        bytes.Add(Convert.ToByte(value.Substring(0, 2), 16));
                        bytes.Add(Convert.ToByte(value.Substring(2, 2), 16));
                        sendArray = bytes.ToArray();
                        break;

                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_HEX_STRING_3:
                        bytes.Add(Convert.ToByte(value.Substring(0, 2), 16));
                        bytes.Add(Convert.ToByte(value.Substring(2, 2), 16));
                        bytes.Add(Convert.ToByte(value.Substring(4, 2), 16));
                        sendArray = bytes.ToArray();
                        break;

                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_HEX_STRING_4:
                        bytes.Add(Convert.ToByte(value.Substring(0, 2), 16));
                        bytes.Add(Convert.ToByte(value.Substring(2, 2), 16));
                        bytes.Add(Convert.ToByte(value.Substring(4, 2), 16));
                        bytes.Add(Convert.ToByte(value.Substring(6, 2), 16));
                        sendArray = bytes.ToArray();
                        break;

                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_UTF8_STRING:
                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_UTF16_STRING:
                        // Pads with zero bytes up to a total of 8 counted in characters, not
                        // bytes: "Hi" gives {0x48, 0x69} plus six zero bytes, while text of 8 or
                        // more characters gets no padding.
                        sendArray = Encoding.UTF8.GetBytes(value);
                        bytes = sendArray.ToList();
                        for (int byteCount = 0; byteCount < (8 - value.Length); byteCount++)
                            bytes.Add(0x00);
                        sendArray = bytes.ToArray();
                        break;

                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_BYTE_ARRAY:
                        // The caller's array is sent as is; BootloaderCommand uses this path for
                        // its packets.
                        sendArray = byteArray;
                        break;

                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_UINT128:
                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_INT128:
                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_IEEE754_FP32:
                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_IEEE754_FP64:
                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_IEEE11073_SFLOAT16:
                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_IEEE11073_FLOAT32:
                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_IEEE20601_FORMAT:
                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_OPAQUE_STRUCTURE:
                        break;

                    default:
                        throw new ArgumentOutOfRangeException();
                }
                // The length check picks the long write: with a negotiated MTU of 512, a 513-byte
                // payload goes through WriteLongCharacteristic, and with GattMtuSize still 0 every
                // non-empty payload does.
                if (sendArray.Length > peerConnectionInfo.GattMtuSize) //18
                    result = peerConnectionInfo.DeviceHandle.GattClient.WriteLongCharacteristic(new CyGattWriteInfo(handle, sendArray)); //#00
                else
                    result = peerConnectionInfo.DeviceHandle.GattClient.WriteCharacteristic(new CyGattWriteInfo(handle, sendArray)); //#00

                if (result.IsOK)
                {
                    // A timeout turns an accepted write into an error even if the peer applied the
                    // value.
                    if (!sync.WaitOne(DISCONNECT_TIMEOUT)) result = new CyApiErr(FentaNo.Properties.Resources.error_TimeoutOccurred); //#26
                }
            }
            return result;
        }

        /// <summary>
        /// Mirrors WriteCharacteristic for descriptors, but signed and unsigned formats of the same
        /// width share one branch and parse the text as unsigned. Signed values must therefore be
        /// given in unsigned form, for example "65535" for the 16-bit pattern of -1.
        /// </summary>
        public static CyApiErr WriteDescriptor(ushort handle, CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES format, string value, byte[] byteArray)
        {
            CyApiErr result = CyApiErr.OK;
            if (peerConnectionInfo.Paired && !dongleConnectionInfo.Scanning)
            {
                byte[] sendArray = null;
                List<byte> bytes = new List<byte>();

                // Callback handler for result of the write
                AutoResetEvent sync = new AutoResetEvent(false);
                // Signalled for every descriptor write result; a failed status becomes the
                // returned error.
                peerConnectionInfo.GattClientCallback.DescriptorWriteHandler = (CyGattWriteResult writeResult, CyStatus status) => //#26
                {
                    if (status != CyStatus.CY_STATUS_SUCCESS)
                        result = new CyApiErr(FentaNo.Properties.Resources.error_FailedToCommunicateWithPeer + "\r\n(" + status.ToString() + ")");//#26
                    sync.Set();
                };
                switch (format)
                {
                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_BOOLEAN:
                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_UINT2:
                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_UINT4:
                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_UINT8:
                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_INT8:
                        // INT8 goes through Convert.ToByte here as well, so "-1" throws, while
                        // "255" writes 0xFF.
                        sendArray = new[] { Convert.ToByte(value) };
                        break;

                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_UINT12:
                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_UINT16:
                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_INT12:
                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_INT16:
                        // Both 16-bit formats are parsed with ToUInt16, so text must be within 0
                        // to 65535.
                        sendArray = BitConverter.GetBytes(Convert.ToUInt16(value));
                        break;

                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_UINT24:
                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_INT24:
                        // Parsed as UInt32 and cut to the three low bytes: "16777215" gives {0xFF,
                        // 0xFF, 0xFF}.
                        sendArray = BitConverter.GetBytes(Convert.ToUInt32(value)); sendArray = new[] { sendArray[0], sendArray[1], sendArray[2] };
                        break;

                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_UINT32:
                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_INT32:
                        sendArray = BitConverter.GetBytes(Convert.ToUInt32(value));
                        break;

                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_UINT48:
                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_INT48:
                        // Parsed as UInt64 and cut to six bytes, so values must be non-negative.
                        sendArray = BitConverter.GetBytes(Convert.ToUInt64(value)); sendArray = new[] { sendArray[0], sendArray[1], sendArray[2], sendArray[3], sendArray[4], sendArray[5] };
                        break;

                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_UINT64:
                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_INT64:
                        sendArray = BitConverter.GetBytes(Convert.ToUInt64(value));
                        break;

                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_HEX_STRING_1:
                        bytes.Add(Convert.ToByte(value.Substring(0, 2), 16));
                        sendArray = bytes.ToArray();
                        break;

                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_HEX_STRING_2:
                        bytes.Add(Convert.ToByte(value.Substring(0, 2), 16));
                        bytes.Add(Convert.ToByte(value.Substring(2, 2), 16));
                        sendArray = bytes.ToArray();
                        break;

                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_HEX_STRING_3:
                        bytes.Add(Convert.ToByte(value.Substring(0, 2), 16));
                        bytes.Add(Convert.ToByte(value.Substring(2, 2), 16));
                        bytes.Add(Convert.ToByte(value.Substring(4, 2), 16));
                        sendArray = bytes.ToArray();
                        break;

                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_HEX_STRING_4:
                        bytes.Add(Convert.ToByte(value.Substring(0, 2), 16));
                        bytes.Add(Convert.ToByte(value.Substring(2, 2), 16));
                        bytes.Add(Convert.ToByte(value.Substring(4, 2), 16));
                        bytes.Add(Convert.ToByte(value.Substring(6, 2), 16));
                        sendArray = bytes.ToArray();
                        break;

                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_UTF8_STRING:
                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_UTF16_STRING:
                        sendArray = Encoding.UTF8.GetBytes(value);
                        bytes = sendArray.ToList();
                        // The same character-count padding to 8 as in WriteCharacteristic.
                        for (int byteCount = 0; byteCount < (8 - value.Length); byteCount++)
                            bytes.Add(0x00);
                        sendArray = bytes.ToArray();
                        break;

                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_BYTE_ARRAY:
                        // UpdateFirmware writes the CCCD value through this path as a two-byte
                        // array.
                        sendArray = byteArray;
                        break;

                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_UINT128:
                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_INT128:
                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_IEEE754_FP32:
                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_IEEE754_FP64:
                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_IEEE11073_SFLOAT16:
                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_IEEE11073_FLOAT32:
                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_IEEE20601_FORMAT:
                    case CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_OPAQUE_STRUCTURE:
                        break;

                    default:
                        throw new ArgumentOutOfRangeException();
                }
                // Same long-write rule as WriteCharacteristic: payloads longer than GattMtuSize
                // use WriteLongDescriptor.
                if (sendArray.Length > peerConnectionInfo.GattMtuSize) //#18
                    result = peerConnectionInfo.DeviceHandle.GattClient.WriteLongDescriptor(new CyGattWriteInfo(handle, sendArray)); //#00
                else
                    result = peerConnectionInfo.DeviceHandle.GattClient.WriteDescriptor(new CyGattWriteInfo(handle, sendArray)); //#00
                if (result.IsOK)
                {
                    // The captured result, possibly set by the handler, is what the caller gets
                    // after the wait.
                    if (!sync.WaitOne(DISCONNECT_TIMEOUT)) result = new CyApiErr(FentaNo.Properties.Resources.error_TimeoutOccurred); //#26
                }
            }
            return result;
        }

        /// <summary>
        /// Walks the primary services and, for the 16-bit Generic Access, Device Information and
        /// Battery services, reads their strings into GenericInfo. After the first failed read, the
        /// remaining services are skipped. Trailing underscores are trimmed from the model number
        /// at the end, because the lookup tables are keyed on the trimmed name.
        /// </summary>
        public static CyApiErr ReadGenericInfo()
        {
            CyApiErr result = CyApiErr.OK;

            //#18 START
            //Actual reading of some generic fields
            foreach (CyGattService gattService in peerConnectionInfo.PrimaryServices)
            {
                // Services with 128-bit UUIDs are skipped; once result fails, no further reads are
                // made, although the loop continues.
                if (result.IsOK && gattService.UUID.IsUUID16Valid)
                {
                    switch (gattService.UUID.UUID16)
                    {
                        //Read Generic access
                        case (ushort)CySmart.Common.Base.CyEnumDefenitions.BLE_SVC_TYPE.GENERICACCESS:
                            if (result.IsOK)
                                result = ReadCharacteristicByUUID(CyEnumDefenitions.BLE_GATT_CHAR_TYPE_UUIDS.CYBLE_UUID_CHAR_DEVICE_NAME, gattService.StartHandle, gattService.EndHandle, ref peerConnectionInfo.GenericInfo.DeviceName, ref peerConnectionInfo.GenericInfo.BattLevelData); //#00
                            break;
                        //Read device info
                        case (ushort)CySmart.Common.Base.CyEnumDefenitions.BLE_SVC_TYPE.DEVICEINFO:
                            if (result.IsOK)
                                result = ReadCharacteristicByUUID(CyEnumDefenitions.BLE_GATT_CHAR_TYPE_UUIDS.CYBLE_UUID_CHAR_MANUFACTURER_NAME, gattService.StartHandle, gattService.EndHandle, ref peerConnectionInfo.GenericInfo.ManufacturerName, ref peerConnectionInfo.GenericInfo.BattLevelData);//#00
                            if (result.IsOK)
                                result = ReadCharacteristicByUUID(CyEnumDefenitions.BLE_GATT_CHAR_TYPE_UUIDS.CYBLE_UUID_CHAR_MODEL_NUMBER, gattService.StartHandle, gattService.EndHandle, ref peerConnectionInfo.GenericInfo.ModelNumber, ref peerConnectionInfo.GenericInfo.BattLevelData);//#00
                            if (result.IsOK)
                                result = ReadCharacteristicByUUID(CyEnumDefenitions.BLE_GATT_CHAR_TYPE_UUIDS.CYBLE_UUID_CHAR_HARDWARE_REV, gattService.StartHandle, gattService.EndHandle, ref peerConnectionInfo.GenericInfo.HardwareRevision, ref peerConnectionInfo.GenericInfo.BattLevelData);//#00
                            if (result.IsOK)
                                result = ReadCharacteristicByUUID(CyEnumDefenitions.BLE_GATT_CHAR_TYPE_UUIDS.CYBLE_UUID_CHAR_SOFTWARE_REV, gattService.StartHandle, gattService.EndHandle, ref peerConnectionInfo.GenericInfo.FirmwareRevision, ref peerConnectionInfo.GenericInfo.BattLevelData);//#00
                            if (result.IsOK)
                                result = ReadCharacteristicByUUID(CyEnumDefenitions.BLE_GATT_CHAR_TYPE_UUIDS.CYBLE_UUID_CHAR_FIRMWARE_REV, gattService.StartHandle, gattService.EndHandle, ref peerConnectionInfo.GenericInfo.BootloaderRevision, ref peerConnectionInfo.GenericInfo.BattLevelData);//#00
                            if (result.IsOK)
                            {
                                // The device information handle range is stored only when all five
                                // reads succeeded.
                                peerConnectionInfo.GenericInfo.StartHandle = gattService.StartHandle;
                                peerConnectionInfo.GenericInfo.EndHandle = gattService.EndHandle;
                            }
                            break;
                        //Read battery level
                        case (ushort)CySmart.Common.Base.CyEnumDefenitions.BLE_SVC_TYPE.BATTERY:
                            if (result.IsOK)
                                result = ReadCharacteristicByUUID(CyEnumDefenitions.BLE_GATT_CHAR_TYPE_UUIDS.CYBLE_UUID_CHAR_BATTERY_LEVEL, gattService.StartHandle, gattService.EndHandle, ref peerConnectionInfo.GenericInfo.BattLevelPercentage, ref peerConnectionInfo.GenericInfo.BattLevelData);//#00
                            // The first raw byte replaces the text the read produced: {0x64} reads
                            // as "d" and becomes "100".
                            if (result.IsOK)
                                peerConnectionInfo.GenericInfo.BattLevelPercentage = Convert.ToString(peerConnectionInfo.GenericInfo.BattLevelData[0]);
                            break;
                    }
                }
            }

            if (peerConnectionInfo.GenericInfo.ModelNumber.Length > 0)
            {
                // Only trailing underscores are removed, so "CT868BLE__" becomes "CT868BLE", while
                // underscores inside the name stay.
                peerConnectionInfo.GenericInfo.ModelNumber = peerConnectionInfo.GenericInfo.ModelNumber.TrimEnd('_');
            }
            return result;
        }

        /// <summary>
        /// Reads every entry of the family's table for this model and bootloader revision: first
        /// the description, then the value. The table ends at its last entry or at an entry whose
        /// SRV is 0. Entries whose handle does not exist
        /// on the device are skipped. Any other read error stops with a failure. With
        /// filterCounters, UINT32 entries are left out. peerCustomInfo must be non-null, because
        /// Add below is called without a check.
        /// </summary>
        public static CyApiErr ReadCustomInfo(ref List<PeerCustomInfo> peerCustomInfo, bool filterCounters)
        {
            // Ends as OK unless the model or revision is unknown or a read fails with an error
            // other than the bare INVALID_HANDLE message.
            CyApiErr result = CyApiErr.OK;
            #region Declarations
            // Receives the byte-array output of every read; byte-array entries therefore never
            // reach the list, because their text value stays null.
            byte[] tmpByteArray = null;
            int counter = 0;
            #endregion
            // The first name list containing the model number decides the table; the CTDOS list
            // maps to CTWUT_DATA_ARRAY. A model in none of the lists makes the device
            // incompatible.
            CyEnumDefenitions.CTxxxxxx_DATA_HANDLE_STRUCT[,] table =
                CyEnumDefenitions.CT868BLE_MODEL_NAME.Contains(peerConnectionInfo.GenericInfo.ModelNumber) ? CyEnumDefenitions.CT868BLE_DATA_ARRAY :
                CyEnumDefenitions.CTBEACON_MODEL_NAME.Contains(peerConnectionInfo.GenericInfo.ModelNumber) ? CyEnumDefenitions.CTBEACON_DATA_ARRAY :
                CyEnumDefenitions.CTDOS_MODEL_NAME.Contains(peerConnectionInfo.GenericInfo.ModelNumber) ? CyEnumDefenitions.CTWUT_DATA_ARRAY :
                CyEnumDefenitions.CTDRMNGR_MODEL_NAME.Contains(peerConnectionInfo.GenericInfo.ModelNumber) ? CyEnumDefenitions.CTDRMNGR_DATA_ARRAY : null;
            if (table != null) //#08
            {
                // Only these bootloader revisions allow reading; any other revision text is
                // reported as not compatible, even when the model is known.
                switch (peerConnectionInfo.GenericInfo.BootloaderRevision)
                {
                    //start 1.0.2 ; HEM-OWR 
                    case BL_VERSION_V301J4://#06
                    case BL_VERSION_V102:
                    //end 1.1.0; HEM
                    case BL_VERSION_V103:
                    case BL_VERSION_V104:
                    case BL_VERSION_V105:
                    //start 4.0.0; HEM-OWR 
                    case BL_VERSION_V400:
                    //end 4.0.0; HEM-OWR 
                    case BL_VERSION_V110:
                    case BL_VERSION_V120:
                    case BL_VERSION_V130:
                    case BL_VERSION_V140:
                    case BL_VERSION_V150:
                    case BL_VERSION_V160:
                    case BL_VERSION_V161:
                    case BL_VERSION_V162:
                    case BL_VERSION_V170:
                    case BL_VERSION_V201:
                    case BL_VERSION_V211:
                        // The list is emptied before filling, so it holds only this read's
                        // entries.
                        if (peerCustomInfo != null) peerCustomInfo.Clear();
                        counter = 0; //#08
                        // The row comes from GetBleHandlerTableIndex for this model and revision.
                        // Entries are read column by column until the row ends or an entry has SRV
                        // 0.
                        while (counter < table.GetLength(1) && GetTableEntry(table, GetBleHandlerTableIndex(), counter).SRV != 0) //#08
                        {
                            //Read Description for value
                            string descriptorValue = null;//#18
                            // The description is always decoded as UTF-8 text, whatever the
                            // value's format.
                            CyApiErr result1 = ReadCharacteristic(GetTableEntry(table, GetBleHandlerTableIndex(), counter).DESC, CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_UTF8_STRING, ref descriptorValue, ref tmpByteArray);//#08 #18
                            //Read value
                            string customInfoValue = null;//#18
                            // The value uses the entry's own format, so numeric entries come back
                            // as decimal text.
                            CyApiErr result2 = ReadCharacteristic(GetTableEntry(table, GetBleHandlerTableIndex(), counter).CHAR, GetTableEntry(table, GetBleHandlerTableIndex(), counter).FORMAT, ref customInfoValue, ref tmpByteArray);//#08 #18
                            // Save the values if all reads are OK
                            if (result1 == CyApiErr.OK && result2 == CyApiErr.OK)
                            {
                                // With filterCounters set, UINT32 entries are left out; an entry
                                // whose value decoded to null, such as a byte array, is also left
                                // out.
                                if (
                                    (!filterCounters || GetTableEntry(table, GetBleHandlerTableIndex(), counter).FORMAT != CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_CPFD_UINT32)
                                    && customInfoValue != null)
                                {
                                    // Each added row copies handle, format and visibility from the
                                    // table, so callers can write the value back with the same
                                    // format.
                                    peerCustomInfo.Add(new PeerCustomInfo()
                                    {
                                        Handle = GetTableEntry(table, GetBleHandlerTableIndex(), counter).CHAR,//#08 GetBleHandlerTableIndex()
                                        Description = descriptorValue, //#18
                                        Value = customInfoValue, //#18
                                        Format = (ushort)GetTableEntry(table, GetBleHandlerTableIndex(), counter).FORMAT,//#08 GetBleHandlerTableIndex()
                                        Visible = GetTableEntry(table, GetBleHandlerTableIndex(), counter).VISIBLE//#08 GetBleHandlerTableIndex()
                                    });
                                }
                            } //#18
                            else if ((result1.IsNotOK && result1.Message != CyStatus.CY_STATUS_ERROR_INVALID_HANDLE.ToString()) || (result2.IsNotOK && result2.Message != CyStatus.CY_STATUS_ERROR_INVALID_HANDLE.ToString()))
                            {
                                result = new CyApiErr(FentaNo.Properties.Resources.error_FailedDuringReadAction); //#18
                                break;
                            }
                            // Advances to the next column; the bound check above stops at the
                            // row's last entry.
                            counter++;//#08
                        }
                        break;

                    default:
                        result = new CyApiErr(FentaNo.Properties.Resources.error_NotACompatibleDevice); // #08
                        break;
                }
            }
            else
            {
                result = new CyApiErr(FentaNo.Properties.Resources.error_NotACompatibleDevice); //#08
            }
            return result;
        }

        /// <summary>
        /// Returns a handle-table entry. A row past the table's end falls back to row 0, as unknown
        /// revisions do, and a column past the row's end to the row's last entry.
        /// </summary>
        public static CyEnumDefenitions.CTxxxxxx_DATA_HANDLE_STRUCT GetTableEntry(CyEnumDefenitions.CTxxxxxx_DATA_HANDLE_STRUCT[,] table, int row, int column)
        {
            // Tables are two-dimensional, with rows for revisions and columns for entries.
            if (row >= table.GetLength(0)) row = 0;
            // For a table of 14 rows by 20 columns, row 20 becomes row 0 and column 25 becomes
            // column 19; negative indices are not adjusted.
            if (column >= table.GetLength(1)) column = table.GetLength(1) - 1;
            return table[row, column];
        }

        /// <summary>
        /// Maps model family and bootloader revision to a row of the handle table. CT868BLE
        /// revisions map to rows 0 to 13 in order, with 3.0.1.J4 sharing row 0. CTBEACON uses row 0
        /// only for 2.0.1 and row 1 otherwise. The CTDOS and CTDRMNGR families and unknown models
        /// always get row 0.
        /// </summary>
        public static int GetBleHandlerTableIndex()
        {
            if (CyEnumDefenitions.CT868BLE_MODEL_NAME.Contains(peerConnectionInfo.GenericInfo.ModelNumber))
            {
                switch (peerConnectionInfo.GenericInfo.BootloaderRevision)
                {
                    case BL_VERSION_V301J4: //#06
                    case BL_VERSION_V102: return 0;
                    case BL_VERSION_V103: return 1;
                    case BL_VERSION_V104: return 2;
                    case BL_VERSION_V105: return 3;
                    case BL_VERSION_V110: return 4;
                    case BL_VERSION_V120: return 5;
                    case BL_VERSION_V130: return 6;
                    case BL_VERSION_V140: return 7;
                    case BL_VERSION_V150: return 8;
                    case BL_VERSION_V160: return 9;
                    case BL_VERSION_V161: return 10;
                    case BL_VERSION_V162: return 11;
                    case BL_VERSION_V170: return 12;
                    case BL_VERSION_V400: return 13;
                    // Revisions without a row, such as 2.0.1 and 2.1.1 on this family, use row 0.
                    default: return 0;
                }
            }
            else if (CyEnumDefenitions.CTBEACON_MODEL_NAME.Contains(peerConnectionInfo.GenericInfo.ModelNumber))
            {
                switch (peerConnectionInfo.GenericInfo.BootloaderRevision)
                {
                    case BL_VERSION_V201: return 0;
                    case BL_VERSION_V211: //#18
                    default: return 1;
                }
            }
            else if (CyEnumDefenitions.CTDOS_MODEL_NAME.Contains(peerConnectionInfo.GenericInfo.ModelNumber))
            {
                if (peerConnectionInfo.GenericInfo.BootloaderRevision == BL_VERSION_V130) return 0;
                else return 0;
            }
            else if (CyEnumDefenitions.CTDRMNGR_MODEL_NAME.Contains(peerConnectionInfo.GenericInfo.ModelNumber))
            {
                if (peerConnectionInfo.GenericInfo.BootloaderRevision == BL_VERSION_V201) return 0;
                else return 0;
            }
            else
                return 0;
        }

        /// <summary>
        /// Returns the handle of the bootloader characteristic for this model and revision.
        /// BootloaderCommand writes packets to it and accepts notifications only from it. Revisions
        /// without an entry, such as 1.6.0 and 4.0.0 in the CT868BLE family, and unknown models
        /// give 0.
        /// </summary>
        public static UInt16 GetBleBootloaderCharHandler()
        {
            if (CyEnumDefenitions.CT868BLE_MODEL_NAME.Contains(peerConnectionInfo.GenericInfo.ModelNumber))
            {
                switch (peerConnectionInfo.GenericInfo.BootloaderRevision)
                {
                    case BL_VERSION_V301J4://#06
                    case BL_VERSION_V102: return 94;
                    case BL_VERSION_V103: return 103;
                    case BL_VERSION_V104: return 103;
                    case BL_VERSION_V105: return 97;
                    case BL_VERSION_V110: return 106;
                    case BL_VERSION_V120: return 127;
                    case BL_VERSION_V130: return 133;
                    case BL_VERSION_V140: return 139;
                    case BL_VERSION_V150: return 139; //#09
                    case BL_VERSION_V161: return 142;
                    case BL_VERSION_V162: return 80;
                    case BL_VERSION_V170: return 142;
                    default: return 0;
                }
            }
            else if (CyEnumDefenitions.CTBEACON_MODEL_NAME.Contains(peerConnectionInfo.GenericInfo.ModelNumber))
            {
                switch (peerConnectionInfo.GenericInfo.BootloaderRevision)
                {
                    case BL_VERSION_V201: return 79;
                    case BL_VERSION_V211: //#18
                    default: return 79;
                }
            }
            else if (CyEnumDefenitions.CTDOS_MODEL_NAME.Contains(peerConnectionInfo.GenericInfo.ModelNumber))
            {
                if (peerConnectionInfo.GenericInfo.BootloaderRevision == BL_VERSION_V130) return 126;
                else return 126;
            }
            else if (CyEnumDefenitions.CTDRMNGR_MODEL_NAME.Contains(peerConnectionInfo.GenericInfo.ModelNumber))
            {
                if (peerConnectionInfo.GenericInfo.BootloaderRevision == BL_VERSION_V140) return 101;
                else return 101;
            }
            else
                return 0;
        }

        /// <summary>
        /// Returns the CCCD handle that enables bootloader notifications. For every listed case it
        /// is one above GetBleBootloaderCharHandler (for example 94 and 95, or 142 and 143), so the
        /// two methods must be changed together. Unlisted cases give 0.
        /// </summary>
        public static UInt16 GetBleBootloaderDescHandler()
        {
            if (CyEnumDefenitions.CT868BLE_MODEL_NAME.Contains(peerConnectionInfo.GenericInfo.ModelNumber))
            {
                switch (peerConnectionInfo.GenericInfo.BootloaderRevision)
                {
                    case BL_VERSION_V301J4: //#06
                    case BL_VERSION_V102: return 95;
                    case BL_VERSION_V103: return 104;
                    case BL_VERSION_V104: return 104;
                    case BL_VERSION_V105: return 98;
                    case BL_VERSION_V110: return 107;
                    case BL_VERSION_V120: return 128;
                    case BL_VERSION_V130: return 134;
                    case BL_VERSION_V140: return 140;
                    case BL_VERSION_V150: return 140; //#09
                    case BL_VERSION_V161: return 143;
                    case BL_VERSION_V162: return 81;
                    case BL_VERSION_V170: return 143;
                    default: return 0;
                }
            }
            else if (CyEnumDefenitions.CTBEACON_MODEL_NAME.Contains(peerConnectionInfo.GenericInfo.ModelNumber))
            {
                switch (peerConnectionInfo.GenericInfo.BootloaderRevision)
                {
                    case BL_VERSION_V201: return 80;
                    case BL_VERSION_V211: //#18
                    default: return 80;
                }
            }
            else if (CyEnumDefenitions.CTDOS_MODEL_NAME.Contains(peerConnectionInfo.GenericInfo.ModelNumber))
            {
                if (peerConnectionInfo.GenericInfo.BootloaderRevision == BL_VERSION_V130) return 127;
                else return 127;
            }
            else if (CyEnumDefenitions.CTDRMNGR_MODEL_NAME.Contains(peerConnectionInfo.GenericInfo.ModelNumber))
            {
                if (peerConnectionInfo.GenericInfo.BootloaderRevision == BL_VERSION_V201) return 102;
                else return 102;
            }
            else
                return 0;
        }

        /// <summary>
        /// For the CT868BLE family the column drops from 5 to 1 as revisions rise, with 1.6.2 the
        /// only revision using 1; the CTDOS family has no branch here and gets 0.
        /// </summary>
        public static ushort GetBleBootloaderModeDataIndex() // THIS IS THE CHAR HANDLER INDEX in the table of the WRITE CHAR to issue the BOOT mode command
        {
            if (CyEnumDefenitions.CT868BLE_MODEL_NAME.Contains(peerConnectionInfo.GenericInfo.ModelNumber))
            {
                switch (peerConnectionInfo.GenericInfo.BootloaderRevision)
                {
                    case BL_VERSION_V301J4: //#06
                    case BL_VERSION_V102: return 5; //#27
                    case BL_VERSION_V103: return 5; //#27
                    case BL_VERSION_V104: return 5; //#26
                    case BL_VERSION_V105: return 4; //#26
                    case BL_VERSION_V110: return 4; //#27
                    case BL_VERSION_V120: return 4; //#27
                    case BL_VERSION_V130: return 2; //#27
                    case BL_VERSION_V140: return 2; //#27
                    case BL_VERSION_V150: return 2; //#27
                    case BL_VERSION_V160: return 2; //#27
                    case BL_VERSION_V161: return 2; //#27
                    case BL_VERSION_V162: return 1; //#27
                    case BL_VERSION_V170: return 2; //#27
                    default: return 0;
                }
            }
            else if (CyEnumDefenitions.CTBEACON_MODEL_NAME.Contains(peerConnectionInfo.GenericInfo.ModelNumber))
            {
                switch (peerConnectionInfo.GenericInfo.BootloaderRevision)
                {
                    case BL_VERSION_V201: return 0;
                    case BL_VERSION_V211: //#18
                    default: return 0;
                }
            }
            else if (CyEnumDefenitions.CTDRMNGR_MODEL_NAME.Contains(peerConnectionInfo.GenericInfo.ModelNumber))
            {
                if (peerConnectionInfo.GenericInfo.BootloaderRevision == BL_VERSION_V201) return 0;
                else return 0;
            }
            else
                return 0;
        }

        /// <summary>
        /// Sends one bootloader command over the bootloader characteristic and waits for the reply
        /// notification. The reply is then validated by disconnect state, checksum and status. Its
        /// data is returned through responseData only on success. Every failure is also shown in a
        /// message box before it is returned.
        /// </summary>
        public static CyApiErr BootloaderCommand(CyEnumDefenitions.BLE_BOOTLOADER_COMMANDS_RESULTS command, byte[] sendData, ref byte[] responseData)
        {
            CyApiErr result = CyApiErr.OK;
            // Signalled only by a parsed reply on the bootloader handle, so unrelated
            // notifications do not end the wait.
            AutoResetEvent syncNotification = new AutoResetEvent(false);

            // Create a new packet and calculate a checksum
            BootloaderPacketInfo packetInfo = new BootloaderPacketInfo();
            // Stays a default packet when no reply arrives; that default is never validated,
            // because a timeout skips the checks below.
            BootloaderPacketInfo bootLoaderResponseInfo = new BootloaderPacketInfo();
            // Callback handler for notification
            peerConnectionInfo.GattClientCallback.CharacteristicChangedHandler = (info) => //#18
            {
                // The handle is looked up again for every notification from the current
                // GenericInfo, which must still describe the connected device.
                if (info.Handle == GetBleBootloaderCharHandler())
                {
                    try
                    {
                        // A malformed reply throws ArgumentException, which is swallowed without
                        // signalling, so the wait then ends in a timeout error.
                        bootLoaderResponseInfo = ConvertByteArrayIntoPacketInfo(info.Value);
                        syncNotification.Set();
                    }
                    catch (ArgumentException) { }
                }
            };

            // The checksum is computed after all fields are set, because it covers the command,
            // length and data.
            packetInfo.CommandResult = command;
            packetInfo.Data = sendData;
            // A null payload, as when no bootloader key exists for the device, gives length 0, and
            // the packet carries no data bytes.
            packetInfo.DataLength = (UInt16)(sendData == null ? 0 : sendData.Length);
            packetInfo.Checksum = BootLoaderCalculateChecksum(packetInfo);
            // Try to send the data
            result = WriteCharacteristic(GetBleBootloaderCharHandler(), CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_BYTE_ARRAY, null, ConvertPacketInfoToByteArray(packetInfo)); //#18
            // A refused or failed write skips the wait and returns the write's error, after the
            // message box below.
            if (result.IsOK)
            {
                // Wait for result of the Send
                int timeout = (command == CyEnumDefenitions.BLE_BOOTLOADER_COMMANDS_RESULTS.BOOTLOADER_CMD_EXIT) ? NOTIFICATION_DISCONNECT_TIMEOUT : NOTIFICATION_TIMEOUT;
                // EXIT waits only 250 ms, because the device can end the link instead of replying.
                if (!syncNotification.WaitOne(timeout))
                    result = new CyApiErr(FentaNo.Properties.Resources.error_TimeoutOccurred);
                // A missing reply is still handled when the link dropped, because the disconnect
                // handler set Disconnected in the meantime.
                if (result.IsOK || peerConnectionInfo.Disconnected)
                {
                    // Wait for firmware to respond
                    if (peerConnectionInfo.Disconnected)
                    {
                        // The local link state is cleared here, so later calls know that a new
                        // connect is needed.
                        peerConnectionInfo.Connected = false;
                        peerConnectionInfo.Disconnected = false;
                        peerConnectionInfo.Paired = false;
                        peerConnectionInfo.DeviceHandle = null;
                        // For EXIT a dropped link counts as success; for any other command it is
                        // reported as a disconnected device.
                        if (command == CyEnumDefenitions.BLE_BOOTLOADER_COMMANDS_RESULTS.BOOTLOADER_CMD_EXIT)
                            result = CyApiErr.OK;
                        else
                            result = new CyApiErr(FentaNo.Properties.Resources.error_DeviceDisconnected);
                    }
                    else if (bootLoaderResponseInfo.Checksum != BootLoaderCalculateChecksum(bootLoaderResponseInfo))
                        result = new CyApiErr(FentaNo.Properties.Resources.error_ChecksumError);
                    else if (bootLoaderResponseInfo.CommandResult != CyEnumDefenitions.BLE_BOOTLOADER_COMMANDS_RESULTS.BOOTLOADER_SUCCESS)
                        result = new CyApiErr(bootLoaderResponseInfo.CommandResult.ToString());
                    else
                        responseData = bootLoaderResponseInfo.Data;
                }
            }
            // UpdateFirmware shows another box of its own when it fails, so a failed command there
            // produces two boxes.
            if (result.IsNotOK)
            {
                MessageBox.Show(result.Message, @"ERROR...", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return result;
        }

        /// <summary>
        /// Adds the start byte, command byte, both length bytes and every data byte into a 16-bit
        /// sum, then returns its two's complement. The end byte is not included. With command byte
        /// 0x10 and no data, the sum is 0x11 and the checksum 0xFFEF.
        /// </summary>
        public static UInt16 BootLoaderCalculateChecksum(BootloaderPacketInfo packetInfo)
        {
            UInt16 checksum = 0;
            checksum += packetInfo.StartOfPackage;
            checksum += (byte)packetInfo.CommandResult;
            // With length 0 the length bytes are zero anyway, so skipping them does not change the
            // sum.
            if (packetInfo.DataLength > 0)
            {
                checksum += (byte)packetInfo.DataLength;
                checksum += (byte)(packetInfo.DataLength >> 8);
                foreach (byte dataByte in packetInfo.Data)
                    checksum += dataByte;
            }
            // ~ promotes the UInt16 to int; adding 1 and casting back gives 0x10000 - sum
            // truncated to 16 bits, so a sum of 0 gives a checksum of 0.
            checksum = (UInt16)(0x0001 + ~checksum);
            return checksum;
        }

        /// <summary>
        /// Serializes a packet into 7 + n bytes. Three data bytes give ten bytes: 01, command, 03,
        /// 00, the three data bytes, checksum low, checksum high, 17.
        /// </summary>
        public static byte[] ConvertPacketInfoToByteArray(BootloaderPacketInfo packetInfo)
        {
            // Sizes the array from Data.Length but writes DataLength into the header;
            // BootloaderCommand sets DataLength from Data.Length, so the two agree there.
            byte[] byteArray = new byte[4 + (packetInfo.DataLength > 0 ? packetInfo.Data.Length : 0) + 2 + 1];
            int byteCount = 0;
            byteArray[byteCount++] = packetInfo.StartOfPackage;
            byteArray[byteCount++] = (byte)packetInfo.CommandResult;
            // The length goes low byte first: 258 is written as 0x02, 0x01.
            byteArray[byteCount++] = (byte)packetInfo.DataLength;
            byteArray[byteCount++] = (byte)(packetInfo.DataLength >> 8);
            if (packetInfo.DataLength > 0)
                foreach (byte b in packetInfo.Data)
                    byteArray[byteCount++] = b;
            // The checksum is also low byte first, the same order ConvertByteArrayIntoPacketInfo
            // reads.
            byteArray[byteCount++] = (byte)packetInfo.Checksum;
            byteArray[byteCount++] = (byte)(packetInfo.Checksum >> 8);
            byteArray[byteCount] = packetInfo.EndOfPacket;
            return byteArray;
        }

        /// <summary>
        /// Parses a reply frame. It throws ArgumentException when the frame is shorter than 7 bytes
        /// or than 7 plus its declared data length. Extra trailing bytes are ignored, and start and
        /// end bytes are taken as received.
        /// </summary>
        public static BootloaderPacketInfo ConvertByteArrayIntoPacketInfo(byte[] byteArray)
        {
            BootloaderPacketInfo packetInfo = new BootloaderPacketInfo();
            int byteCount = 0;
            // The first check ensures the four header bytes can be read before the declared length
            // is known.
            if (byteArray == null || byteArray.Length < 4 + 2 + 1)
                throw new ArgumentException("Bootloader packet too short", "byteArray");
            packetInfo.StartOfPackage = byteArray[byteCount++];
            packetInfo.CommandResult = (CyEnumDefenitions.BLE_BOOTLOADER_COMMANDS_RESULTS)byteArray[byteCount++];
            // C# evaluates operands left to right, so the two increments read bytes 2 then 3:
            // {0x02, 0x01} gives 0x0102 = 258.
            packetInfo.DataLength = (UInt16)(byteArray[byteCount++] + (byteArray[byteCount++] << 8));
            // The second check ensures the declared data length, the two checksum bytes and the
            // end byte all lie inside the array.
            if (byteArray.Length < 4 + packetInfo.DataLength + 2 + 1)
                throw new ArgumentException("Bootloader packet length does not match its data length", "byteArray");
            if (packetInfo.DataLength > 0)
            {
                // With a length of 0, Data stays null, and BootloaderCommand then returns null as
                // the response data.
                packetInfo.Data = new byte[packetInfo.DataLength];
                for (int j = 0; j < packetInfo.DataLength; j++)
                    packetInfo.Data[j] = byteArray[byteCount++];
            }
            // The checksum is stored as received; BootloaderCommand compares it with a freshly
            // computed one.
            packetInfo.Checksum = (UInt16)(byteArray[byteCount++] + (byteArray[byteCount++] << 8));
            packetInfo.EndOfPacket = byteArray[byteCount];
            return packetInfo;
        }

        /// <summary>
        /// Finds the identity fields of one firmware image. The first line, the header, is skipped;
        /// ':' records are decoded as in UpdateFirmware, and the text of any record containing both
        /// markers supplies the fields. If several records qualify, the last one wins. Record
        /// checksums are not checked here, and with no ID record all fields stay null.
        /// </summary>
        public static FirmwareInfo ReadFirmwareInfo(string[] firmwareData)
        {
            FirmwareInfo resultFirmwareInfo = new FirmwareInfo { BootloaderRevision = null, HardwareRevision = null, Manufacturer = null, Model = null, FirmwareRevision = null };
            if (firmwareData == null || firmwareData.Length == 0) return resultFirmwareInfo;
            List<string> fileStream = new List<string>();
            // Index 0 is the header line, so records start at index 1.
            for (int j = 1; j < firmwareData.Length; j++) fileStream.Add(firmwareData[j]);
            foreach (string record in fileStream)
            {
                int index = 0, length = 1;
                // DATA to FlashData record
                if (!string.IsNullOrEmpty(record) && record.Substring(index, length) == ":")
                {
                    FlashDataRecord flashDataRecord = new FlashDataRecord();
                    // Layout after the colon: two hex chars of array id, four of row, four of
                    // big-endian length, then two per data byte, so a record with 4 data bytes
                    // carries 1 + 2 + 4 + 4 + 8 characters before its checksum.
                    index += length; length = 2; flashDataRecord.ArrayId = Convert.ToByte(record.Substring(index, length), 16);
                    index += length; length = 2; flashDataRecord.RowNumber[0] = Convert.ToByte(record.Substring(index, length), 16);
                    index += length; length = 2; flashDataRecord.RowNumber[1] = Convert.ToByte(record.Substring(index, length), 16);
                    index += length; length = 2; flashDataRecord.Length[0] = Convert.ToByte(record.Substring(index, length), 16);
                    index += length; length = 2; flashDataRecord.Length[1] = Convert.ToByte(record.Substring(index, length), 16);
                    // Big-endian: "0004" gives a length of 4 and "0100" gives 256.
                    int recordLength = flashDataRecord.Length[0] * 256 + flashDataRecord.Length[1];
                    flashDataRecord.Data = new byte[recordLength];
                    for (int j = 0; j < recordLength; j++)
                    {
                        index += length; length = 2;
                        flashDataRecord.Data[j] = Convert.ToByte(record.Substring(index, length), 16);
                    }
                    // The data is decoded as UTF-8 and NUL characters are removed, so zero padding
                    // around the ID text does not affect the marker search.
                    string convertedText = Encoding.UTF8.GetString(flashDataRecord.Data, 0, flashDataRecord.Length[0] * 256 + flashDataRecord.Length[1]);
                    convertedText = convertedText.Replace("\0", null);
                    if (convertedText.Contains(FLASH_RECORD_ID_START) && convertedText.Contains(FLASH_RECORD_ID_END))
                    {
                        // The split text must have at least six parts; with fewer, the indexing
                        // below throws.
                        string[] strValues = convertedText.Split(FLASH_RECORD_ID_SEPERATOR);
                        resultFirmwareInfo.Manufacturer = strValues[1];
                        resultFirmwareInfo.Model = strValues[2];
                        resultFirmwareInfo.BootloaderRevision = strValues[3];
                        resultFirmwareInfo.HardwareRevision = strValues[4];
                        resultFirmwareInfo.FirmwareRevision = strValues[5];
                    }
                }
            }
            return resultFirmwareInfo;
        }

        /// <summary>
        /// Programs one firmware image into the device through its BLE bootloader. It parses the
        /// image from the file dialog's file or from firmwareData and checks the file's and
        /// device's models. It then writes the boot-mode value, reconnects, enables bootloader
        /// notifications and sends ENTER with the device's key. The image whose silicon id matches
        /// the reply is streamed row by row, followed by EXIT. The link is always dropped at the
        /// end, and failures are shown in a message box.
        /// </summary>
        public static CyApiErr UpdateFirmware(UInt64 deviceAddress, OpenFileDialog openFileDialog, List<string[]> firmwareData, string DeviceName, ToolStripLabel toolStripLabel, ToolStripProgressBar toolStripProgressBar, Form callingForm)
        {
            CyApiErr result = CyApiErr.OK;

            byte[] bootloaderKey = null;
            // Only these device names have a key; for all others ENTER is sent without data.
            switch (DeviceName)
            {
                case DEVICE_NAME_CTBEACON:
                    bootloaderKey = FirmwareCTBEACON.BOOTLOADER_KEY;
                    break;
                case DEVICE_NAME_CTBCNDOS:
                    bootloaderKey = FirmwareCTBCNDOS.BOOTLOADER_KEY;
                    break;
                case DEVICE_NAME_INBEACON:
                    bootloaderKey = FirmwareINBEACON.BOOTLOADER_KEY;
                    break;
                case DEVICE_NAME_INBCNDOS:
                    bootloaderKey = FirmwareINBCNDOS.BOOTLOADER_KEY;
                    break;
                case DEVICE_NAME_CTDRMNGR:
                case DEVICE_NAME_INDRMNGR:
                    bootloaderKey = FirmwareCTDRMNGR.BOOTLOADER_KEY;
                    break;
                default:
                    bootloaderKey = null;
                    break;
            }

            // A dialog with an empty file name is rejected; with a dialog present, firmwareData is
            // ignored.
            if (!(openFileDialog == null) && String.IsNullOrEmpty(openFileDialog.FileName))
            {
                result = new CyApiErr("Invalid filename"); //#18 Referenced resource does not exist
                return result;
            }
            // At least one source is required: the dialog's file or the firmwareData arrays.
            if ((openFileDialog == null && firmwareData == null))
            {
                result = new CyApiErr("Invalid data"); //#18 Referenced resource does not exist
                return result;
            }

            // One string array of records per image, matched by index with the header in
            // fileHeader.
            List<string[]> fileStreams = new List<string[]>();
            List<FlashFile> firmwareDataToBeProgrammed = new List<FlashFile>();

            // Step 1 Read the file into bytes
            #region Read data into bytes
            if (result.IsOK)
            {
                List<string> fileHeader = new List<string>();
                // Stays this one-element array on the firmwareData path, so the length check below
                // tests only the file path's records.
                string[] fileContents = { "" };
                if (openFileDialog != null)
                {
                    // The first line becomes the only header, so a file supplies exactly one
                    // image.
                    StreamReader sr = new StreamReader(openFileDialog.FileName);
                    fileHeader.Add(sr.ReadLine());
                    // The first line is the header. The remaining lines are split on CRLF, CR or
                    // LF, and a trailing newline leaves one empty last record.
                    fileContents = sr.ReadToEnd().Replace("\r\n", "\n").Split('\r', '\n');
                    fileStreams.Add(fileContents);
                    sr.Close(); sr.Dispose(); //#18
                }
                else if (firmwareData[0].Length != 0)
                {
                    // Each array is one image: element 0 is its header, and the rest are copied,
                    // one index lower, as its records.
                    foreach (string[] stringDataArray in firmwareData)
                    {
                        fileHeader.Add(stringDataArray[0]);
                        fileStreams.Add(new string[stringDataArray.Length - 1]);
                        for (int j = 1; j < stringDataArray.Length; j++)
                            fileStreams[fileStreams.Count() - 1][j - 1] = stringDataArray[j];
                    }
                }

                // An empty first header stops the update before any parsing.
                if (String.IsNullOrEmpty(fileHeader[0]) || fileContents.Length == 0)
                {
                    result = new CyApiErr("Invalid data in file"); //#18 Referenced resource does not exist
                    return result;
                }
                // Header example: "11223344AABB" gives SiliconId {0x44, 0x33, 0x22, 0x11},
                // revision 0xAA and checksum type 0xBB; a header shorter than 12 characters throws
                // from Substring.
                for (int noOfFile = 0; noOfFile < fileHeader.Count; noOfFile++)
                {
                    firmwareDataToBeProgrammed.Add(new FlashFile());
                    firmwareDataToBeProgrammed[noOfFile].Header.SiliconId[0] = Convert.ToByte(fileHeader[noOfFile].Substring(6, 2), 16);
                    firmwareDataToBeProgrammed[noOfFile].Header.SiliconId[1] = Convert.ToByte(fileHeader[noOfFile].Substring(4, 2), 16);
                    firmwareDataToBeProgrammed[noOfFile].Header.SiliconId[2] = Convert.ToByte(fileHeader[noOfFile].Substring(2, 2), 16);
                    firmwareDataToBeProgrammed[noOfFile].Header.SiliconId[3] = Convert.ToByte(fileHeader[noOfFile].Substring(0, 2), 16);
                    firmwareDataToBeProgrammed[noOfFile].Header.SiliconRevision = Convert.ToByte(fileHeader[noOfFile].Substring(8, 2), 16);
                    firmwareDataToBeProgrammed[noOfFile].Header.ChecksumType = Convert.ToByte(fileHeader[noOfFile].Substring(10, 2), 16);
                }
                // Set to false by the first bad record, which ends both loops and returns that
                // record's error.
                bool allRecordsOk = true;
                for (int noOfFile = 0; noOfFile < fileHeader.Count; noOfFile++)
                {
                    foreach (string record in fileStreams[noOfFile])
                    {
                        int index = 0, length = 1;
                        // Only using lines beginning with colon ":" as DATA
                        if (string.IsNullOrEmpty(record))
                        {
                            // An empty line is an error only before the first data record; later
                            // empty lines, such as the one the file's final newline leaves, are
                            // skipped.
                            if (firmwareDataToBeProgrammed[noOfFile].Data.Count == 0)
                            {
                                result = new CyApiErr("Empty records found in file");  //#18
                                allRecordsOk = false;
                            }
                        }
                        else if (record.Substring(index, length) == @":")//#38
                        {
                            FlashDataRecord flashDataRecord = new FlashDataRecord();
                            // Same field layout as ReadFirmwareInfo, but here the checksum pair
                            // after the data is read as well.
                            index += length; length = 2; flashDataRecord.ArrayId = Convert.ToByte(record.Substring(index, length), 16);
                            index += length; length = 2; flashDataRecord.RowNumber[0] = Convert.ToByte(record.Substring(index, length), 16);
                            index += length; length = 2; flashDataRecord.RowNumber[1] = Convert.ToByte(record.Substring(index, length), 16);
                            index += length; length = 2; flashDataRecord.Length[0] = Convert.ToByte(record.Substring(index, length), 16);
                            index += length; length = 2; flashDataRecord.Length[1] = Convert.ToByte(record.Substring(index, length), 16);
                            int recordLength = flashDataRecord.Length[0] * 256 + flashDataRecord.Length[1];
                            flashDataRecord.Data = new byte[recordLength];
                            for (int j = 0; j < recordLength; j++)
                            {
                                index += length; length = 2;
                                flashDataRecord.Data[j] = Convert.ToByte(record.Substring(index, length), 16);
                            }
                            index += length; length = 2; flashDataRecord.Checksum = Convert.ToByte(record.Substring(index, length), 16);
                            // Verify that the checksum is correct
                            byte localChecksum = 0;
                            // Compound assignment on a byte wraps modulo 256. For array 0, row
                            // 0x0012 and length 0x0002 with data {0x01, 0x02}, the sum is 0x17,
                            // and 0x01 + ~0x17 cast to byte gives 0xE9.
                            localChecksum += flashDataRecord.ArrayId;
                            localChecksum += flashDataRecord.Length[0];
                            localChecksum += flashDataRecord.Length[1];
                            localChecksum += flashDataRecord.RowNumber[0];
                            localChecksum += flashDataRecord.RowNumber[1];
                            foreach (byte dataByte in flashDataRecord.Data)
                                localChecksum += dataByte;
                            localChecksum = (byte)(0x01 + ~localChecksum);
                            // A mismatch stops parsing and the update returns the error; the
                            // record is still added first, but the list is not used after that
                            // return.
                            if (localChecksum != flashDataRecord.Checksum)
                            {
                                result = new CyApiErr("Checksum error in data record"); //#18 Referenced resource does not exist
                                allRecordsOk = false;
                            }
                            // Add record to the list
                            firmwareDataToBeProgrammed[noOfFile].Data.Add(flashDataRecord);
                            // Every data record is checked for the ID text, so the identity fields
                            // come from the last record that holds both markers.
                            string convertedText = Encoding.UTF8.GetString(flashDataRecord.Data, 0, flashDataRecord.Length[0] * 256 + flashDataRecord.Length[1]);
                            convertedText = convertedText.Replace("\0", null);
                            if (convertedText.Contains(FLASH_RECORD_ID_START) && convertedText.Contains(FLASH_RECORD_ID_END))
                            {
                                string[] strValues = convertedText.Split(FLASH_RECORD_ID_SEPERATOR);
                                firmwareDataToBeProgrammed[noOfFile].Manufacturer = strValues[1];
                                firmwareDataToBeProgrammed[noOfFile].Model = strValues[2];
                                firmwareDataToBeProgrammed[noOfFile].BootloaderRevision = strValues[3];
                                firmwareDataToBeProgrammed[noOfFile].HardwareRevision = strValues[4];
                                firmwareDataToBeProgrammed[noOfFile].FirmwareRevision = strValues[5];
                            }
                        }
                        else
                        {
                            // A non-empty line that does not start with ':' also stops the update.
                            result = new CyApiErr("Error in data record"); //#18 Referenced resource does not exist
                            allRecordsOk = false;
                        }
                        if (!allRecordsOk) break;
                    }
                    if (!allRecordsOk) break;
                }
                // Returns the first error found; no device communication has happened yet.
                if (!allRecordsOk) return result; //#18
            }
            #endregion
            // Step 2 Initialize the device for programming
            if (firmwareDataToBeProgrammed[0].Model != DEVICE_NAME_CTBLE
                && firmwareDataToBeProgrammed[0].Model != DEVICE_NAME_CTALERT
                && firmwareDataToBeProgrammed[0].Model != DEVICE_NAME_LXBLE
                && firmwareDataToBeProgrammed[0].Model != DEVICE_NAME_CT868BLE
                && firmwareDataToBeProgrammed[0].Model != DEVICE_NAME_CT868OEM
                && firmwareDataToBeProgrammed[0].Model != DEVICE_NAME_CT868OWR
                && firmwareDataToBeProgrammed[0].Model != DEVICE_NAME_CT868KFB
                && firmwareDataToBeProgrammed[0].Model != DEVICE_NAME_CT868G1
                && firmwareDataToBeProgrammed[0].Model != DEVICE_NAME_CT868G2
                && firmwareDataToBeProgrammed[0].Model != DEVICE_NAME_CT868CL1
                && firmwareDataToBeProgrammed[0].Model != DEVICE_NAME_CT868CL2 //#06
                && firmwareDataToBeProgrammed[0].Model != DEVICE_NAME_SE868CL1
                && firmwareDataToBeProgrammed[0].Model != DEVICE_NAME_IN868BLE
                && firmwareDataToBeProgrammed[0].Model != DEVICE_NAME_IN868KFB
                && firmwareDataToBeProgrammed[0].Model != DEVICE_NAME_IN868OEM
                && firmwareDataToBeProgrammed[0].Model != DEVICE_NAME_IN868OWR
                && firmwareDataToBeProgrammed[0].Model != DEVICE_NAME_CTDOS000
                && firmwareDataToBeProgrammed[0].Model != DEVICE_NAME_CTRECWRP
                && firmwareDataToBeProgrammed[0].Model != DEVICE_NAME_SE868G2) //#18
            {
                // Only the first image's Model from its ID record is checked; an image without an
                // ID record has a null Model and is rejected here.
                result = new CyApiErr(@"Firmware is not compatible!"); //#18 Referenced resource does not exist
                return result;
            }
            // Connect and pair to the target
            if (toolStripLabel != null) toolStripLabel.Text = FentaNo.Properties.Resources.status_Initializing;
            // An unpaired link, or none, is first cleared and then replaced by a full connect,
            // pair and discovery without a progress bar.
            if (!peerConnectionInfo.Paired)
            {
                DisconnectFromPeer();
                if (ConnectPairAndDiscover(deviceAddress, null).IsNotOK)
                {
                    result = new CyApiErr(@"Could not connect to device");
                    return result;
                }
            }

            // Run again even when the link was already paired; its result is not checked, and
            // GenericInfo keeps whatever the reads leave.
            ReadGenericInfo();

            // This model is always refused, with a message box, before any write to the device.
            if (peerConnectionInfo.GenericInfo.ModelNumber == DEVICE_NAME_CT000000) //#08
            {
                MessageBox.Show("Can't write Firmware to this device.\r\n\r\nPlease contact your supplier!", "Error firmware upload...", MessageBoxButtons.OK, MessageBoxIcon.Error);
                result = new CyApiErr("Can't write Firmware!");
                return result;
            }

            // The device's model must be one of the same 19 names the image check accepts; the
            // image's Model and the device's model do not have to be equal to each other.
            if (peerConnectionInfo.GenericInfo.ModelNumber != DEVICE_NAME_CTBLE
                && peerConnectionInfo.GenericInfo.ModelNumber != DEVICE_NAME_CTALERT
            && peerConnectionInfo.GenericInfo.ModelNumber != DEVICE_NAME_LXBLE
            && peerConnectionInfo.GenericInfo.ModelNumber != DEVICE_NAME_CT868BLE
            && peerConnectionInfo.GenericInfo.ModelNumber != DEVICE_NAME_CT868OEM
            && peerConnectionInfo.GenericInfo.ModelNumber != DEVICE_NAME_CT868OWR
            && peerConnectionInfo.GenericInfo.ModelNumber != DEVICE_NAME_CT868KFB
            && peerConnectionInfo.GenericInfo.ModelNumber != DEVICE_NAME_CT868G1
            && peerConnectionInfo.GenericInfo.ModelNumber != DEVICE_NAME_CT868CL1
            && peerConnectionInfo.GenericInfo.ModelNumber != DEVICE_NAME_CT868G2
            && peerConnectionInfo.GenericInfo.ModelNumber != DEVICE_NAME_CT868CL2 //#06
                && peerConnectionInfo.GenericInfo.ModelNumber != DEVICE_NAME_SE868CL1
                && peerConnectionInfo.GenericInfo.ModelNumber != DEVICE_NAME_IN868BLE
                && peerConnectionInfo.GenericInfo.ModelNumber != DEVICE_NAME_IN868KFB
                && peerConnectionInfo.GenericInfo.ModelNumber != DEVICE_NAME_IN868OEM
                && peerConnectionInfo.GenericInfo.ModelNumber != DEVICE_NAME_IN868OWR
                && peerConnectionInfo.GenericInfo.ModelNumber != DEVICE_NAME_CTDOS000
                && peerConnectionInfo.GenericInfo.ModelNumber != DEVICE_NAME_CTRECWRP
                && peerConnectionInfo.GenericInfo.ModelNumber != DEVICE_NAME_SE868G2) //#18
            {
                // The link is dropped before returning, so the device is not left connected.
                DisconnectFromPeer();
                if (toolStripLabel != null) toolStripLabel.Text = FentaNo.Properties.Resources.status_Disconnected;
                result = new CyApiErr("Device is not compatible!" + peerConnectionInfo.GenericInfo.ModelNumber); //#18 Referenced resource does not exist
                return result;
            }

            // Captured now, before boot mode, because the reconnect below reads GenericInfo again;
            // the image's bootloader revision is later compared with this value.
            string FirmwareVersionForCheck = peerConnectionInfo.GenericInfo.BootloaderRevision; //#08
            // For beacon names the boot-mode value is written to the CTBEACON table entry at the
            // row and column chosen for this device.
            if (peerConnectionInfo.GenericInfo.ModelNumber == DEVICE_NAME_CTBEACON ||
                peerConnectionInfo.GenericInfo.ModelNumber == DEVICE_NAME_CTBCNDOS ||
                peerConnectionInfo.GenericInfo.ModelNumber == DEVICE_NAME_INBEACON ||
                peerConnectionInfo.GenericInfo.ModelNumber == DEVICE_NAME_INBCNDOS) //#08
            {
                // The write's result is not kept; only the DisconnectFromPeer that follows decides
                // whether this step counts as failed.
                WriteCharacteristic(
                    GetTableEntry(CyEnumDefenitions.CTBEACON_DATA_ARRAY, GetBleHandlerTableIndex(), GetBleBootloaderModeDataIndex()).CHAR, //11
                    GetTableEntry(CyEnumDefenitions.CTBEACON_DATA_ARRAY, GetBleHandlerTableIndex(), GetBleBootloaderModeDataIndex()).FORMAT,
                    CyEnumDefenitions.BLE_BOOTMODE_FIRMWARE, null);
            }
            else if (peerConnectionInfo.GenericInfo.ModelNumber == DEVICE_NAME_INDRCTRL || peerConnectionInfo.GenericInfo.ModelNumber == DEVICE_NAME_CTDRMNGR) //#08
            {
                WriteCharacteristic(
                    GetTableEntry(CyEnumDefenitions.CTDRMNGR_DATA_ARRAY, GetBleHandlerTableIndex(), GetBleBootloaderModeDataIndex()).CHAR, //11
                    GetTableEntry(CyEnumDefenitions.CTDRMNGR_DATA_ARRAY, GetBleHandlerTableIndex(), GetBleBootloaderModeDataIndex()).FORMAT,
                    CyEnumDefenitions.BLE_BOOTMODE_FIRMWARE, null);
            }
            else if (peerConnectionInfo.GenericInfo.ModelNumber == DEVICE_NAME_CTDOS000) { } //#27 Nothing to do as bootloader is allways set
            else
            {
                // All other accepted models write the boot-mode value through the CT868BLE table
                // entry.
                WriteCharacteristic(
                    GetTableEntry(CyEnumDefenitions.CT868BLE_DATA_ARRAY, GetBleHandlerTableIndex(), GetBleBootloaderModeDataIndex()).CHAR, //11
                    GetTableEntry(CyEnumDefenitions.CT868BLE_DATA_ARRAY, GetBleHandlerTableIndex(), GetBleBootloaderModeDataIndex()).FORMAT,
                    CyEnumDefenitions.BLE_BOOTMODE_FIRMWARE, null);
            }

            // Disconnecting lets the next connect find the device after the boot-mode write.
            if (result.IsOK) result = DisconnectFromPeer();

            // A failed disconnect is reported as a failure of the boot-mode step.
            if (result.IsNotOK)
            {
                if (toolStripLabel != null) toolStripLabel.Text = FentaNo.Properties.Resources.status_Disconnected;
                result = new CyApiErr("Error during initialising for bootloader mode"); //#18 Referenced resource does not exist
                return result;
            }

            // Step 3 Program the device
            if (toolStripLabel != null) toolStripLabel.Text = FentaNo.Properties.Resources.status_Connecting;
            // A fresh connect, pair and discovery, so PrimaryServices now lists what the device
            // offers after the boot-mode write.
            if (ConnectPairAndDiscover(deviceAddress, null).IsOK)
            {
                // Reused for every row payload and for the EXIT payload.
                byte[] sendArray = null;
                // Stays the result when no service matches, which the final message box then
                // shows.
                result = new CyApiErr("Bootloader service not found...");
                foreach (CyGattService gattService in peerConnectionInfo.PrimaryServices) //#18
                {
                    String UUIDtext = ""; //#18
                    // 128-bit UUID bytes are reversed and written as uppercase hex without dashes,
                    // the same form as BOOTLOADER_SERVICE_UUID.
                    if (!gattService.UUID.IsUUID16Valid) UUIDtext = BitConverter.ToString(gattService.UUID.UUID128.Reverse().ToArray()).Replace("-", "");
                    // Only a primary service with that 128-bit UUID starts programming, and each
                    // path inside ends the loop with break, so at most one service is used.
                    if (gattService.IsPrimaryService && !gattService.UUID.IsUUID16Valid && UUIDtext == BOOTLOADER_SERVICE_UUID) //#18
                    {
                        #region Set Notification Descriptor
                        // Notifications must be enabled on the CCCD first. Without them
                        // BootloaderCommand would never see a reply and would time out. If this
                        // fails, the loop ends with its failure.
                        if (!(result = WriteDescriptor(GetBleBootloaderDescHandler(),
                            CyEnumDefenitions.BLE_CHAR_PRESENTATION_FORMAT_DESCRIPTOR_VALUES.CYBLE_BYTE_ARRAY, null, BitConverter.GetBytes(ENABLE_NOTIFICATION))).IsOK) break;//#18
                        #endregion
                        // Step 4 Putting device in bootloader mode
                        if (toolStripLabel != null) toolStripLabel.Text = FentaNo.Properties.Resources.status_Programming;
                        // Starts the bootloader with this device's key; the reply data's first
                        // five bytes identify the chip.
                        byte[] responseData = null;
                        // The ENTER reply carries the silicon id in bytes 0-3 and the revision in
                        // byte 4, compared below with each image header.
                        result = BootloaderCommand(CyEnumDefenitions.BLE_BOOTLOADER_COMMANDS_RESULTS.BOOTLOADER_CMD_ENTER, bootloaderKey, ref responseData);
                        if (!result.IsOK) break;
                        // Found a apply update if application id matches and that the application is compatible with the bootloader
                        bool foundAndApplyUpdate = false;
                        int nextArrayNumber = 0;
                        // The first image whose header matches is chosen; with a null reply no
                        // image matches and the device is reported as incompatible.
                        for (int noOfFile = 0; noOfFile < firmwareDataToBeProgrammed.Count; noOfFile++) //#18
                            if (responseData != null)
                                if (responseData[0] == firmwareDataToBeProgrammed[noOfFile].Header.SiliconId[0]
                                    && responseData[1] == firmwareDataToBeProgrammed[noOfFile].Header.SiliconId[1]
                                    && responseData[2] == firmwareDataToBeProgrammed[noOfFile].Header.SiliconId[2]
                                    && responseData[3] == firmwareDataToBeProgrammed[noOfFile].Header.SiliconId[3]
                                    && responseData[4] == firmwareDataToBeProgrammed[noOfFile].Header.SiliconRevision)
                                {
                                    nextArrayNumber = noOfFile;
                                    foundAndApplyUpdate = true;
                                    // Appends the chip type name stored at the same index as the
                                    // chosen image.
                                    if (toolStripLabel != null) toolStripLabel.Text += FirmwareChipTypes.PSOC4_CHIP_TYPES[nextArrayNumber];//#18
                                    Application.DoEvents();//#28
                                    break;
                                }
                        if (foundAndApplyUpdate)
                        {
                            if (!result.IsOK) break;
                            // The image's bootloader revision, field 3 of its ID record, must
                            // equal the revision captured before boot mode, compared as exact
                            // text.
                            if (firmwareDataToBeProgrammed[nextArrayNumber].BootloaderRevision == FirmwareVersionForCheck)
                            {
                                // Step 5 Programming device
                                if (firmwareDataToBeProgrammed[nextArrayNumber].Data.Count <= 0) break; //#18
                                // The progress bar counts records, from 0 to the number of rows.
                                if (toolStripProgressBar != null)
                                {
                                    toolStripProgressBar.Minimum = 0;
                                    toolStripProgressBar.Maximum = firmwareDataToBeProgrammed[nextArrayNumber].Data.Count;
                                    toolStripProgressBar.Value = 0;
                                }
                                foreach (FlashDataRecord flashDataRecord in firmwareDataToBeProgrammed[nextArrayNumber].Data)
                                {
                                    // The first failed row stops programming; EXIT is then
                                    // skipped.
                                    if (result.IsNotOK) break;
                                    // Payload: array id, row low byte, row high byte, then the
                                    // data. Array 0 with row {0x00, 0x12} and 4 data bytes gives
                                    // {0x00, 0x12, 0x00, d0, d1, d2, d3}, and a 14-byte packet.
                                    sendArray = new byte[1 + flashDataRecord.RowNumber.Length + flashDataRecord.Data.Length];
                                    sendArray[0] = flashDataRecord.ArrayId;
                                    sendArray[1] = flashDataRecord.RowNumber[1];
                                    sendArray[2] = flashDataRecord.RowNumber[0];
                                    for (int dataByteCnt = 0; dataByteCnt < flashDataRecord.Data.Length; dataByteCnt++)
                                        sendArray[3 + dataByteCnt] = flashDataRecord.Data[dataByteCnt];
                                    // Cleared before each row so the result always reflects this
                                    // row's reply.
                                    responseData = null;
                                    result = BootloaderCommand(CyEnumDefenitions.BLE_BOOTLOADER_COMMANDS_RESULTS.BOOTLOADER_CMD_PROGRAM_ROW, sendArray, ref responseData);
                                    if (result.IsOK)
                                    {
                                        // Advanced by one for each accepted row, without going
                                        // past Maximum.
                                        if (toolStripProgressBar != null && toolStripProgressBar.Value < toolStripProgressBar.Maximum)
                                            toolStripProgressBar.Value++;
                                    }
                                    else if (toolStripProgressBar != null)
                                        toolStripProgressBar.Value = 0;
                                }
                                // Step 6 Exit bootloader
                                if (result.IsOK)
                                {
                                    if (toolStripProgressBar != null)
                                        toolStripProgressBar.Value = toolStripProgressBar.Maximum;
                                    // EXIT carries one zero byte; a link that drops instead of
                                    // replying counts as success in BootloaderCommand.
                                    sendArray = new byte[1];
                                    sendArray[0] = 0;
                                    result = BootloaderCommand(CyEnumDefenitions.BLE_BOOTLOADER_COMMANDS_RESULTS.BOOTLOADER_CMD_EXIT, sendArray, ref responseData);
                                }
                                // Called without a null check, so a caller that reaches this step
                                // must pass a form.
                                callingForm.Refresh();//#28
                                // Ends the service loop once the matching image has been handled.
                                break;
                            }
                            else
                            {
                                // A revision mismatch stops before any row is written, after ENTER
                                // has already been sent.
                                result = new CyApiErr("Incompatible application..."); //#18 Referenced resource does not exist
                                break;
                            }
                        }
                        else
                        {
                            // No image matched the chip id returned by ENTER.
                            result = new CyApiErr("Incompatible device..."); //#18 Referenced resource does not exist
                            break;
                        }
                    }
                }
            }
            else
            {
                // Reported when the reconnect after the boot-mode write fails.
                result = new CyApiErr(FentaNo.Properties.Resources.error_FailedToConnectToThePeerDevice);
            }
            if (toolStripLabel != null) toolStripLabel.Text = FentaNo.Properties.Resources.status_Disconnected;
            // Runs on every path that gets this far, so the link never stays open after an update
            // attempt.
            DisconnectFromPeer();

            // The bootloader revision shown is the one from the latest ReadGenericInfo, which on
            // the programming path was read after the boot-mode write.
            if (result.IsNotOK)
            {
                //#38
                MessageBox.Show(result.Message + "\r\n"
                    + "Device address:" + Functions.FormatDeviceAddress(deviceAddress) + "\r\n"
                    + "Bootloader version:" + peerConnectionInfo.GenericInfo.BootloaderRevision
                    , Properties.Resources.caption_ConfigureDevices, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // OK only when every step through EXIT succeeded.
            return result;
        }
        #endregion
    }
}
