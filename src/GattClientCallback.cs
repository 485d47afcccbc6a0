/*
 * Turns the CySmart dongle library's BLE callback classes into objects whose events go to settable
 * Action properties, so callers can attach lambdas instead of subclassing. Most overrides pass
 * their arguments unchanged to the matching delegate through a null-conditional invoke, so an
 * event with no handler assigned is simply dropped. The exceptions are in pairing. Pair requests
 * reach the base class only when settings are non-null. Passkey requests are answered directly
 * with a fixed passkey through the shared BleDongle.peerConnectionInfo.
 */
using System;
using System.Collections.Generic;
using CySmart.DongleCommunicator.API;

namespace FentaNo
{
    /// <summary>
    /// Connection-level events: connect results, cancelled connection attempts and disconnections
    /// each go to their own delegate, so a caller can wait on any one of them.
    /// </summary>
    public class BleMgrCallback : CyBleMgrCallback
    {
        public Action<CyConnectResult, CyStatus> ConnectionHandler { get; set; }
        public override void OnConnected(CyConnectResult result, CyStatus status)
        {
            ConnectionHandler?.Invoke(result, status);
        }

        public Action<CyStatus> CancelConnectionHandler { get; set; }
        public override void OnCancelled(CyStatus status)
        {
            CancelConnectionHandler?.Invoke(status);
        }

        public Action<CyBleBdAddress, CyStatus> DisconnectionHandler { get; set; }
        public override void OnDisconnected(CyBleBdAddress deviceAddress, CyStatus status)
        {
            DisconnectionHandler?.Invoke(deviceAddress, status);
        }

        public override void OnSetDeviceIoCapabilities(CyStatus status)
        {
            base.OnSetDeviceIoCapabilities(status);
        }
    }

    /// <summary>
    /// Scan events: each found device goes to ScanResultHandler, and scan start or stop changes go
    /// to ScanStatusChangedHandler.
    /// </summary>
    public class BleScanCallback : CyScanCallback
    {
        /// <summary>Represents an action on called when scanned Bluetooth LE device is found</summary>
        public Action<CyScanResult> ScanResultHandler { get; set; }
        public override void OnScanResult(CyScanResult result)
        {
            ScanResultHandler?.Invoke(result);
        }

        /// <summary>Represents an action on scan start/stop event</summary>
        public Action<CyScanStatus> ScanStatusChangedHandler { get; set; }
        public override void OnScanStatusChanged(CyScanStatus scanStatus)
        {
            ScanStatusChangedHandler?.Invoke(scanStatus);
        }
    };

    /// <summary>
    /// Pairing flow: the pair request and passkey request are handled here, and only the final
    /// pairing status reaches the caller through PairingHandler.
    /// </summary>
    public class BleDeviceCallback : CyBleDeviceCallback
    {
        public Action<CyStatus> PairingHandler { get; set; }

        public override void OnPairRequestReceived(CyPairSettings settings)
        {
            // A null settings object is not passed to the base class, so that request gets no
            // base-class handling here.
            if(null != settings)
            {
                base.OnPairRequestReceived(settings);
            }
        }

        /// <summary>
        /// The supplied response object is filled in place and sent back at once, so the caller is
        /// never asked for a passkey. This needs BleDongle.peerConnectionInfo to already hold the
        /// connected device's handle when the request arrives.
        /// </summary>
        public override void OnPasskeyEntryRequest(CyPasskeyEntryResponse response)
        {   
            response.Response = CyPairingResponseCode.ACCEPT;
            response.Passkey = 0x00095478;  /*** 611,448 ***/
            BleDongle.peerConnectionInfo.DeviceHandle.SendPasskeyResponse(response);
        }

        /// <summary>
        /// Reports the end of pairing, after any passkey exchange above.
        /// </summary>
        public override void OnPairingCompleted(CyStatus status)
        {
            PairingHandler?.Invoke(status);
        }
    }

    /// <summary>
    /// Primary-service discovery result, with its status, for the caller to inspect.
    /// </summary>
    public class BleDiscoverPrimaryServicesCallback : CyDiscoverPrimaryServiceCallback
    {
        public Action<List<CyGattService>, CyStatus> DiscoveredPrimaryServicesHandler { get; set; }
        public override void OnPrimaryServiceDiscovered(List<CyGattService> result, CyStatus status)
        {
            DiscoveredPrimaryServicesHandler?.Invoke(result, status);
        }
    };

    /// <summary>
    /// Characteristic discovery result, passed on with its status.
    /// </summary>
    public class BleDiscoverCharacteristicsCallback : CyDiscoverCharacteristicsCallback
    {
        public Action<CyDiscoverCharacteristicsResult, CyStatus> DiscoveredAllCharacteristicsHandler { get; set; }
        public override void OnCharacteristicsDiscovered(CyDiscoverCharacteristicsResult result, CyStatus status)
        {
            DiscoveredAllCharacteristicsHandler?.Invoke(result, status);
        }
    };

    /// <summary>
    /// Descriptor discovery result, passed on with its status.
    /// </summary>
    public class BleDiscoverDescriptorCallback : CyDiscoverDescriptorsCallback
    {
        public Action<CyDiscoverDescriptorsResult, CyStatus> DiscoveredDescriptorHandler { get; set; }
        public override void OnDescriptorDiscovered(CyDiscoverDescriptorsResult result, CyStatus status)
        {
            DiscoveredDescriptorHandler?.Invoke(result, status);
        }
    };

    /// <summary>
    /// GATT client events: MTU exchange, notifications, reads and writes. Characteristic writes and
    /// descriptor writes share a result type but use separate delegates, so a caller waiting on one
    /// is not triggered by the other.
    /// </summary>
    public class BleGattClientCallback : CyGattClientCallback
    {
        public Action<CyGattExchangeMtuResult, CyStatus> GattMtuExchangedHandler { get; set; }
        public override void OnGattMtuExchanged(CyGattExchangeMtuResult result, CyStatus status)
        {
            GattMtuExchangedHandler?.Invoke(result, status);
        }

        /// <summary>
        /// Value-change events come with no status, unlike the other GATT results here.
        /// </summary>
        public Action<CyCharacteristicChangedInfo> CharacteristicChangedHandler { get; set; }
        public override void OnCharacteristicChanged(CyCharacteristicChangedInfo info)
        {
            CharacteristicChangedHandler?.Invoke(info);
        }

        public Action<CyGattReadResult, CyStatus> CharacteristicReadHandler { get; set; }
        public override void OnCharacteristicRead(CyGattReadResult result, CyStatus status)
        {
            CharacteristicReadHandler?.Invoke(result, status);
        }

        public Action<CyReadCharacteristicByUUIDResult, CyStatus> CharacteristicReadByUUIDHandler { get; set; }
        public override void OnCharacteristicReadByUUID(CyReadCharacteristicByUUIDResult result, CyStatus status)
        {
            CharacteristicReadByUUIDHandler?.Invoke(result, status);
        }

        public Action<CyGattWriteResult, CyStatus> CharacteristicWriteHandler { get; set; }
        public override void OnCharacteristicWrite(CyGattWriteResult result, CyStatus status)
        {
            CharacteristicWriteHandler?.Invoke(result, status);
        }

        public Action<CyGattWriteResult, CyStatus> DescriptorWriteHandler { get; set; }
        public override void OnDescriptorWrite(CyGattWriteResult result, CyStatus status)
        {
            DescriptorWriteHandler?.Invoke(result, status);
        }
    };
}
