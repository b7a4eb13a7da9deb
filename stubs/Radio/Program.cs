// Stand-in for the radio tester ("oIT") and the luminaire nodes of its network, which this machine
// does not have. It sits on the other end of the pty that the program opens as its FTDI port and
// answers what NetworkManager sends, built the way NetworkManager's packet builders and parser
// expect: the push command with the tester's memory dump, the device-config packet by taking the
// new channel and SID, and status requests with each node's ciphered payload. A node adopts the
// network that a status request with new_network 1 carries. With its first answer it also sends one
// event and one payload with a wrong checksum. It prints a line for each packet it takes and sends.
// Usage: Radio.exe PTY_PATH
namespace Radio
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using App;
    using App.Strings;
    using static AllAppsLibsC.Strings;

    public class Node
    {
        public string UID;
        public int Hops;
        public byte RssiByte;
        public byte TypeFlags;
        public string SID;
        public int Channel;
        public string NID = "00000000";
    }

    public class Radio
    {
        public string TesterUID = "1E550001";
        public string TesterSID = "00000001";
        public int TesterChannel = 13;
        public List<Node> Nodes = new List<Node>
        {
            new Node { UID = "A0000001", Hops = 1, RssiByte = 0x90, TypeFlags = 0x04, SID = "00000001", Channel = 13 },
            new Node { UID = "A0000002", Hops = 2, RssiByte = 0xA4, TypeFlags = 0x05, SID = "00000001", Channel = 13 },
            new Node { UID = "A0000003", Hops = 1, RssiByte = 0xB2, TypeFlags = 0x07, SID = "00000001", Channel = 13 },
        };

        private readonly Stream line;
        private readonly List<byte> received = new List<byte>();
        private bool faultsSent;
        private int messageCounter;
        private static readonly string[] TextCommands = { StringDecoder.GetString251(), StringDecoder.GetString236(), StringDecoder.GetString245(), StringDecoder.GetString246() };

        public Radio(Stream stream)
        {
            line = stream;
        }

        public void Run()
        {
            byte[] buffer = new byte[512];
            int count;
            while ((count = line.Read(buffer, 0, buffer.Length)) > 0)
            {
                received.AddRange(buffer.Take(count));
                while (TakeOne()) { }
            }
        }

        /// <summary>
        /// Takes one text command or one length-framed packet from the front of what has arrived.
        /// False when what is there is not complete yet.
        /// </summary>
        private bool TakeOne()
        {
            if (received.Count == 0) return false;
            foreach (string command in TextCommands)
            {
                byte[] text = Encoding.ASCII.GetBytes(command);
                int n = Math.Min(text.Length, received.Count);
                if (received.Take(n).SequenceEqual(text.Take(n)))
                {
                    if (n < text.Length) return false;
                    received.RemoveRange(0, n);
                    Log("took text command " + command);
                    return true;
                }
            }
            int length = received[0];
            if (length == 0)
            {
                received.RemoveAt(0);
                return true;
            }
            if (received.Count < length) return false;
            byte[] packet = received.Take(length).ToArray();
            received.RemoveRange(0, length);
            Handle(packet);
            return true;
        }

        private void Handle(byte[] packet)
        {
            Log("took " + Hex(packet));
            if (packet.Length == 10 && packet[5] == 0x06 && packet[6] == 0x03 && packet[7] == 0x13)
            {
                Log("push command: sending the tester's memory dump");
                Send(MemoryDump());
            }
            else if (packet.Length == 40 && packet[5] == 0x06 && packet[6] == 0x03 && packet[7] == 0x03 && packet[8] == 0x00)
            {
                TesterChannel = packet[9];
                TesterSID = Hex(new[] { packet[17], packet[15], packet[13], packet[11] });
                Log("device config: tester now on SID " + TesterSID + " channel " + TesterChannel);
            }
            else if (packet.Length == 35 && packet[5] == 0x06 && packet[6] == 0x11)
            {
                StatusRequest(packet);
            }
            else
            {
                Log("nothing to answer");
            }
        }

        private void StatusRequest(byte[] packet)
        {
            string uid = Hex(new[] { packet[4], packet[3], packet[2], packet[1] });
            byte[] plain = packet.Skip(11).ToArray();
            ByteCipher.Encrypt(ref plain, plain.Length);
            int sum = packet[10];
            for (int i = 1; i < plain.Length - 1; i++) sum += plain[i];
            if ((sum & 0xFF) != plain[plain.Length - 1])
            {
                Log("status request with a wrong checksum: ignored");
                return;
            }
            int newNetwork = plain[10];
            int channel = plain[12];
            string sid = Hex(new[] { plain[14], plain[16], plain[18], plain[20] });
            foreach (Node node in Nodes.Where(n => uid == StringDecoder.GetString244() || n.UID == uid))
            {
                if (newNetwork == 1)
                {
                    node.SID = sid;
                    node.Channel = channel;
                    Log("node " + node.UID + " adopts SID " + sid + " channel " + channel);
                }
                Send(NodePayload(node, false));
            }
            if (!faultsSent)
            {
                faultsSent = true;
                Send(Event(Nodes[0]));
                Send(NodePayload(Nodes[1], true));
            }
        }

        /// <summary>
        /// The 17-byte header that TelemetryPacket reads; the IDs go least significant byte first.
        /// </summary>
        private byte[] Header(int total, string sid, string uid, byte rssi, int hops, byte type)
        {
            messageCounter++;
            List<byte> header = new List<byte> { (byte)total };
            header.AddRange(StringToByteArray(sid).Reverse());
            header.AddRange(StringToByteArray(uid).Reverse());
            header.AddRange(new[] { rssi, (byte)1, (byte)hops, (byte)(messageCounter >> 8), (byte)messageCounter, (byte)0, (byte)5, type });
            return header.ToArray();
        }

        public byte[] MemoryDump()
        {
            byte[] dump = new byte[129];
            Header(dump.Length, TesterSID, TesterUID, 0x50, 0, 0x02).CopyTo(dump, 0);
            dump[17] = Convert.ToByte(StringDecoder.GetString242(), 16);
            dump[18] = (byte)TesterChannel;
            dump[19] = 5;
            dump[20] = 2;
            dump[21] = 1;
            dump[22] = 0xB4;
            dump[24] = 1;
            dump[25] = 30;
            dump[26] = 60;
            dump[32] = 1;
            StringToByteArray(TesterUID).Reverse().Concat(StringToByteArray(TesterSID).Reverse()).ToArray().CopyTo(dump, 63);
            Encoding.ASCII.GetBytes("RT-100,HW1.0,FW2.1.0".PadRight(21).Substring(0, 21)).CopyTo(dump, 78);
            dump[99] = 1;
            return dump;
        }

        /// <summary>
        /// A status payload of tag/value pairs after a free first byte, closed by its checksum and
        /// ciphered as ParsePacket deciphers it.
        /// </summary>
        public byte[] NodePayload(Node node, bool wrongChecksum)
        {
            List<byte> plain = new List<byte> { 0x00, 11, node.TypeFlags, 10, 3, 2, 0x7B };
            byte[] sid = StringToByteArray(node.SID);
            byte[] nid = StringToByteArray(node.NID);
            for (int i = 0; i < 4; i++) plain.AddRange(new[] { (byte)(14 + i), sid[i] });
            plain.AddRange(new[] { (byte)18, (byte)node.Channel });
            for (int i = 0; i < 4; i++) plain.AddRange(new[] { (byte)(23 + i), nid[i] });
            int length = plain.Count + 1;
            int sum = length + plain.Sum(b => b) + (wrongChecksum ? 1 : 0);
            plain.Add((byte)sum);
            byte[] payload = plain.ToArray();
            ByteCipher.Decrypt(ref payload, length);
            List<byte> packet = new List<byte>(Header(17 + 1 + 4 + length, node.SID, node.UID, node.RssiByte, node.Hops, 0x10));
            packet.Add(0x00);
            packet.AddRange(StringToByteArray(StringDecoder.GetString237()));
            packet.AddRange(new[] { (byte)0x00, (byte)length });
            packet.AddRange(payload);
            return packet.ToArray();
        }

        public byte[] Event(Node node)
        {
            byte[] message = new byte[35];
            Header(message.Length, node.SID, node.UID, node.RssiByte, node.Hops, 0x02).CopyTo(message, 0);
            message[17] = 0x01;
            message[18] = 0x00;
            message[19] = 0x01;
            StringToByteArray(node.UID).CopyTo(message, 20);
            message[24] = 0x96;
            message[25] = 0xA0;
            message[31] = 1;
            message[32] = 0;
            message[33] = 2;
            message[34] = 1;
            return message;
        }

        private void Send(byte[] packet)
        {
            Log("sent " + Hex(packet));
            line.Write(packet, 0, packet.Length);
            line.Flush();
        }

        public static string Hex(IEnumerable<byte> bytes)
        {
            return BitConverter.ToString(bytes.ToArray()).Replace("-", string.Empty);
        }

        private static void Log(string text)
        {
            Console.WriteLine("radio: " + text);
        }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            using (FileStream stream = new FileStream(args[0], FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1))
            {
                new Radio(stream).Run();
            }
        }
    }
}
