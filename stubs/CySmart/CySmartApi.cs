// Stand-in for the CySmart BLE dongle API (no registry serves it): the types and members that the
// program calls, shaped as its callers use them. The dongle behind them is simulated in
// SimulatedDongle.cs.
using System.Collections.Generic;
using System.Linq;

namespace CySmart.Common.Base
{
    public static class CyEnumDefenitions
    {
        public enum BLE_SVC_TYPE : ushort
        {
            GENERICACCESS = 0x1800,
            DEVICEINFO = 0x180A,
            BATTERY = 0x180F,
        }
    }
}

namespace CySmart.DongleCommunicator.API
{
    public enum CyStatus
    {
        CY_STATUS_SUCCESS = 0,
        CY_STATUS_FAILURE = 1,
        CY_STATUS_ERROR_AUTHENTICATION_FAILED = 2,
        CY_STATUS_ERROR_ATTRIBUTE_NOT_FOUND = 3,
        CY_STATUS_ERROR_INVALID_HANDLE = 65037,
    }

    /// <summary>Result of an API call; OK is the one success value.</summary>
    public class CyApiErr
    {
        public static readonly CyApiErr OK = new CyApiErr();

        private CyApiErr()
        {
            IsOK = true;
            Message = "";
        }

        public CyApiErr(string message)
        {
            Message = message ?? "";
        }

        public bool IsOK { get; }
        public bool IsNotOK => !IsOK;
        public string Message { get; }
    }

    public class CyDongleInfo
    {
        public enum CySmartDongleType { CYSMART_USB_DONGLE_V1, CYSMART_USB_DONGLE_V2, CYSMART_USB_DONGLE_V3 }

        public CyDongleInfo(string comPortName, CySmartDongleType dongleType)
        {
            COMPortName = comPortName;
            DongleType = dongleType;
        }

        public string COMPortName { get; }
        public CySmartDongleType DongleType { get; }
    }

    public interface ICySmartDongleCommunicator
    {
        ICyBleMgr BleMgr { get; }
    }

    public interface ICyBleMgr
    {
        CyApiErr RegisterBleMgrCallback(CyBleMgrCallback callback);
        CyApiErr StartScan(CyBleScanSettings settings, CyScanCallback callback);
        CyApiErr StopScan();
        CyApiErr Connect(CyConnectInfo info);
        CyApiErr CancelConnection(CyBleBdAddress address);
        CyApiErr Disconnect(ICyBleDevice device);
    }

    public interface ICyBleDevice
    {
        CyBleBdAddress DeviceAddress { get; }
        ICyGattClient GattClient { get; }
        CyApiErr RegisterCallback(CyBleDeviceCallback callback);
        CyApiErr Pair(CyPairSettings settings);
        CyApiErr SendPasskeyResponse(CyPasskeyEntryResponse response);
    }

    public interface ICyGattClient
    {
        CyApiErr RegisterCallback(CyGattClientCallback callback);
        CyApiErr DiscoverPrimaryServices(CyDiscoverPrimaryServiceCallback callback);
        CyApiErr DiscoverCharacteristics(CyDiscoverCharacteristicsInfo info, CyDiscoverCharacteristicsCallback callback);
        CyApiErr DiscoverDescriptors(CyDiscoverDescriptorsInfo info, CyDiscoverDescriptorsCallback callback);
        CyApiErr ExchangeMtu(CyGattExchangeMtuInfo info);
        CyApiErr ReadCharacteristicByUUID(CyReadCharacteristicByUUIDInfo info);
        CyApiErr ReadCharacteristic(CyGattReadInfo info);
        CyApiErr ReadLongCharacteristic(CyGattReadInfo info);
        CyApiErr WriteCharacteristic(CyGattWriteInfo info);
        CyApiErr WriteLongCharacteristic(CyGattWriteInfo info);
        CyApiErr WriteDescriptor(CyGattWriteInfo info);
        CyApiErr WriteLongDescriptor(CyGattWriteInfo info);
    }

    public class CyBleMgrCallback
    {
        public virtual void OnConnected(CyConnectResult result, CyStatus status) { }
        public virtual void OnCancelled(CyStatus status) { }
        public virtual void OnDisconnected(CyBleBdAddress deviceAddress, CyStatus status) { }
        public virtual void OnSetDeviceIoCapabilities(CyStatus status) { }
    }

    public class CyScanCallback
    {
        public virtual void OnScanResult(CyScanResult result) { }
        public virtual void OnScanStatusChanged(CyScanStatus scanStatus) { }
    }

    public class CyBleDeviceCallback
    {
        public virtual void OnPairRequestReceived(CyPairSettings settings) { }
        public virtual void OnPasskeyEntryRequest(CyPasskeyEntryResponse response) { }
        public virtual void OnPairingCompleted(CyStatus status) { }
    }

    public class CyDiscoverPrimaryServiceCallback
    {
        public virtual void OnPrimaryServiceDiscovered(List<CyGattService> result, CyStatus status) { }
    }

    public class CyDiscoverCharacteristicsCallback
    {
        public virtual void OnCharacteristicsDiscovered(CyDiscoverCharacteristicsResult result, CyStatus status) { }
    }

    public class CyDiscoverDescriptorsCallback
    {
        public virtual void OnDescriptorDiscovered(CyDiscoverDescriptorsResult result, CyStatus status) { }
    }

    public class CyGattClientCallback
    {
        public virtual void OnGattMtuExchanged(CyGattExchangeMtuResult result, CyStatus status) { }
        public virtual void OnCharacteristicChanged(CyCharacteristicChangedInfo info) { }
        public virtual void OnCharacteristicRead(CyGattReadResult result, CyStatus status) { }
        public virtual void OnCharacteristicReadByUUID(CyReadCharacteristicByUUIDResult result, CyStatus status) { }
        public virtual void OnCharacteristicWrite(CyGattWriteResult result, CyStatus status) { }
        public virtual void OnDescriptorWrite(CyGattWriteResult result, CyStatus status) { }
    }

    public enum CyBleBdAddressType { CY_ADDRESS_PUBLIC, CY_ADDRESS_RANDOM }

    public class CyBleBdAddress
    {
        /// <summary>
        /// The address type is dropped here, so a public and a random address with the same number
        /// count as one device; in BLE the type is part of a device's identity and is needed to
        /// connect to it.
        /// </summary>
        public CyBleBdAddress(ulong address, CyBleBdAddressType addressType)
        {
            Address = address;
        }

        public ulong Address { get; }
    }

    public enum CyScanType { CY_SCAN_PASSIVE, CY_SCAN_ACTIVE, GENERIC_SCAN_TYPE }
    public enum CyScanStatus { CY_SCAN_STATUS_STARTED, CY_SCAN_STATUS_STOPPED }
    public enum CyInitiatorAddrType { CY_INITIATOR_OWN_ADDR_TYPE_PUBLIC, CY_INITIATOR_OWN_ADDR_TYPE_RANDOM }
    public enum CyScanInitiatorFilterPolicy { SCAN_DISCOVERY_TYPE_GEN_DISC }
    public enum CyDiscoveryType { SCAN_DISCOVERY_TYPE_GEN_DISC }
    public enum CyScanDuplicateFilterPolicy { SCAN_FILTER_DUPLICATE_ADV_DISABLED }
    public enum CyConnectionInitiatorFilterPolicy { CONN_DISCOVERY_TYPE_GEN_DISC }
    public enum CySecurityLevel { CY_SEC_MODE_1_LEVEL_1, CY_SEC_MODE_1_LEVEL_2, CY_SEC_MODE_1_LEVEL_3 }
    public enum CyPairingProperties { CY_PAIR_PROPERTY_BONDING_REQ }
    public enum CyPairingResponseCode { ACCEPT, REJECT }

    public enum CyBleAdvEventType
    {
        CYBLE_ADV_EVT_CONN,
        CYBLE_ADV_EVT_DIRECTED,
        CYBLE_ADV_EVT_SCAN,
        CYBLE_ADV_EVT_NON_CONN,
        CYBLE_ADV_EVT_IND,
        SCAN_RESPONSE,
        CYBLE_ADV_EVT_UNKNOWN,
    }

    public class CyBleScanSettings
    {
        /// <summary>
        /// Every scan parameter is dropped here, so the simulated scan ignores interval, window,
        /// timeout and duplicate filtering, all of which configure a real BLE scan.
        /// </summary>
        public CyBleScanSettings(CyScanType scanType, ushort interval, ushort window, CyInitiatorAddrType addrType,
            CyScanInitiatorFilterPolicy filterPolicy, CyDiscoveryType discoveryType, ushort timeout,
            CyScanDuplicateFilterPolicy duplicateFilterPolicy)
        {
        }
    }

    public class CyBleConnectionSettings
    {
        /// <summary>
        /// Every connection parameter is dropped here, so connection interval, latency and
        /// supervision timeout have no effect on the simulated link, unlike on a real BLE
        /// connection.
        /// </summary>
        public CyBleConnectionSettings(ushort scanInterval, ushort scanWindow, ushort minInterval, ushort maxInterval,
            CyConnectionInitiatorFilterPolicy filterPolicy, CyInitiatorAddrType addrType,
            ushort latency, ushort supervisionTimeout, ushort minCeLength, ushort maxCeLength)
        {
        }
    }

    public class CyConnectInfo
    {
        public CyConnectInfo(CyBleBdAddress peerAddress, CyBleConnectionSettings settings)
        {
            PeerAddress = peerAddress;
        }

        public CyBleBdAddress PeerAddress { get; }
    }

    public class CyConnectResult
    {
        public ICyBleDevice Device { get; set; }
    }

    public class CyScanResult
    {
        public List<CyScanRecord> ScanRecords { get; } = new List<CyScanRecord>();
    }

    public class CyScanRecord
    {
        public CyBleBdAddress PeerDeviceAddress { get; set; }
        public CyBleBdAddress LocalDeviceAddress { get; set; }
        public CyBleAdvEventType AdvertisementType { get; set; }
        public sbyte RSSI { get; set; }
        public CyAdvertisementData AdvertisementData { get; set; }
    }

    /// <summary>Advertising data as received, and split into its AD items.</summary>
    public class CyAdvertisementData
    {
        public CyAdvertisementData(byte[] rawData)
        {
            RawData = rawData;
            for (int i = 0; i + 1 < rawData.Length && rawData[i] > 0; i += rawData[i] + 1)
                Items.Add(new CyAdvertisementDataItem(rawData[i + 1],
                    rawData.Skip(i + 2).Take(rawData[i] - 1).ToList()));
        }

        public byte[] RawData { get; }
        public List<CyAdvertisementDataItem> Items { get; } = new List<CyAdvertisementDataItem>();
    }

    public class CyAdvertisementDataItem
    {
        public CyAdvertisementDataItem(byte type, List<byte> data)
        {
            Type = type;
            Data = data;
        }

        public byte Type { get; }
        public int Length => Data.Count;
        public List<byte> Data { get; }
    }

    public class CyPairSettings
    {
        /// <summary>
        /// Only the security level is kept; out-of-band data, key size and bonding are ignored, so
        /// the outcome of pairing here never depends on them.
        /// </summary>
        public CyPairSettings(CySecurityLevel securityLevel, bool oob, byte keySize, CyPairingProperties properties)
        {
            SecurityLevel = securityLevel;
        }

        public CySecurityLevel SecurityLevel { get; }
    }

    public class CyPasskeyEntryResponse
    {
        public CyPairingResponseCode Response { get; set; } = CyPairingResponseCode.REJECT;
        public uint Passkey { get; set; }
    }

    public class CyUUID
    {
        public CyUUID(ushort uuid16)
        {
            UUID16 = uuid16;
            IsUUID16Valid = true;
        }

        public CyUUID(byte[] uuid128)
        {
            UUID128 = uuid128;
        }

        public bool IsUUID16Valid { get; }
        public ushort UUID16 { get; }
        public byte[] UUID128 { get; }
    }

    public class CyGattService
    {
        public CyUUID UUID { get; set; }
        public ushort StartHandle { get; set; }
        public ushort EndHandle { get; set; }
        public bool IsPrimaryService { get; set; } = true;
        public List<CyGattCharacteristic> Characteristics { get; } = new List<CyGattCharacteristic>();
    }

    public class CyGattCharacteristic
    {
        public ushort Handle { get; set; }
        public CyUUID UUID { get; set; }
    }

    public class CyGattDescriptor
    {
        public ushort Handle { get; set; }
        public CyUUID UUID { get; set; }
    }

    public class CyDiscoverCharacteristicsInfo
    {
        public CyDiscoverCharacteristicsInfo(ushort startHandle, ushort endHandle)
        {
            StartHandle = startHandle;
            EndHandle = endHandle;
        }

        public ushort StartHandle { get; }
        public ushort EndHandle { get; }
    }

    public class CyDiscoverDescriptorsInfo : CyDiscoverCharacteristicsInfo
    {
        public CyDiscoverDescriptorsInfo(ushort startHandle, ushort endHandle) : base(startHandle, endHandle) { }
    }

    public class CyDiscoverCharacteristicsResult
    {
        public List<CyGattCharacteristic> Characteristics { get; set; }
    }

    public class CyDiscoverDescriptorsResult
    {
        public List<CyGattDescriptor> Descriptors { get; set; }
    }

    public class CyGattExchangeMtuInfo
    {
        public CyGattExchangeMtuInfo(ushort mtu)
        {
            Mtu = mtu;
        }

        public ushort Mtu { get; }
    }

    public class CyGattExchangeMtuResult
    {
        public ushort NegotiatedGattMtu { get; set; }
    }

    public class CyReadCharacteristicByUUIDInfo
    {
        public CyReadCharacteristicByUUIDInfo(CyUUID uuid, ushort startHandle, ushort endHandle)
        {
            UUID = uuid;
            StartHandle = startHandle;
            EndHandle = endHandle;
        }

        public CyUUID UUID { get; }
        public ushort StartHandle { get; }
        public ushort EndHandle { get; }
    }

    public class CyReadCharacteristicByUUIDResult
    {
        public List<CyGattReadResult> Records { get; } = new List<CyGattReadResult>();
    }

    public class CyGattReadInfo
    {
        public CyGattReadInfo(ushort handle)
        {
            Handle = handle;
        }

        public ushort Handle { get; }
    }

    public class CyGattReadResult
    {
        public ushort Handle { get; set; }
        public byte[] Value { get; set; } = new byte[0];
    }

    public class CyGattWriteInfo
    {
        public CyGattWriteInfo(ushort handle, byte[] value)
        {
            Handle = handle;
            Value = value;
        }

        public ushort Handle { get; }
        public byte[] Value { get; }
    }

    public class CyGattWriteResult
    {
        public ushort Handle { get; set; }
    }

    public class CyCharacteristicChangedInfo
    {
        public ushort Handle { get; set; }
        public byte[] Value { get; set; }
    }
}
