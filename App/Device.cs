namespace App
{
    /// <summary>
    /// The radio tester reached through the FTDI adapter: its port, the packetizer on it, the
    /// network it hears and the tester's own network change.
    /// </summary>
    public class Device
    {
        public FtdiSerialPort serialPort;
        public SerialPacketizer serialPacketizer;
        public NetworkManager networkManager;
        public RSSITester rSSITester;

        public Device()
        {
            serialPort = new FtdiSerialPort();
            // Every packet carries its total length in its first byte.
            serialPort.settings.packet_mode = FtdiSerialPort.ConnectionSettings.PacketMode.LENGTH_AT_FIRST_BYTE;
            serialPacketizer = new SerialPacketizer(serialPort);
            networkManager = new NetworkManager(this);
            serialPacketizer.PacketReceived += hexPacket => networkManager.ParsePacket(hexPacket);
            rSSITester = new RSSITester(this);
        }

        public bool Connect()
        {
            return serialPort.Connect();
        }

        /// <summary>
        /// The tester's latest memory dump, or null before the first one arrives.
        /// </summary>
        public DeviceConfiguration MF_MEMORY
        {
            get
            {
                var dumps = networkManager.GW_Dumps;
                return dumps.Count == 0 ? null : dumps[dumps.Count - 1];
            }
        }
    }
}
