using System;

namespace App
{
    /// <summary>
    /// Sends the packets NetworkManager builds through the FTDI port, and hands every packet the port
    /// receives on as a hex string.
    /// </summary>
    public class SerialPacketizer
    {
        public delegate void PacketReceivedHandler(string hexPacket);

        /// <summary>
        /// Raised on the port's receiver thread.
        /// </summary>
        public event PacketReceivedHandler PacketReceived;

        private readonly FtdiSerialPort port;

        public SerialPacketizer(FtdiSerialPort serialPort)
        {
            port = serialPort;
            port.PacketReceived += Port_PacketReceived;
        }

        public void SendPacket(byte[] packet)
        {
            port.Write(packet);
        }

        public void SendPacket(string text)
        {
            port.Write(text);
        }

        /// <summary>
        /// Sets the adapter's pins; nothing goes on the line.
        /// </summary>
        public void SendPacket(byte pin_mask, byte bit_mode)
        {
            port.SetBitMode(pin_mask, bit_mode);
        }

        private void Port_PacketReceived(object sender, EventArgs e)
        {
            byte[] packet;
            while ((packet = port.ReadBytes()) != null)
            {
                PacketReceived?.Invoke(BitConverter.ToString(packet).Replace("-", string.Empty));
            }
        }
    }
}
