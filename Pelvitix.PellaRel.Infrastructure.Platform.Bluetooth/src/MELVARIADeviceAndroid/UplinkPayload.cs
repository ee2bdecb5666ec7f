/*
 * Collects uplink packet data by sequence number and joins it back into one byte array. Packets go
 * into the active Frame, a 256-slot array indexed by the sequence byte. A sequence number lower
 * than the last one stored starts a new frame, so wraparound past 255 continues in a fresh frame.
 * Bytes concatenates frames in creation order and each frame's slots in index order.
 */
using System;
using System.Collections.Generic;

using Pelvitix.PellaRel.Infrastructure.Common;

namespace Pelvitix.PellaRel.Infrastructure.Platform.Bluetooth.Droid.MELVARIADeviceAndroid
{
    public class UplinkPayload
    {
        /// <summary>
        /// Holds one pass of sequence numbers 0 to 255, and FrameByteCount sums the lengths of the
        /// stored packets.
        /// </summary>
        internal class Frame
        {
            private int _bytes;

            private byte[][] _dataPackets;

            public Frame()
            {
                FrameByteCount = 0;
                DataPackets = new byte[256][];
            }

            public int FrameByteCount
            {
                get => _bytes;
                private set => _bytes = value;
            }

            public byte[][] DataPackets
            {
                get => _dataPackets;
                private set => _dataPackets = value;
            }

            public bool AddPacket(byte sequenceNumber, byte[] packetData)
            {
                if (packetData == null)
                {
                    PellaRelAnalytics.TrackBluetoothNullReferenceEvent(nameof(packetData));
                    throw new ArgumentNullException(nameof(packetData));
                }

                if (packetData.Length < 1 || packetData.Length > DataFramePacketSize)
                {
                    throw new ArgumentOutOfRangeException(nameof(packetData));
                }

                // A repeated sequence number keeps the first packet and returns false.
                if (DataPackets[sequenceNumber] != null)
                {
                    return false;
                }

                DataPackets[sequenceNumber] = packetData;


                FrameByteCount += packetData.Length;

                return true;
            }
        }

        private const int PadPacketCount = 1;

        private const int DataFramePacketSize = 19;

        private int _expectedPayloadSize;
        private int _assembledPayloadSize;

        /// <summary>
        /// Frames are kept in creation order, and the constructor puts the first active frame here,
        /// so the list is never empty.
        /// </summary>
        private List<Frame> _frames;
        private Frame _activeFrame;

        /// <summary>
        /// Holds the sequence number of the last accepted packet. It starts at 0, so the first
        /// packet, whatever its index, goes into the first frame.
        /// </summary>
        private byte _activeFrameIndex;

        public UplinkPayload()
        {
            _activeFrame = new Frame();

            _frames = new List<Frame>()
            {
                _activeFrame
            };
        }

        public int ExpectedPayloadSize
        {
            get => _expectedPayloadSize;
            set => _expectedPayloadSize = value;
        }

        public byte[] Bytes
        {
            get
            {
                return AssembleUplinkData();
            }
        }

        internal int AssembledPayloadSize
        {
            get => _assembledPayloadSize;
            private set => _assembledPayloadSize = value;
        }

        internal List<Frame> Frames
        {
            get => _frames;
            private set => _frames = value;
        }

        internal Frame ActiveFrame
        {
            get => _activeFrame;
            private set => _activeFrame = value;
        }

        internal byte ActiveFrameIndex
        {
            get => _activeFrameIndex;
            set => _activeFrameIndex = value;
        }

        public bool AddPacket(byte index, byte[] data)
        {
            if (data == null)
            {
                PellaRelAnalytics.TrackBluetoothNullReferenceEvent(nameof(data));
                throw new ArgumentNullException(nameof(data));
            }

            if (data.Length < 1 || data.Length > DataFramePacketSize )
            {
                throw new ArgumentOutOfRangeException(nameof(data));
            }

            // Example: after index 255, index 0 opens a new frame, while an equal index stays in
            // the active frame.
            if (index < ActiveFrameIndex)
            {
                ActiveFrame = new Frame();

                Frames.Add(ActiveFrame);
            }

            if (!ActiveFrame.AddPacket(index, data))
            {
                return false;
            }

            // Updated only after a packet is stored, so a rejected duplicate changes neither the
            // index nor AssembledPayloadSize.
            ActiveFrameIndex = index;

            AssembledPayloadSize += data.Length;

            return true;
        }

        /// <summary>
        /// Forces the following packets into a new, empty frame whatever their index.
        /// </summary>
        public void StartIndication()
        {
            ActiveFrame = new Frame();
            Frames.Add(ActiveFrame);
        }

        public void StartIndication(int frameIndex)
        {
            ActiveFrame = new Frame();
            Frames.Add(ActiveFrame);
        }

        public void EndIndication()
        {
            var assembledSize = AssembledPayloadSize;
            var expectedSize = ExpectedPayloadSize;
        }

        /// <summary>
        /// Sizes the buffer from AssembledPayloadSize and copies each frame only up to its first
        /// empty slot. With slots 0, 1 and 3 filled, only 0 and 1 are copied and the end of the
        /// buffer stays zero.
        /// </summary>
        byte[] AssembleUplinkData()
        {
            var payloadFrame = new byte[AssembledPayloadSize];
            var offset = 0;

            foreach (var frame in Frames)
            {
                foreach (var packet in frame.DataPackets)
                {
                    if (packet == null)
                    {
                        break;
                    }

                    Array.Copy(packet, 0, payloadFrame, offset, packet.Length);
                    offset += packet.Length;
                }
            }

            return payloadFrame;
        }

    }
}
