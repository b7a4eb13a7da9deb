using System.Collections.Generic;

namespace App
{
    /// <summary>
    /// One node heard in the tester's network: the last message of each kind it sent, and the RSSI of
    /// every packet received from it.
    /// </summary>
    public class NetworkNode
    {
        public string UID;
        public TelemetryPacket lastTMpacket;
        public HexPayload lastPayload;
        public TelemetryMessage lastMessage;
        public DeviceConfiguration lastConfiguration;
        public PacketRecord lastBadPacket;
        /// <summary>
        /// Lock on the list to read it, since packets arrive on the receiver's thread.
        /// </summary>
        public List<int> RssiHistory = new List<int>();

        public NetworkNode(string uid)
        {
            UID = uid;
        }

        public void PushMessage(HexPayload payload)
        {
            lastPayload = payload;
            Received(payload.TMpacket);
        }

        public void PushMessage(TelemetryMessage message)
        {
            lastMessage = message;
            Received(message.TMpacket);
        }

        public void PushMessage(DeviceConfiguration configuration)
        {
            lastConfiguration = configuration;
            Received(configuration.TMpacket);
        }

        public void PushMessage(PacketRecord badPacket)
        {
            lastBadPacket = badPacket;
            Received(badPacket.TMpacket);
        }

        private void Received(TelemetryPacket packet)
        {
            lastTMpacket = packet;
            lock (RssiHistory)
            {
                RssiHistory.Add(packet.TMRSSI);
            }
        }

        public ControlProfile.NodeType NodeType()
        {
            return lastPayload == null ? ControlProfile.NodeType._OTHER : lastPayload.GetModuleKind();
        }

        /// <summary>
        /// The network the node reported in its latest payload; 0 and empty before any payload.
        /// </summary>
        public int GetCurrentNetworkChannel()
        {
            return lastPayload == null ? 0 : lastPayload.Channeltogo;
        }

        public string GetCurrentNetworkSID()
        {
            return lastPayload == null ? string.Empty : lastPayload.SIDtogo;
        }

        public string GetCurrentNetworkNID()
        {
            return lastPayload == null ? string.Empty : lastPayload.NIDtogo;
        }
    }
}
