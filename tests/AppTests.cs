extern alias radio;

using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using App;
using App.Requests;
using App.Strings;
using Xunit;
using Radio = radio::Radio.Radio;

namespace Tests
{
    /// <summary>
    /// Packets as the radio stand-in builds them; Radio.Hex gives the hex form the packetizer hands on.
    /// </summary>
    internal static class Wire
    {
        /// <summary>
        /// Built on Stream.Null, it never reads or writes; only its builders are used, and its
        /// message counter grows with every header built, so two builds of one packet differ in
        /// header bytes 12 and 13.
        /// </summary>
        public static readonly Radio Tester = new Radio(Stream.Null);
    }

    public class ParsePacketTests
    {
        /// <summary>
        /// A new Device for each test, so no nodes carry over from another test.
        /// </summary>
        private readonly Device device = new Device();
        private NetworkManager Manager => device.networkManager;

        [Fact]
        public void A_good_payload_makes_a_node_with_its_type_signal_and_network()
        {
            Assert.Equal(ControlProfile.PacketEventKind.NODE_PAYLOAD, Manager.ParsePacket(Radio.Hex(Wire.Tester.NodePayload(Wire.Tester.Nodes[0], false))));
            DataRow row = Manager.GetNodesState().Rows[0];
            Assert.Equal("A0000001", row[0]);
            Assert.Equal(ControlProfile.NodeType._LUMINAIRE, (ControlProfile.NodeType)row[1]);
            Assert.Equal(-72, row[2]);
            Assert.Equal(1, row[3]);
            NetworkNode node = Manager.Nodes[0];
            Assert.Equal(new NetworkConfig("00000001", 13, "00000000"), new NetworkConfig(node.GetCurrentNetworkSID(), node.GetCurrentNetworkChannel(), node.GetCurrentNetworkNID()));
        }

        [Fact]
        public void Bad_payloads_are_kept_as_bad_packets_of_their_node()
        {
            byte[] good = Wire.Tester.NodePayload(Wire.Tester.Nodes[1], false);
            byte[] wrongLength = (byte[])good.Clone();
            // Offset 21 is the payload length byte: after the 17-byte header come a zero at 17,
            // two marker bytes at 18 and 19, a zero at 20, then the length.
            wrongLength[21]++;
            byte[] noMarker = (byte[])good.Clone();
            noMarker[18] = noMarker[19] = 0x11;
            Assert.Equal(ControlProfile.PacketEventKind.BAD_PACKET, Manager.ParsePacket(Radio.Hex(Wire.Tester.NodePayload(Wire.Tester.Nodes[1], true))));
            Assert.Equal(ControlProfile.PacketEventKind.BAD_PACKET, Manager.ParsePacket(Radio.Hex(wrongLength)));
            Assert.Equal(ControlProfile.PacketEventKind.BAD_PACKET, Manager.ParsePacket(Radio.Hex(noMarker)));
            // All three packets come from A0000002; the bad ones still create exactly one node for
            // it, and no payload is stored.
            NetworkNode node = Assert.Single(Manager.Nodes);
            Assert.Equal(StringDecoder.GetString241(), node.lastBadPacket.WhyisBad);
            Assert.Null(node.lastPayload);
        }

        [Fact]
        public void A_memory_dump_of_the_tester_becomes_MF_MEMORY()
        {
            Assert.Null(device.MF_MEMORY);
            Assert.Equal(ControlProfile.PacketEventKind.MEMORY_DUMP, Manager.ParsePacket(Radio.Hex(Wire.Tester.MemoryDump())));
            Assert.Equal(Wire.Tester.TesterUID, Manager.GW_UID);
            Assert.Equal(Wire.Tester.TesterSID, device.MF_MEMORY.SystemID);
            Assert.Equal(Wire.Tester.TesterChannel, device.MF_MEMORY.RFChannel);
            Assert.Empty(Manager.Nodes);
        }

        [Fact]
        public void An_event_is_kept_only_for_a_known_node()
        {
            string eventPacket = Radio.Hex(Wire.Tester.Event(Wire.Tester.Nodes[0]));
            Assert.Equal(ControlProfile.PacketEventKind.EVENT, Manager.ParsePacket(eventPacket));
            Assert.Empty(Manager.Nodes);
            Manager.ParsePacket(Radio.Hex(Wire.Tester.NodePayload(Wire.Tester.Nodes[0], false)));
            Manager.ParsePacket(eventPacket);
            // The event writes the UID bytes in their given order at offset 20, unlike the
            // reversed IDs in the header, and the node keeps it as its last message.
            Assert.Equal("A0000001", Manager.Nodes[0].lastMessage.AddressIDData);
        }

        [Fact]
        public void Other_types_and_broken_text_are_decode_errors()
        {
            byte[] otherType = Wire.Tester.MemoryDump();
            // Byte 16 is the header's type byte, 0x02 for the dump; 0x07 is a type that
            // ParsePacket reports as a decode error.
            otherType[16] = 0x07;
            Assert.Equal(ControlProfile.PacketEventKind.DECODE_ERROR, Manager.ParsePacket(Radio.Hex(otherType)));
            Assert.Equal(ControlProfile.PacketEventKind.DECODE_ERROR, Manager.ParsePacket("0A01"));
        }
    }

    public class PacketContentTests
    {
        [Fact]
        public void NetworkConfig_round_trips_through_its_text_and_compares_by_value()
        {
            var network = new NetworkConfig("0000ABCD", 15, StringDecoder.GetString243());
            Assert.Equal(network, NetworkConfig.StringToPair(network.ToString()));
            Assert.NotEqual(network, new NetworkConfig("0000ABCD", 13, StringDecoder.GetString243()));
            Assert.Equal(string.Empty, NetworkConfig.Empty().ToString());
        }

        [Fact]
        public void HexPayload_derives_its_values_from_the_tags()
        {
            // Set so that the decimal point in the expected battery voltage, 12.3, holds whatever
            // the machine's culture is; it stays set on this thread.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            // Tag/value pairs after a free first byte, laid out as in NodePayload: tags 14 to 17
            // carry 0x12, 0x34, 0x56 and 0x78, read as SIDtogo 12345678, and tag 18 carries 0x0F,
            // read as channel 15.
            byte[] statuses = { 0, 11, 0x1C, 19, 0x0A, 20, 0x05, 2, 0x7B, 8, 0x10, 4, 0x20, 5, 0xFF, 14, 0x12, 15, 0x34, 16, 0x56, 17, 0x78, 18, 0x0F, 0 };
            var payload = new HexPayload(new TelemetryPacket(Radio.Hex(Wire.Tester.MemoryDump())), statuses, statuses.Length);
            Assert.Equal(ControlProfile.NodeType._LUMINAIRE, payload.GetModuleKind());
            Assert.Equal("2b5", payload.TMFWVersion);
            Assert.Equal("12.3" + StringDecoder.GetString106(), payload.BatteryVoltage);
            Assert.Equal("3200" + StringDecoder.GetString182(), payload.LampCurrent);
            Assert.Equal(StringDecoder.GetString183(), payload.Autonomy);
            Assert.Equal("12345678", payload.SIDtogo);
            Assert.Equal(15, payload.Channeltogo);
            Assert.Equal(StringDecoder.GetString101(), payload.NIDtogo);
        }

        [Fact]
        public void DeviceConfiguration_reads_a_packet_and_a_PTS_image_alike()
        {
            byte[] dump = Wire.Tester.MemoryDump();
            var fromPacket = new DeviceConfiguration(Radio.Hex(dump));
            // The image is the dump without its first 18 bytes, which are the 17-byte header and
            // the byte after it, so every offset shifts while the values read must stay the same.
            var fromPts = new DeviceConfiguration(Radio.Hex(dump.Skip(18).ToArray()), true);
            foreach (var configuration in new[] { fromPacket, fromPts })
            {
                Assert.Equal(13, configuration.RFChannel);
                Assert.Equal(1, configuration.devicetype);
                Assert.Equal("1E550001", configuration.UniqueID);
                Assert.Equal("00000001", configuration.SystemID);
                Assert.Equal("RT-100", configuration.PartNumber);
                Assert.Equal("FW2.", configuration.FWRevision);
                Assert.Equal(StringDecoder.GetString157(), configuration.GetFieldValue(3));
            }
        }

        [Fact]
        public void Localizer_switches_tables_and_keeps_the_choice()
        {
            Localizer.SetLanguage(StringDecoder.GetString40());
            Assert.Equal("Κλείσιμο", Localizer.GetText("CLOSE"));
            Localizer.SetLanguage("unknown");
            // Setting an unknown name did not replace the saved choice: loading it brings back the
            // table chosen first.
            Localizer.LoadSavedLanguage();
            Assert.Equal("Κανάλι:", Localizer.GetStringResource("CHANNEL"));
            Assert.Equal(string.Empty, Localizer.GetLocalised(StringDecoder.GetString56()));
            Localizer.SetLanguage(StringDecoder.GetString39());
            Assert.Equal("Close", Localizer.GetLocalised("CLOSE"));
        }
    }
}
