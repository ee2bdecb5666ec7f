/*
 * Tracks one uplink transfer, where each incoming packet carries a sequence byte followed by 1 to
 * 19 data bytes that are handed to an UplinkPayload for storage. Alongside it keeps
 * selective-acknowledgement state: the next expected index in PacketIndex and a 64-bit map in
 * PacketReceipt of packets already received beyond it. Once AckPacketThreshold packets have been
 * accepted since the last acknowledgement, the constructor's callback receives a 9-byte ack
 * command, and building that command restarts the count. Reset starts a new transfer but keeps the
 * callback and the threshold.
 */
using System;

using Pelvitix.PellaRel.Infrastructure.Common;
using Pelvitix.PellaRel.Infrastructure.Platform.AnalyticsService.Services;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;

namespace Pelvitix.PellaRel.Infrastructure.Platform.Bluetooth.Droid.MELVARIADeviceAndroid
{
    public class UplinkDataManager
    {
        private uint _receivedBytes;

        private uint _expectedBytes;

        private long _assembledUplinkDataSize;

        private int _ackPacketThreshold;

        private UplinkPayload _uplinkPayload;

        private byte _packetIndex;

        private ulong _packetReceipt;

        private int _consecutivePackets;

        private Action<byte[]> _writeAcknowledgementCallback;

        protected static IBluetoothAnalyticsDataServices bluetoothAnalyticsDataServices =>
            ApplicationContainer.Resolve<IBluetoothAnalyticsDataServices>();

        internal UplinkDataManager(Action<byte[]> writeAcknowledgementCallback)
        {
            _uplinkPayload = new UplinkPayload();
            _writeAcknowledgementCallback = writeAcknowledgementCallback;
            Reset();
            AckPacketThreshold = 20;
        }

        public int AckPacketThreshold
        {
            get => _ackPacketThreshold;
            set => _ackPacketThreshold = value;
        }

        public uint ExpectedBytes
        {
            get => _expectedBytes;
            set
            {
                _expectedBytes = value;
            }
        }

        public uint ReceivedBytes => _receivedBytes;

        public long AssembledUplinkDataSize
        {
            get => (_assembledUplinkDataSize);
            private set => _assembledUplinkDataSize = value;
        }

        /// <summary>
        /// Uses float division, so with ExpectedBytes at 0, as after Reset, it yields NaN or
        /// infinity instead of throwing.
        /// </summary>
        public float UplinkProgress => (float)ReceivedBytes / (float)ExpectedBytes;

        public byte[] AssembledUplinkData
        {
            get
            {
                _uplinkPayload.ExpectedPayloadSize = (int)ExpectedBytes;
                var assembledPayload = _uplinkPayload.Bytes;
                AssembledUplinkDataSize = assembledPayload.Length;

                return assembledPayload;
            }
        }

        public byte[] AcknowledgementCommand => CalculateAckCommand();

        internal byte PacketIndex
        {
            get => _packetIndex;
            set => _packetIndex = value;
        }

        /// <summary>
        /// Bit 63 marks PacketIndex + 1 as received, bit 62 marks PacketIndex + 2, and so on,
        /// covering 64 indices ahead of the expected one.
        /// </summary>
        internal ulong PacketReceipt
        {
            get => _packetReceipt;
            set => _packetReceipt = value;
        }

        internal int ConsecutivePackets
        {
            get => _consecutivePackets;
            set => _consecutivePackets = value;
        }

        public void Reset()
        {
            ConsecutivePackets = 0;
            PacketIndex = 0;
            PacketReceipt = 0;
            _receivedBytes = 0;
            ExpectedBytes = 0;
            _uplinkPayload = new UplinkPayload();
        }

        public bool AddUplinkData(byte[] uplinkData)
        {
            int packetIndexDelta;

            if (uplinkData == null)
            {
                PellaRelAnalytics.TrackBluetoothNullReferenceEvent(nameof(uplinkData));
                throw new ArgumentNullException(nameof(uplinkData));
            }

            if (uplinkData.Length < 2 || uplinkData.Length > 20)
            {
                throw new ArgumentOutOfRangeException(nameof(uplinkData));
            }

            byte packetIndex = uplinkData[0];
            var bytesCount = uplinkData.Length - 1;
            var bytes = new byte[bytesCount];

            Array.Copy(uplinkData, 1, bytes, 0, bytesCount);

            // if the packetIndex matches the currentPacketIndex, we just incremented the expected packet index
            if (packetIndex == PacketIndex)
            {
                // Example: expected is 5 and 6 and 7 are already flagged. When 5 arrives, the loop
                // consumes both flags and leaves PacketIndex at 8, and the final shift realigns
                // bit 63 with the new PacketIndex + 1. Byte increments wrap from 255 to 0.
                PacketIndex++;

                while ((PacketReceipt & 0x8000000000000000) != 0)
                {
                    PacketIndex++;
                    PacketReceipt <<= 1;
                }

                PacketReceipt <<= 1;
            }
            else
            {
                // The distance ahead is taken modulo 256: expecting 250 and receiving index 3
                // gives 9, while an index just behind, such as 9 when expecting 10, gives 255 and
                // is not flagged.
                if (packetIndex > PacketIndex)
                {
                    packetIndexDelta = (byte)(packetIndex - PacketIndex);
                }
                else
                {
                    packetIndexDelta = (byte)(256 + packetIndex - PacketIndex);
                }

                if (packetIndexDelta < 64)
                {
                    PacketReceipt |= (0x8000000000000000 >> packetIndexDelta - 1);
                }
            }

            // The ack state above is already updated when a duplicate is rejected here and false
            // is returned. ReceivedBytes counts only the data bytes of accepted packets.
            if (_uplinkPayload.AddPacket(packetIndex, bytes))
            {
                _receivedBytes += (uint)bytesCount;
            }
            else
            {
                return false;
            }

            ++ConsecutivePackets;

            // The callback runs synchronously inside this call, and reading AcknowledgementCommand
            // sets ConsecutivePackets back to 0.
            if (ConsecutivePackets >= AckPacketThreshold)
            {
                _writeAcknowledgementCallback(AcknowledgementCommand);
            }

            return true;
        }

        /// <summary>
        /// Byte 0 is the next expected index, and bytes 1 to 8 hold the receipt map in
        /// BitConverter's machine byte order.
        /// </summary>
        internal byte[] CalculateAckCommand()
        {
            byte[] ackCommand = new byte[9];

            byte[] packetReceiptBytes = BitConverter.GetBytes(PacketReceipt);
            ackCommand = new byte[packetReceiptBytes.Length + 1];

            packetReceiptBytes.CopyTo(ackCommand, 1);
            ackCommand[0] = PacketIndex;

            ConsecutivePackets = 0;

            return ackCommand;
        }

        /// <summary>
        /// Uses the given index truncated to a byte and leaves ConsecutivePackets at 2, so with the
        /// default threshold the next automatic ack follows after 18 more accepted packets.
        /// </summary>
        internal byte[] CalculateAckCommand(int packetIndex)
        {
            byte[] ackCommand = new byte[9];

            byte[] packetReceiptBytes = BitConverter.GetBytes(PacketReceipt);
            ackCommand = new byte[packetReceiptBytes.Length + 1];

            packetReceiptBytes.CopyTo(ackCommand, 1);
            ackCommand[0] = (byte)packetIndex;

            ConsecutivePackets = 2;
            return ackCommand;
        }
    }
}
