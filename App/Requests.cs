using System;
using App.Strings;

namespace App.Requests
{
    /// <summary>
    /// A radio network: system ID and NID as 8 hex digits, and the RF channel. Two configurations are
    /// equal when all three values are.
    /// </summary>
    public class NetworkConfig
    {
        public string SID;
        public int Channel;
        public string NID;

        public NetworkConfig()
        {
        }

        public NetworkConfig(string sid, int channel, string nid)
        {
            SID = sid;
            Channel = channel;
            NID = nid;
        }

        /// <summary>
        /// Reads the "SID + separator + channel" form that NetworkForm builds and ToString writes. That
        /// form carries no NID, so the network gets the "no ID" one.
        /// </summary>
        public static NetworkConfig StringToPair(string pair)
        {
            string[] parts = pair.Split(new[] { StringDecoder.GetString289() }, StringSplitOptions.None);
            return new NetworkConfig(parts[0], Convert.ToInt32(parts[1]), StringDecoder.GetString243());
        }

        public static NetworkConfig Empty()
        {
            NetworkConfig empty = new NetworkConfig();
            empty.Clear();
            return empty;
        }

        public void Clear()
        {
            SID = string.Empty;
            Channel = 0;
            NID = string.Empty;
        }

        public override string ToString()
        {
            // The empty network shows as an empty cell in the nodes table.
            if (string.IsNullOrEmpty(SID)) return string.Empty;
            return SID + StringDecoder.GetString289() + Channel.ToString();
        }

        public override bool Equals(object obj)
        {
            return obj is NetworkConfig other && SID == other.SID && Channel == other.Channel && NID == other.NID;
        }

        public override int GetHashCode()
        {
            return (SID + NID).GetHashCode() ^ Channel;
        }
    }

    /// <summary>
    /// One node that is to be moved to a new network, and how far that move has come.
    /// </summary>
    public class NodeChange
    {
        public string UID;
        public NetworkConfig newNetwork;
        public ControlProfile.OperationStatus currentPhase = ControlProfile.OperationStatus.PENDING;

        public NodeChange(string uid, NetworkConfig new_network)
        {
            UID = uid;
            newNetwork = new_network;
        }
    }
}
