// Stand-in for the CySmart BLE dongle and the devices around it: a simulated dongle that scans,
// connects, pairs and talks GATT to simulated peripherals read from the devices file named by the
// environment variable CYSMART_DEVICES (XML, see stubs/devices.xml). A peripheral acts as the
// device's application and, after a boot-mode write of 2 and a link drop, as its bootloader.
// Callbacks come from a worker thread shortly after the call has returned, as from the dongle.
// A <device> has: address (hex), rssi, press (seconds between presses; none: always sending),
// passkey, pairing="refused" (fails pairing at every level), adv (raw advertising data, hex),
// name, manufacturer, model, hardware, software, firmware (the bootloader revision), battery, bootmode (boot-mode handle), blchar (bootloader
// characteristic handle), bootloader="always", silicon (id as in an image header), siliconrev, key
// (ENTER key, hex); and its settings as <char handle="0x000E" value="03" description="..."/>.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace CySmart.DongleCommunicator.API
{
    public class CySmartDongleMgr
    {
        private static readonly CySmartDongleMgr instance = new CySmartDongleMgr();

        public static CySmartDongleMgr GetInstance() => instance;

        /// <summary>
        /// A dongle counts as present when a file exists at the given port name, and the dongle
        /// type is ignored, whereas the real manager reaches the dongle over that serial port. Each
        /// successful call builds a new SimulatedDongle with its own devices and worker thread.
        /// </summary>
        public CyApiErr TryGetCySmartDongleCommunicator(CyDongleInfo info, out ICySmartDongleCommunicator communicator)
        {
            communicator = null;
            if (info == null || !File.Exists(info.COMPortName))
                return new CyApiErr("No dongle at " + info?.COMPortName);
            communicator = new SimulatedDongle(Environment.GetEnvironmentVariable("CYSMART_DEVICES"));
            return CyApiErr.OK;
        }

        public void CloseCommunicator(ICySmartDongleCommunicator communicator)
        {
            (communicator as SimulatedDongle)?.Close();
        }
    }

    internal class SimulatedDongle : ICySmartDongleCommunicator, ICyBleMgr
    {
        private const int CALLBACK_DELAY = 5;
        private readonly BlockingCollection<Action> events = new BlockingCollection<Action>();
        private readonly List<SimulatedDevice> devices = new List<SimulatedDevice>();
        private CyBleMgrCallback managerCallback;
        private Timer scanTimer;
        private CyScanCallback scanCallback;
        private bool closed;

        public SimulatedDongle(string devicesFile)
        {
            if (!string.IsNullOrEmpty(devicesFile) && File.Exists(devicesFile))
                devices.AddRange(XDocument.Load(devicesFile).Root.Elements("device").Select((e, i) => new SimulatedDevice(this, e, i)));
            new Thread(() =>
            {
                foreach (Action action in events.GetConsumingEnumerable())
                {
                    Thread.Sleep(CALLBACK_DELAY);
                    try { action(); } catch (Exception) { }
                }
            }) { IsBackground = true, Name = "Simulated dongle" }.Start();
        }

        public ICyBleMgr BleMgr => this;

        internal void Post(Action action)
        {
            try { if (!closed) events.Add(action); } catch (InvalidOperationException) { }
        }

        internal void Close()
        {
            StopScanTimer();
            foreach (SimulatedDevice device in devices.Where(d => d.Connection != null))
                device.DropLink(false);
            closed = true;
            events.CompleteAdding();
        }

        internal void ReportLinkLoss(SimulatedDevice device) =>
            Post(() => managerCallback?.OnDisconnected(device.Address, CyStatus.CY_STATUS_SUCCESS));

        public CyApiErr RegisterBleMgrCallback(CyBleMgrCallback callback)
        {
            managerCallback = callback;
            return CyApiErr.OK;
        }

        public CyApiErr StartScan(CyBleScanSettings settings, CyScanCallback callback)
        {
            StopScanTimer();
            Post(() => callback.OnScanStatusChanged(CyScanStatus.CY_SCAN_STATUS_STARTED));
            // Scan results come at most once a second for each device, one record each, starting a
            // second after the scan starts, rather than one per advertising packet as a BLE
            // scanner reports them. A device with a press interval appears only in the seconds
            // where Pressed holds.
            scanTimer = new Timer(_ =>
            {
                foreach (SimulatedDevice device in devices.Where(d => d.Advertising && d.Pressed(Environment.TickCount / 1000)))
                {
                    CyScanResult result = new CyScanResult();
                    result.ScanRecords.Add(device.Advertise());
                    Post(() => callback.OnScanResult(result));
                }
            }, null, 1000, 1000);
            scanCallback = callback;
            return CyApiErr.OK;
        }

        public CyApiErr StopScan()
        {
            StopScanTimer();
            CyScanCallback callback = scanCallback;
            Post(() => callback?.OnScanStatusChanged(CyScanStatus.CY_SCAN_STATUS_STOPPED));
            return CyApiErr.OK;
        }

        private void StopScanTimer()
        {
            scanTimer?.Dispose();
            scanTimer = null;
        }

        public CyApiErr Connect(CyConnectInfo info)
        {
            SimulatedDevice device = devices.FirstOrDefault(d => d.Address.Address == info.PeerAddress.Address);
            // A device that does not advertise does not answer; the caller times out.
            if (device != null && device.Advertising && device.Connection == null)
            {
                device.Connection = new SimulatedPeer(this, device);
                Post(() => managerCallback?.OnConnected(new CyConnectResult { Device = device.Connection }, CyStatus.CY_STATUS_SUCCESS));
            }
            return CyApiErr.OK;
        }

        public CyApiErr CancelConnection(CyBleBdAddress address)
        {
            Post(() => managerCallback?.OnCancelled(CyStatus.CY_STATUS_SUCCESS));
            return CyApiErr.OK;
        }

        public CyApiErr Disconnect(ICyBleDevice device)
        {
            SimulatedDevice target = devices.FirstOrDefault(d => d.Connection != null && d.Connection == device);
            if (target == null)
                return new CyApiErr("Not connected");
            target.DropLink(true);
            return CyApiErr.OK;
        }
    }

    internal class GattAttribute
    {
        public ushort Uuid16;
        public byte[] Value;
    }

    /// <summary>
    /// One simulated peripheral with its attribute table, its application and its bootloader.
    /// </summary>
    internal class SimulatedDevice
    {
        private const string BOOTLOADER_SERVICE = "00060000F8CE11E4ABF40002A5D5C51B";
        private const string CUSTOM_SERVICE = "0003CAB5AA0A4B7C8AF5E9E8C5F3B4A1";
        private const byte BOOTLOADER_ENTER = 0x38, BOOTLOADER_PROGRAM_ROW = 0x39, BOOTLOADER_EXIT = 0x3B;
        private const byte ERR_LENGTH = 0x03, ERR_DATA = 0x04, ERR_CMD = 0x05, ERR_CHECKSUM = 0x08;

        private readonly SimulatedDongle dongle;
        private readonly int index;
        private readonly int pressEvery;
        private readonly byte[] advertisement;
        private readonly sbyte rssi;
        private readonly uint passkey;
        private readonly bool refusesPairing;
        private readonly ushort bootModeHandle;
        private readonly ushort bootloaderHandle;
        private readonly bool bootloaderAlways;
        private readonly byte[] siliconId;
        private readonly byte siliconRevision;
        private readonly byte[] bootloaderKey;
        private readonly Dictionary<ushort, GattAttribute> attributes = new Dictionary<ushort, GattAttribute>();
        private readonly List<CyGattService> applicationServices = new List<CyGattService>();
        private readonly SortedDictionary<int, byte[]> programmedRows = new SortedDictionary<int, byte[]>();
        private bool restartIntoBootloader;
        private bool bootloaderEntered;
        private Timer restartTimer;

        public SimulatedDevice(SimulatedDongle dongle, XElement e, int index)
        {
            this.dongle = dongle;
            this.index = index;
            pressEvery = int.Parse(Text(e, "press") ?? "0", CultureInfo.InvariantCulture);
            Address = new CyBleBdAddress(ulong.Parse(Text(e, "address"), NumberStyles.HexNumber), CyBleBdAddressType.CY_ADDRESS_PUBLIC);
            advertisement = Hex(Text(e, "adv"));
            rssi = sbyte.Parse(Text(e, "rssi") ?? "-50", CultureInfo.InvariantCulture);
            passkey = uint.Parse(Text(e, "passkey") ?? "0", CultureInfo.InvariantCulture);
            refusesPairing = Text(e, "pairing") == "refused";
            bootModeHandle = Handle(Text(e, "bootmode"));
            bootloaderHandle = Handle(Text(e, "blchar"));
            bootloaderAlways = Text(e, "bootloader") == "always";
            siliconId = Hex(Text(e, "silicon") ?? "00000000").Reverse().ToArray();
            siliconRevision = Hex(Text(e, "siliconrev") ?? "00")[0];
            string key = Text(e, "key");
            bootloaderKey = string.IsNullOrEmpty(key) ? null : Hex(key);
            Advertising = true;
            if (bootloaderHandle != 0)
            {
                attributes[bootloaderHandle] = new GattAttribute { Value = new byte[0] };
                attributes[(ushort)(bootloaderHandle + 1)] = new GattAttribute { Value = new byte[2] };  // notifications off
            }

            AddService(0x1800, 0x0200, new[] { (0x2A00, Text(e, "name")) });
            AddService(0x180A, 0x0210, new[] { (0x2A29, Text(e, "manufacturer")), (0x2A24, Text(e, "model")),
                (0x2A27, Text(e, "hardware")), (0x2A28, Text(e, "software")), (0x2A26, Text(e, "firmware")) });
            ushort battery = 0x0220;
            attributes[(ushort)(battery + 1)] = new GattAttribute { Uuid16 = 0x2A19, Value = new[] { byte.Parse(Text(e, "battery") ?? "100", CultureInfo.InvariantCulture) } };
            applicationServices.Add(NewService(0x180F, battery, (ushort)(battery + 1)));

            // Own settings: the value at the handle, its description one handle above.
            CyGattService custom = NewService(CUSTOM_SERVICE, 0, 0);
            foreach (XElement c in e.Elements("char"))
            {
                ushort handle = Handle(Text(c, "handle"));
                attributes[handle] = new GattAttribute { Value = Hex(Text(c, "value")) };
                attributes[(ushort)(handle + 1)] = new GattAttribute { Uuid16 = 0x2901, Value = Encoding.UTF8.GetBytes(Text(c, "description") ?? "") };
                custom.Characteristics.Add(new CyGattCharacteristic { Handle = handle, UUID = new CyUUID(CustomUuid(handle)) });
            }
            if (custom.Characteristics.Count > 0)
            {
                custom.StartHandle = (ushort)(custom.Characteristics.Min(c => c.Handle) - 2);
                custom.EndHandle = (ushort)(custom.Characteristics.Max(c => c.Handle) + 1);
                applicationServices.Add(custom);
            }
        }

        public CyBleBdAddress Address { get; }
        public bool Advertising { get; private set; }
        public bool InBootloader { get; private set; }
        public SimulatedPeer Connection { get; set; }

        /// <summary>
        /// A device with a press interval sends its advertisement two seconds in every interval,
        /// each device two seconds after the one before it; without one it sends all the time.
        /// </summary>
        public bool Pressed(int second) => pressEvery == 0 || (second + 2 * index) % pressEvery < 2;

        public CyScanRecord Advertise() => new CyScanRecord
        {
            PeerDeviceAddress = Address,
            LocalDeviceAddress = Address,
            AdvertisementType = CyBleAdvEventType.CYBLE_ADV_EVT_CONN,
            RSSI = rssi,
            AdvertisementData = new CyAdvertisementData(advertisement),
        };

        public List<CyGattService> Services
        {
            get
            {
                List<CyGattService> services = InBootloader ? applicationServices.Where(s => s.UUID.IsUUID16Valid).ToList() : new List<CyGattService>(applicationServices);
                if ((InBootloader || bootloaderAlways) && bootloaderHandle != 0)
                {
                    CyGattService bootloader = NewService(BOOTLOADER_SERVICE, (ushort)(bootloaderHandle - 1), (ushort)(bootloaderHandle + 1));
                    bootloader.Characteristics.Add(new CyGattCharacteristic { Handle = bootloaderHandle });
                    services.Add(bootloader);
                }
                return services;
            }
        }

        public GattAttribute Attribute(ushort handle)
        {
            if (!attributes.TryGetValue(handle, out GattAttribute attribute))
                return null;
            bool inService = Services.Any(s => handle >= s.StartHandle && handle <= s.EndHandle);
            return inService ? attribute : null;
        }

        public bool CheckPasskey(CyPairSettings settings, uint answer) =>
            !refusesPairing && (settings.SecurityLevel != CySecurityLevel.CY_SEC_MODE_1_LEVEL_3 || answer == passkey);

        /// <summary>Keeps a written value and acts on the boot-mode and bootloader handles.</summary>
        public void Written(ushort handle, byte[] value, CyGattClientCallback callback)
        {
            Attribute(handle).Value = value;
            if (handle == bootModeHandle && !InBootloader && value.Length > 0)
            {
                restartIntoBootloader = value[0] == 2;
                if (value[0] == 1) Advertising = false;  // transport state
            }
            else if (handle == bootloaderHandle && (InBootloader || bootloaderAlways))
            {
                byte[] reply = BootloaderPacket(value);
                GattAttribute cccd = Attribute((ushort)(bootloaderHandle + 1));
                if (reply != null && cccd.Value.Length > 0 && (cccd.Value[0] & 0x01) != 0)
                    dongle.Post(() => callback?.OnCharacteristicChanged(new CyCharacteristicChangedInfo { Handle = bootloaderHandle, Value = reply }));
            }
        }

        public void DropLink(bool report)
        {
            Connection = null;
            if (restartIntoBootloader)
            {
                InBootloader = true;
                bootloaderEntered = false;
                programmedRows.Clear();
            }
            restartIntoBootloader = false;
            if (report) dongle.ReportLinkLoss(this);
        }

        private byte[] BootloaderPacket(byte[] packet)
        {
            if (packet.Length < 7 || packet[0] != 0x01 || packet[packet.Length - 1] != 0x17)
                return Reply(ERR_DATA, null);
            int length = packet[2] + (packet[3] << 8);
            if (packet.Length != 7 + length)
                return Reply(ERR_LENGTH, null);
            if (packet[4 + length] + (packet[5 + length] << 8) != Checksum(packet, 4 + length))
                return Reply(ERR_CHECKSUM, null);
            byte[] data = packet.Skip(4).Take(length).ToArray();
            // Only these three commands are simulated. Every other command byte gets ERR_CMD, as
            // do program-row and exit before a successful enter.
            switch (packet[1])
            {
                case BOOTLOADER_ENTER:
                    if (bootloaderKey != null && !data.SequenceEqual(bootloaderKey))
                        return Reply(ERR_DATA, null);
                    bootloaderEntered = true;
                    // The version bytes come from the firmware text at handle 0x0215, one byte per
                    // dot-separated part: "1.2.3" gives 01 02 03 and "1.x" gives 01 00, so the
                    // count follows the text rather than a fixed field length.
                    byte[] version = Encoding.ASCII.GetString(attributes[0x0215].Value).Split('.').Select(v => byte.TryParse(v, out byte b) ? b : (byte)0).ToArray();
                    return Reply(0, siliconId.Concat(new[] { siliconRevision }).Concat(version).ToArray());
                case BOOTLOADER_PROGRAM_ROW:
                    if (!bootloaderEntered || length < 3)
                        return Reply(ERR_CMD, null);
                    programmedRows[(data[0] << 16) + data[1] + (data[2] << 8)] = data.Skip(3).ToArray();
                    return Reply(0, null);
                case BOOTLOADER_EXIT:
                    if (!bootloaderEntered)
                        return Reply(ERR_CMD, null);
                    restartTimer = new Timer(_ => RestartIntoApplication(), null, 100, Timeout.Infinite);
                    return null;
                default:
                    return Reply(ERR_CMD, null);
            }
        }

        /// <summary>
        /// The application now reports the model and firmware version of the identity record
        /// (&lt;START&gt;;manufacturer;model;bootloader;hardware;firmware;&lt;END&gt;) in the rows.
        /// </summary>
        private void RestartIntoApplication()
        {
            string image = Encoding.UTF8.GetString(programmedRows.Values.SelectMany(r => r).ToArray()).Replace("\0", "");
            int start = image.IndexOf("<START>", StringComparison.Ordinal);
            if (start >= 0 && image.IndexOf("<END>", start, StringComparison.Ordinal) > start)
            {
                string[] fields = image.Substring(start).Split(';');
                attributes[0x0212].Value = Encoding.UTF8.GetBytes(fields[2]);
                attributes[0x0214].Value = Encoding.UTF8.GetBytes(fields[5]);
            }
            if (bootModeHandle != 0) attributes[bootModeHandle].Value = new byte[] { 0 };  // restarts in normal mode
            InBootloader = false;
            if (Connection != null) DropLink(true);
        }

        private static byte[] Reply(byte status, byte[] data)
        {
            data = data ?? new byte[0];
            List<byte> reply = new List<byte> { 0x01, status, (byte)data.Length, (byte)(data.Length >> 8) };
            reply.AddRange(data);
            ushort checksum = Checksum(reply.ToArray(), reply.Count);
            reply.AddRange(new[] { (byte)checksum, (byte)(checksum >> 8), (byte)0x17 });
            return reply.ToArray();
        }

        private static ushort Checksum(byte[] packet, int count)
        {
            int sum = 0;
            for (int i = 0; i < count; i++) sum += packet[i];
            return (ushort)(1 + ~sum);
        }

        private void AddService(ushort uuid, ushort start, (int uuid, string text)[] values)
        {
            ushort handle = (ushort)(start + 1);
            foreach (var v in values)
                attributes[handle++] = new GattAttribute { Uuid16 = (ushort)v.uuid, Value = Encoding.UTF8.GetBytes(v.text ?? "") };
            applicationServices.Add(NewService(uuid, start, (ushort)(handle - 1)));
        }

        private static CyGattService NewService(ushort uuid, ushort start, ushort end) =>
            new CyGattService { UUID = new CyUUID(uuid), StartHandle = start, EndHandle = end };

        private static CyGattService NewService(string uuid, ushort start, ushort end) =>
            new CyGattService { UUID = new CyUUID(Hex(uuid).Reverse().ToArray()), StartHandle = start, EndHandle = end };

        private static byte[] CustomUuid(ushort handle)
        {
            byte[] uuid = Hex(CUSTOM_SERVICE).Reverse().ToArray();
            uuid[12] = (byte)handle;
            return uuid;
        }

        private static string Text(XElement e, string name) => e.Attribute(name)?.Value;

        private static ushort Handle(string text) =>
            string.IsNullOrEmpty(text) ? (ushort)0 : text.StartsWith("0x") ? Convert.ToUInt16(text.Substring(2), 16) : ushort.Parse(text, CultureInfo.InvariantCulture);

        private static byte[] Hex(string text)
        {
            text = (text ?? "").Replace(" ", "");
            return Enumerable.Range(0, text.Length / 2).Select(i => Convert.ToByte(text.Substring(2 * i, 2), 16)).ToArray();
        }
    }

    /// <summary>The connection to one simulated peripheral: pairing and its GATT server.</summary>
    internal class SimulatedPeer : ICyBleDevice, ICyGattClient
    {
        private readonly SimulatedDongle dongle;
        private readonly SimulatedDevice device;
        private CyBleDeviceCallback deviceCallback;
        private CyGattClientCallback gattCallback;
        private CyPairSettings pairSettings;

        public SimulatedPeer(SimulatedDongle dongle, SimulatedDevice device)
        {
            this.dongle = dongle;
            this.device = device;
        }

        public CyBleBdAddress DeviceAddress => device.Address;
        public ICyGattClient GattClient => this;

        private bool Linked => device.Connection == this;

        private CyApiErr Answer(Action action)
        {
            if (!Linked) return new CyApiErr("Not connected");
            dongle.Post(action);
            return CyApiErr.OK;
        }

        public CyApiErr RegisterCallback(CyBleDeviceCallback callback)
        {
            deviceCallback = callback;
            return CyApiErr.OK;
        }

        public CyApiErr RegisterCallback(CyGattClientCallback callback)
        {
            gattCallback = callback;
            return CyApiErr.OK;
        }

        public CyApiErr Pair(CyPairSettings settings)
        {
            pairSettings = settings;
            if (settings.SecurityLevel == CySecurityLevel.CY_SEC_MODE_1_LEVEL_3)
                return Answer(() => deviceCallback?.OnPasskeyEntryRequest(new CyPasskeyEntryResponse()));
            bool accepted = device.CheckPasskey(settings, 0);
            return Answer(() => deviceCallback?.OnPairingCompleted(accepted ? CyStatus.CY_STATUS_SUCCESS : CyStatus.CY_STATUS_ERROR_AUTHENTICATION_FAILED));
        }

        public CyApiErr SendPasskeyResponse(CyPasskeyEntryResponse response)
        {
            bool accepted = response.Response == CyPairingResponseCode.ACCEPT && device.CheckPasskey(pairSettings, response.Passkey);
            return Answer(() => deviceCallback?.OnPairingCompleted(accepted ? CyStatus.CY_STATUS_SUCCESS : CyStatus.CY_STATUS_ERROR_AUTHENTICATION_FAILED));
        }

        public CyApiErr DiscoverPrimaryServices(CyDiscoverPrimaryServiceCallback callback) =>
            Answer(() => callback.OnPrimaryServiceDiscovered(device.Services, CyStatus.CY_STATUS_SUCCESS));

        public CyApiErr DiscoverCharacteristics(CyDiscoverCharacteristicsInfo info, CyDiscoverCharacteristicsCallback callback) =>
            Answer(() => callback.OnCharacteristicsDiscovered(new CyDiscoverCharacteristicsResult
            {
                Characteristics = device.Services.SelectMany(s => s.Characteristics).Where(c => c.Handle >= info.StartHandle && c.Handle <= info.EndHandle).ToList()
            }, CyStatus.CY_STATUS_SUCCESS));

        /// <summary>
        /// Each characteristic whose handle is at least the start and below the end yields exactly
        /// one descriptor at the next handle, always typed 0x2901, whatever is stored there; a BLE
        /// peer reports the descriptors it actually holds, each with its own type.
        /// </summary>
        public CyApiErr DiscoverDescriptors(CyDiscoverDescriptorsInfo info, CyDiscoverDescriptorsCallback callback) =>
            Answer(() => callback.OnDescriptorDiscovered(new CyDiscoverDescriptorsResult
            {
                Descriptors = device.Services.SelectMany(s => s.Characteristics).Where(c => c.Handle >= info.StartHandle && c.Handle < info.EndHandle)
                    .Select(c => new CyGattDescriptor { Handle = (ushort)(c.Handle + 1), UUID = new CyUUID((ushort)0x2901) }).ToList()
            }, CyStatus.CY_STATUS_SUCCESS));

        /// <summary>
        /// The peer side always offers 512 here, so the result is the smaller of the request and
        /// 512. In a real exchange, the server's MTU depends on the device.
        /// </summary>
        public CyApiErr ExchangeMtu(CyGattExchangeMtuInfo info) =>
            Answer(() => gattCallback?.OnGattMtuExchanged(new CyGattExchangeMtuResult { NegotiatedGattMtu = Math.Min(info.Mtu, (ushort)512) }, CyStatus.CY_STATUS_SUCCESS));

        public CyApiErr ReadCharacteristicByUUID(CyReadCharacteristicByUUIDInfo info)
        {
            CyReadCharacteristicByUUIDResult result = new CyReadCharacteristicByUUIDResult();
            for (int handle = info.StartHandle; handle <= info.EndHandle; handle++)
            {
                GattAttribute attribute = device.Attribute((ushort)handle);
                if (attribute != null && attribute.Uuid16 == info.UUID.UUID16)
                    result.Records.Add(new CyGattReadResult { Handle = (ushort)handle, Value = attribute.Value });
            }
            return Answer(() => gattCallback?.OnCharacteristicReadByUUID(result, result.Records.Count > 0 ? CyStatus.CY_STATUS_SUCCESS : CyStatus.CY_STATUS_ERROR_ATTRIBUTE_NOT_FOUND));
        }

        /// <summary>
        /// The whole stored value comes back whatever the negotiated MTU, and a handle that is
        /// unknown or outside the current services gives an empty value with
        /// CY_STATUS_ERROR_INVALID_HANDLE. A BLE read response holds at most MTU − 1 bytes, whereas
        /// ReadLongCharacteristic here is simply this same call.
        /// </summary>
        public CyApiErr ReadCharacteristic(CyGattReadInfo info)
        {
            GattAttribute attribute = device.Attribute(info.Handle);
            return Answer(() => gattCallback?.OnCharacteristicRead(new CyGattReadResult { Handle = info.Handle, Value = attribute?.Value ?? new byte[0] },
                attribute != null ? CyStatus.CY_STATUS_SUCCESS : CyStatus.CY_STATUS_ERROR_INVALID_HANDLE));
        }

        public CyApiErr ReadLongCharacteristic(CyGattReadInfo info) => ReadCharacteristic(info);

        public CyApiErr WriteCharacteristic(CyGattWriteInfo info)
        {
            if (!Linked) return new CyApiErr("Not connected");
            bool known = device.Attribute(info.Handle) != null;
            dongle.Post(() => gattCallback?.OnCharacteristicWrite(new CyGattWriteResult { Handle = info.Handle },
                known ? CyStatus.CY_STATUS_SUCCESS : CyStatus.CY_STATUS_ERROR_INVALID_HANDLE));
            if (known) device.Written(info.Handle, info.Value, gattCallback);
            return CyApiErr.OK;
        }

        public CyApiErr WriteLongCharacteristic(CyGattWriteInfo info) => WriteCharacteristic(info);

        public CyApiErr WriteDescriptor(CyGattWriteInfo info)
        {
            GattAttribute attribute = device.Attribute(info.Handle);
            if (attribute != null) attribute.Value = info.Value;
            return Answer(() => gattCallback?.OnDescriptorWrite(new CyGattWriteResult { Handle = info.Handle },
                attribute != null ? CyStatus.CY_STATUS_SUCCESS : CyStatus.CY_STATUS_ERROR_INVALID_HANDLE));
        }

        public CyApiErr WriteLongDescriptor(CyGattWriteInfo info) => WriteDescriptor(info);
    }
}
