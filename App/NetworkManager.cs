/*
 * Decodes incoming hex telemetry strings into a per-UID list of NetworkNode objects, mirrors that
 * list into a DataTable for display, and builds the binary command packets that go out through
 * myMFDevice.serialPacketizer. ParsePacket checks each packet and routes it to NODE_PAYLOAD,
 * GW_DATA, MF_EVENT or BAD_PACKET, which update Nodes and in most cases rebuild NodesState and
 * raise UpdateUI. Network changes run on background workers. StartITChange reconfigures the oIT
 * and then starts the 15 s status timer. SetChangeTargets schedules node changes, and
 * CheckIfAnyNodesChanging hands them one at a time, highest hop counter first, to
 * ChangeNetworkNodeBGW, whose completion picks the next one. Nodes is shared by the packet path,
 * the workers and UI callers, so code that walks it takes its lock, and events can be raised on
 * worker threads.
 */
using System;
using System.Collections.Generic;
using App.Strings;
using System.Data;
using System.ComponentModel;
using System.Threading;
using System.Diagnostics;
using System.Timers;

namespace App
{
    public class NetworkManager
    {
        /// <summary>
        /// Empty until GW_DATA sees a dump whose devicetype is 1. GetNodeKind reports this UID as
        /// _GATEWAY, and MF_EVENT and BAD_PACKET ignore packets from it.
        /// </summary>
        public string GW_UID;
        /// <summary>
        /// Every gateway dump is appended in arrival order; ClearNodes leaves this list alone.
        /// </summary>
        public List<DeviceConfiguration> GW_Dumps;
        /// <summary>
        /// Last payload that passed both the length check and the checksum check, whichever node
        /// sent it.
        /// </summary>
        public HexPayload latest_payload;
        /// <summary>
        /// One entry per UID seen. Entries are added on a first payload, dump or bad packet.
        /// ConstructNodesState re-sorts the list in place by hop counter, so positions change. Take
        /// the lock on this list before walking it.
        /// </summary>
        public List<NetworkNode> Nodes;

        /// <summary>
        /// Display copy of Nodes, cleared and refilled by ConstructNodesState; GetNodesState hands
        /// out this same instance.
        /// </summary>
        DataTable NodesState;
        /// <summary>
        /// Schedule of node network changes, searched by UID with a linear Find. Entries keep their
        /// phase after they finish and are only removed by ClearNodes.
        /// </summary>
        public List<Requests.NodeChange> UIDstochange;

        /// <summary>
        /// Every outgoing packet in this class is sent through this device's serialPacketizer.
        /// </summary>
        Device myMFDevice;

        #region Change de network of node BGW
        /// <summary>
        /// Background worker that is in charge of actually sending the network change
        /// command
        /// </summary>
        private BackgroundWorker ChangeNetworkNodeBGW;
        #endregion

        #region Set oIT mode
        /// <summary>
        /// Runs SetoITmodeBGW_DoWork when BeginSetITMode starts it. It has no completion handler
        /// and no cancellation, and ChangeNetworkITBGW_DoWork spins until it is idle.
        /// </summary>
        private BackgroundWorker SetoITmodeBGW;
        #endregion

        #region Change network of IT Background worker
        /// <summary>
        /// Runs ChangeNetworkITBGW_DoWork. Its completion handler clears the busy flag and starts
        /// StatusRequest, and ChangeNetworkNodeBGW_DoWork spins until this worker is idle.
        /// </summary>
        private BackgroundWorker ChangeNetworkITBGW;
        /// <summary>
        /// Set to true inside the worker's DoWork, so on the worker thread, and reset in
        /// RunWorkerCompleted; BusyCondition is raised after each change.
        /// </summary>
        private Boolean _ITisBusyChangingNetwork = false;

        /// <summary>
        /// Recomputed on every CheckIfAnyNodesChanging call: true when a node change was just
        /// requested or ChangeNetworkNodeBGW is still busy.
        /// </summary>
        private Boolean _NodesChanging = false;

        /// <summary>
        /// Raised at the end of every ConstructNodesState. That can run on the packet thread or on
        /// a worker thread, so handlers cannot assume they are on the UI thread.
        /// </summary>
        public event EventHandler UpdateUI;
        /// <summary>
        /// Raised each time ITisBusyChangingNetwork is set; the true edge comes from the worker
        /// thread.
        /// </summary>
        public event EventHandler BusyCondition;
        /// <summary>
        /// Raised on every CheckIfAnyNodesChanging call, whether or not NodesChanging actually
        /// changed.
        /// </summary>
        public event EventHandler NodesChangingEvent;

        public Boolean ITisBusyChangingNetwork { get => _ITisBusyChangingNetwork; private set => _ITisBusyChangingNetwork = value; }
        public Boolean NodesChanging { get => _NodesChanging; private set => _NodesChanging = value; }
        #endregion

        #region Timer
        /// <summary>
        /// Once started after an oIT network change it fires every 15 s. AutoReset keeps its
        /// default, so it keeps firing until TimerCommand manages to send a request and stops it.
        /// </summary>
        private System.Timers.Timer StatusRequest = new System.Timers.Timer();
        #endregion



        #region constructor
        /// <summary>
        /// Only builds state. Nothing is sent, and the timer stays stopped until the first oIT
        /// network change completes.
        /// </summary>
        public NetworkManager(Device _myMFDevice)
        {
            GW_UID = string.Empty;
            GW_Dumps = new List<DeviceConfiguration>();
            Nodes = new List<NetworkNode>();
            NodesState = CreateNodesTable();
            UIDstochange = new List<Requests.NodeChange>();

            myMFDevice = _myMFDevice;

            #region Background workers
            //Background worker that changes the network of a specific Node
            ChangeNetworkNodeBGW = new BackgroundWorker();
            ChangeNetworkNodeBGW.DoWork += new DoWorkEventHandler(ChangeNetworkNodeBGW_DoWork);
            ChangeNetworkNodeBGW.RunWorkerCompleted += new RunWorkerCompletedEventHandler(ChangeNetworkNodeBGW_RunWorkerCompleted);
            // Cancellation lets CancelChanges end the polling loop. The worker then marks the node
            // FAILED and sets e.Cancel, which stops the completion handler from moving on to the
            // next node.
            ChangeNetworkNodeBGW.WorkerSupportsCancellation = true;

            //Background worker that sets oIT in Receive mode
            SetoITmodeBGW = new BackgroundWorker();
            SetoITmodeBGW.DoWork += new DoWorkEventHandler(SetoITmodeBGW_DoWork);

            //Background worker that changes the network of oIT
            ChangeNetworkITBGW = new BackgroundWorker();
            ChangeNetworkITBGW.WorkerSupportsCancellation = true;
            ChangeNetworkITBGW.DoWork += new DoWorkEventHandler(ChangeNetworkITBGW_DoWork);
            ChangeNetworkITBGW.RunWorkerCompleted += new RunWorkerCompletedEventHandler(ChangeNetworkITBGW_RunWorkerCompleted);

            #endregion

            #region Timers
            // Interval is in milliseconds, so 15000 is 15 s. Stop keeps the timer idle until
            // ChangeNetworkITBGW_RunWorkerCompleted starts it.
            StatusRequest.Elapsed += new ElapsedEventHandler(TimerCommand);
            StatusRequest.Interval = 15000;
            StatusRequest.Stop();
            #endregion

            ITisBusyChangingNetwork = false;
        }

        #endregion

        #region Launch status request
        /// <summary>
        /// Elapsed runs on a thread-pool thread. While a node change is running the tick is
        /// skipped, and the auto-resetting timer tries again 15 s later. Otherwise one status
        /// request goes out through SendStatusRequest and the timer is stopped, so each oIT change
        /// is followed by one request.
        /// </summary>
        private void TimerCommand(object sender, ElapsedEventArgs e)
        {
            if (!ChangeNetworkNodeBGW.IsBusy)
            {
                this.SendStatusRequest();
                StatusRequest.Stop();
            }
        }

        #endregion

        /// <summary>
        /// Empties both the change schedule and the node list. NodesState is not rebuilt here, so
        /// the table keeps its old rows until the next ConstructNodesState.
        /// </summary>
        public void ClearNodes()
        {
            UIDstochange.Clear();
            lock (Nodes) Nodes.Clear();
        }

        /// <summary>
        /// Method to get the Node type from its UID.
        /// </summary>
        /// <param name="uid"></param>
        /// <returns></returns>
        public ControlProfile.NodeType GetNodeKind(string uid)
        {
            // GW_UID is checked first, so the gateway is reported as _GATEWAY even if it also has
            // a NetworkNode entry. A UID found nowhere gives _OTHER, and a null uid throws on
            // Equals.
            if (uid.Equals(GW_UID)) return ControlProfile.NodeType._GATEWAY;
            else
            {
                lock (Nodes)
                foreach (NetworkNode n in Nodes)
                {
                    if (n.UID == uid)
                    {
                        return n.NodeType();
                    }
                }
                return ControlProfile.NodeType._OTHER;
            }
        }

        public bool ContainsNode(string uid)
        {
            // Linear scan under the Nodes lock. UIDs compare with exact, case-sensitive string
            // equality, so "aabbccdd" does not match "AABBCCDD".
            lock (Nodes)
            foreach (NetworkNode n in Nodes)
            {
                if(n.UID == uid)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the kind of packet handled and, as a side effect, updates Nodes through one of
        /// the RX decoders. Type 16 carries a hex payload from character 36 that must contain the
        /// StringDecoder.GetString237 marker. Type 2 is a memory dump when characters 34-35 match
        /// GetString242, and an event otherwise. Any other type, and any exception from short
        /// strings or bad hex, gives DECODE_ERROR.
        /// </summary>
        public ControlProfile.PacketEventKind ParsePacket(string packet)
        {
            // Nodes is also walked and sorted by the node worker and the UI thread, so a packet is
            // stored under its lock.
            lock (Nodes)
            try
            {
                TelemetryPacket tm_packet = new TelemetryPacket(packet);
                if (tm_packet.TMPacketType == 16)
                {
                    string payload_s = packet.Substring(36);
                    if(!(payload_s.IndexOf(StringDecoder.GetString237()) < 0))
                    {
                        // Characters 6-7 of the payload text give the byte count in hex, and the
                        // text from character 8 on must hold exactly two hex digits per byte.
                        // Example: length 0x05 needs a payload_s.Length of 8 + 10 = 18.
                        int length = Convert.ToInt16(payload_s.Substring(6, 2), 16);
                        int j = 0;
                        // Fixed 200-byte buffer. A declared length from 201 to 255 runs past it,
                        // and the IndexOutOfRangeException ends in the catch as DECODE_ERROR.
                        // Length 0 fails the same way at payload[length - 1].
                        byte[] payload = new byte[200];
                        if ((length * 2) == (payload_s.Length - 8))
                        {
                            for (int i = 8; i < payload_s.Length; i += 2)
                            {
                                payload[j] = Convert.ToByte(payload_s.Substring(i, 2), 16);
                                j++;
                            }

                            // ByteCipher.Encrypt rewrites the bytes in place, and the checksum
                            // below is computed over its output.
                            ByteCipher.Encrypt(ref payload, length);

                            // The checksum is the low byte of length plus every byte except the
                            // last, compared with the last byte. Example: length 3 with bytes
                            // 0x10, 0x20, 0x33 gives 3 + 0x10 + 0x20 = 0x33, so the packet passes.
                            int pay_sum = length;
                            int received_checksm = payload[length - 1];

                            for (int i = 0; i < (length - 1); i++)
                            {
                                pay_sum += payload[i];
                            }
                            if (received_checksm == (pay_sum & 0xff))
                            {
                                HexPayload tmpayload = new HexPayload(tm_packet, payload, length);
                                NODE_PAYLOAD(tmpayload);
                                return ControlProfile.PacketEventKind.NODE_PAYLOAD;
                            }
                            else
                            {
                                // A failed checksum still records the packet against its node,
                                // creating the node if needed. The message holds the received and
                                // the computed sums.
                                BAD_PACKET(new PacketRecord(packet, StringDecoder.GetString238() + received_checksm.ToString() + StringDecoder.GetString239() + (pay_sum & 0xff).ToString()));
                                return ControlProfile.PacketEventKind.BAD_PACKET;
                            }
                        }
                        else
                        {
                            // A length mismatch is reported the same way, with the declared length
                            // and the payload text length in the message.
                            BAD_PACKET(new PacketRecord(packet, StringDecoder.GetString240() + length.ToString() + StringDecoder.GetString239() + payload_s.Length.ToString()));
                            return ControlProfile.PacketEventKind.BAD_PACKET;
                        }
                    }
                    else
                    {
                        BAD_PACKET(new PacketRecord(packet, StringDecoder.GetString241()));
                        return ControlProfile.PacketEventKind.BAD_PACKET;
                    }
                }
                else if (tm_packet.TMPacketType == 2)
                {
                    // Characters 34-35 choose between a memory dump and an event. A packet shorter
                    // than 36 characters throws and returns DECODE_ERROR.
                    if((packet.Substring(34,2) == StringDecoder.GetString242()))
                    {
                        GW_DATA(new DeviceConfiguration(packet, false));
                        return ControlProfile.PacketEventKind.MEMORY_DUMP;
                    }
                    else
                    {
                        MF_EVENT(new TelemetryMessage(packet));
                        return ControlProfile.PacketEventKind.EVENT;
                    }
                }
                return ControlProfile.PacketEventKind.DECODE_ERROR;
            }
            catch
            {
                return ControlProfile.PacketEventKind.DECODE_ERROR;
            }
        }
        #region TC packet creators

        /// <summary>
        /// Send Request device status packet to Node (UID)
        /// </summary>
        /// <param name="UID"></param>
        /// <param name="_command"></param>
        /// <param name="_command_parameter1"></param>
        /// <param name="cmd_parameter2"></param>
        /// <param name="tm_period"></param>
        /// <param name="new_network"></param>
        private void TC_RS_REQUEST_STATUS_PACKET(string UID = "FFFFFFFF", ControlProfile.LampCommand _command = ControlProfile.LampCommand._REQUEST_STATUS, ControlProfile.RelayState _command_parameter1 = ControlProfile.RelayState._DO_NOTHING, ControlProfile.UpdateAction cmd_parameter2 = ControlProfile.UpdateAction._DO_NOTHING, int tm_period = 0, int new_network = 0, Requests.NetworkConfig new_NODE_CONFIG = null)
        {
            // With no config given, the packet carries a default one built from
            // StringDecoder.GetString243 with channel 0.
            if (new_NODE_CONFIG == null) new_NODE_CONFIG = new Requests.NetworkConfig(StringDecoder.GetString243(), 0, StringDecoder.GetString243());

            // Builds an 11-byte header and a 24-byte payload and sends them as one 35-byte packet.
            byte[] cP = new byte[11];
            #region build header (big endian)
            cP[0] = 0x23;

            string cs = UID;

            // UID must be eight hex digits, and its pairs are stored reversed into cP[4] down to
            // cP[1]. Example: "AABBCCDD" gives cP[1]=0xDD, cP[2]=0xCC, cP[3]=0xBB, cP[4]=0xAA. A
            // shorter string makes Remove throw.
            cP[4] = Convert.ToByte(cs.Remove(2), 16);
            cs = cs.Remove(0, 2);

            cP[3] = Convert.ToByte(cs.Remove(2), 16);
            cs = cs.Remove(0, 2);
            
            cP[2] = Convert.ToByte(cs.Remove(2), 16);
            cs = cs.Remove(0, 2);

            
            cP[1] = Convert.ToByte(cs, 16);

            cP[5] = 0x06;
            cP[6] = 0x11;
            cP[7] = 0x47;
            cP[8] = 0x57;
            cP[9] = 0x3A;
            cP[10] = 0x18;

            #endregion

            #region build payload + checksum
            // Payload layout is one random byte, then eleven tag/value pairs with tags 0x01 to
            // 0x0B, then a checksum byte. That fills all 24 bytes (1 + 22 + 1).
            byte[] cP_payload = new byte[24];
            int index = 0;
            Random rnd = new Random();

            // Random.Next(0, 255) yields 0-254, and this byte is left out of the checksum below.
            cP_payload[index] = (byte)rnd.Next(0, 255);
            index++;

            cP_payload[index] = 0x01;
            index++;

            cP_payload[index] = (byte)_command;
            index++;

            cP_payload[index] = 0x02;
            index++;

            // SendStatusRequest passes this same StringDecoder.GetString244 value as UID.
            // Timer-driven requests therefore carry 0xAA here, and requests for a specific node
            // carry 0x00.
            if(UID == StringDecoder.GetString244())
            {
                cP_payload[index] = 0xAA;
                index++;
            }
            else
            {
                cP_payload[index] = 0x00;
                index++;
            }

            cP_payload[index] = 0x03;
            index++;

            // Convert.ToByte throws OverflowException for a tm_period outside 0-255.
            cP_payload[index] = Convert.ToByte(tm_period);
            index++;

            cP_payload[index] = 0x04;
            index++;

            cP_payload[index] = (byte)cmd_parameter2;
            index++;

            cP_payload[index] = 0x05;
            index++;

            // Only the low four bits of new_network are sent; for example, 17 goes out as 1.
            cP_payload[index] = (byte)(new_network & 0x0F);
            index++;

            cP_payload[index] = 0x06;
            index++;

            cP_payload[index] = (byte)new_NODE_CONFIG.Channel;
            index++;

            // SID must be eight hex digits. Its pairs are sent in string order under tags
            // 0x07-0x0A, the reverse of the UID header order. Example: "11223344" gives 0x11,
            // 0x22, 0x33, 0x44.
            string s = new_NODE_CONFIG.SID;

            cP_payload[index] = 0x07;
            index++;
            cP_payload[index] = Convert.ToByte(s.Remove(2),16);
            index++;
            s = s.Remove(0, 2);

            cP_payload[index] = 0x08;
            index++;
            cP_payload[index] = Convert.ToByte(s.Remove(2), 16);
            index++;
            s = s.Remove(0, 2);

            cP_payload[index] = 0x09;
            index++;
            cP_payload[index] = Convert.ToByte(s.Remove(2), 16);
            index++;
            s = s.Remove(0, 2);

            cP_payload[index] = 0x0A;
            index++;
            cP_payload[index] = Convert.ToByte(s, 16);
            index++;

            cP_payload[index] = 0x0B;
            index++;
            cP_payload[index] = (byte)_command_parameter1;
            index++;

            // The sum is seeded with header byte cP[10] and adds payload bytes 1-22, skipping the
            // random first byte; its low byte fills slot 23. Example: seed 0x18 plus bytes
            // totalling 0x1F0 gives 0x208, stored as 0x08.
            int pay_sum = cP[10];
            for (int i = 1; i < index; i++)
            {
                pay_sum += cP_payload[i];
            }
            cP_payload[index] = (byte)(pay_sum & 0xFF);

            index++;
            // Decrypt runs over all 24 bytes, checksum included, so the checksum is computed on
            // the bytes as they were before this call.
            ByteCipher.Decrypt(ref cP_payload, index);
            #endregion

            #region payload in TC packet
            byte[] cPF = new byte[11 + index];
            Array.Copy(cP, 0, cPF, 0, 11);
            Array.Copy(cP_payload, 0, cPF, 11, index);
            #endregion

            // Runs on whichever thread called this method: the status timer, the node worker or an
            // outside caller.
            myMFDevice.serialPacketizer.SendPacket(cPF);
        }
        /// <summary>
        /// Send Update device config packet to Node (UID)
        /// </summary>
        /// <param name="new_NODE_CONFIG"></param>
        /// <param name="TC_Event"></param>
        /// <param name="UID"></param>
        /// <param name="mode"></param>
        private void TC_UDC_DEVICE_CONFIG_PACKET(Requests.NetworkConfig new_NODE_CONFIG, byte mode = 1, string UID = "00000000", byte TC_Event = 0)
        {
            // Same reversed eight-hex-digit UID header as the status request, followed by a
            // 32-byte payload, sent as 40 bytes.
            byte[] cP = new byte[8];
            #region build header (big endian)

            cP[0] = 0x28;

            string s = UID;

            byte a = Convert.ToByte(s.Remove(2), 16);
            s = s.Remove(0, 2);
            byte b = Convert.ToByte(s.Remove(2), 16);
            s = s.Remove(0, 2);
            byte c = Convert.ToByte(s.Remove(2), 16);
            s = s.Remove(0, 2);
            byte d = Convert.ToByte(s, 16);

            cP[1] = d;
            cP[2] = c;
            cP[3] = b;
            cP[4] = a;

            cP[5] = 0x06;
            cP[6] = 0x03;
            cP[7] = 0x03;

            #endregion

            // Payload starts with 0x00 and the channel, and Convert.ToByte throws for a channel
            // outside 0-255. The SID bytes follow under tags 0x31-0x34, last pair first, so
            // "11223344" is sent as 0x44, 0x33, 0x22, 0x11.
            byte[] cP_payload = new byte[32];
            int index = 0;

            cP_payload[index] = 0x00;
            index++;

            cP_payload[1] = Convert.ToByte(new_NODE_CONFIG.Channel);
            index++;

            string k = new_NODE_CONFIG.SID;

            byte e1 = Convert.ToByte(k.Remove(2), 16);
            k = k.Remove(0, 2);
            byte f = Convert.ToByte(k.Remove(2), 16);
            k = k.Remove(0, 2);
            byte g = Convert.ToByte(k.Remove(2), 16);
            k = k.Remove(0, 2);
            byte h = Convert.ToByte(k, 16);

            cP_payload[index] = 0x31;
            index++;

            cP_payload[index] = h;
            index++;

            cP_payload[index] = 0x32;
            index++;

            cP_payload[index] = g;
            index++;

            cP_payload[index] = 0x33;
            index++;

            cP_payload[index] = f;
            index++;

            cP_payload[index] = 0x34;
            index++;

            cP_payload[index] = e1;
            index++;

            // TC_Event goes under tag 0x03 and mode under tag 0x0E; ChangeNetworkITBGW_DoWork
            // passes 0 and 1.
            cP_payload[index] = 0x03;
            index++;

            cP_payload[index] = TC_Event;
            index++;

            cP_payload[index] = 0x0E;
            index++;

            cP_payload[index] = mode;
            index++;


            // Sixteen fixed bytes follow, bringing index to 30. Among them, the pairs 0x51, 0x00
            // and 0x6E, 0x00 match the first two payload bytes that the two TC_TELA_TS_TURN_OFF
            // methods send when mode is false.
            cP_payload[index] = 0x7B;
            index++;

            cP_payload[index] = 0x7F;
            index++;

            cP_payload[index] = 0x04;
            index++;

            cP_payload[index] = 0xB8;
            index++;

            cP_payload[index] = 0x5B;
            index++;

            cP_payload[index] = 0x00;
            index++;

            cP_payload[index] = 0x5E;
            index++;

            cP_payload[index] = 0x00;
            index++;

            cP_payload[index] = 0x51;
            index++;

            cP_payload[index] = 0x00;
            index++;

            cP_payload[index] = 0x06;
            index++;

            cP_payload[index] = 0x01;
            index++;

            cP_payload[index] = 0x08;
            index++;

            cP_payload[index] = 0x04;
            index++;

            cP_payload[index] = 0x6E;
            index++;

            cP_payload[index] = 0x00;
            index++;

            // Zero-fills bytes 30 and 31, so the payload is always exactly 32 bytes.
            for (; index < 32; index++)
            {
                cP_payload[index] = 0x00;
            }
            byte[] cPF = new byte[40];
            Array.Copy(cP, 0, cPF, 0, 8);
            Array.Copy(cP_payload, 0, cPF, 8, 32);

            myMFDevice.serialPacketizer.SendPacket(cPF);
        }

        /// <summary>
        /// Send Push command to Node (UID)
        /// </summary>
        /// <param name="UID"></param>
        private void TC_PC_PUSH_COMMAND_PACKET(string UID = "00000000")
        {
            // A fixed 10-byte packet with no payload: the reversed UID goes in bytes 1-4 and 0x13
            // goes in cP[7]. The trigger-now packet below is identical except for 0x05 there.
            byte[] cP = new byte[10];
            #region build header (big endian)

            cP[0] = 0x0A;

            string s = UID;

            byte a = Convert.ToByte(s.Remove(2), 16);
            s = s.Remove(0, 2);
            byte b = Convert.ToByte(s.Remove(2), 16);
            s = s.Remove(0, 2);
            byte c = Convert.ToByte(s.Remove(2), 16);
            s = s.Remove(0, 2);
            byte d = Convert.ToByte(s, 16);

            cP[1] = d;
            cP[2] = c;
            cP[3] = b;
            cP[4] = a;

            cP[5] = 0x06;
            cP[6] = 0x03;
            cP[7] = 0x13;

            cP[8] = 0x00;
            cP[9] = 0x00;

            #endregion

            myMFDevice.serialPacketizer.SendPacket(cP);
        }

        /// <summary>
        /// Send Trigger now command to Node(UID)
        /// </summary>
        /// <param name="UID"></param>
        private void TC_TN_SEND_TRIGGER_NOW_COMMAND_PACKET(string UID = "00000000")
        {
            byte[] cP = new byte[10];
            #region build header (big endian)

            cP[0] = 0x0A;

            string s = UID;

            byte a = Convert.ToByte(s.Remove(2), 16);
            s = s.Remove(0, 2);
            byte b = Convert.ToByte(s.Remove(2), 16);
            s = s.Remove(0, 2);
            byte c = Convert.ToByte(s.Remove(2), 16);
            s = s.Remove(0, 2);
            byte d = Convert.ToByte(s, 16);

            cP[1] = d;
            cP[2] = c;
            cP[3] = b;
            cP[4] = a;

            cP[5] = 0x06;
            cP[6] = 0x03;
            cP[7] = 0x05;

            cP[8] = 0x00;
            cP[9] = 0x00;

            #endregion

            myMFDevice.serialPacketizer.SendPacket(cP);
        }
        /// <summary>
        /// Sends 40 bytes: the same header as TC_UDC_DEVICE_CONFIG_PACKET, then a payload of 0x51
        /// followed by 1 when mode is true or 0 when it is false, with the rest zero.
        /// </summary>
        private void TC_TELA_TS_TURN_OFF_LQI_SCAN(bool mode = false, string UID = "00000000")
        {
            byte[] cP = new byte[8];
            #region build header (big endian)

            cP[0] = 0x28;

            string s = UID;

            byte a = Convert.ToByte(s.Remove(2), 16);
            s = s.Remove(0, 2);
            byte b = Convert.ToByte(s.Remove(2), 16);
            s = s.Remove(0, 2);
            byte c = Convert.ToByte(s.Remove(2), 16);
            s = s.Remove(0, 2);
            byte d = Convert.ToByte(s, 16);

            cP[1] = d;
            cP[2] = c;
            cP[3] = b;
            cP[4] = a;

            cP[5] = 0x06;
            cP[6] = 0x03;
            cP[7] = 0x03;

            #endregion

            byte[] cP_payload = new byte[32];

            cP_payload[0] = 0x51;

            if (mode)
            {
                cP_payload[1] = 0x01;
            }
            else
            {
                cP_payload[1] = 0x00;
            }

            for (int i = 2; i < 32; i++)
            {
                cP_payload[i] = 0x00;
            }

            byte[] cPF = new byte[40];
            Array.Copy(cP, 0, cPF, 0, 8);
            Array.Copy(cP_payload, 0, cPF, 8, 32);

            myMFDevice.serialPacketizer.SendPacket(cPF);
        }
        /// <summary>
        /// Same as TC_TELA_TS_TURN_OFF_LQI_SCAN but with 0x6E as the first payload byte.
        /// ChangeNetworkITBGW_DoWork calls it with mode true before sending the new config.
        /// </summary>
        private void TC_TELA_TS_TURN_OFF_LQI_MODE(bool mode = false, string UID = "00000000")
        {
            byte[] cP = new byte[8];
            #region build header (big endian)

            cP[0] = 0x28;

            string s = UID;

            byte a = Convert.ToByte(s.Remove(2), 16);
            s = s.Remove(0, 2);
            byte b = Convert.ToByte(s.Remove(2), 16);
            s = s.Remove(0, 2);
            byte c = Convert.ToByte(s.Remove(2), 16);
            s = s.Remove(0, 2);
            byte d = Convert.ToByte(s, 16);

            cP[1] = d;
            cP[2] = c;
            cP[3] = b;
            cP[4] = a;

            cP[5] = 0x06;
            cP[6] = 0x03;
            cP[7] = 0x03;

            #endregion

            byte[] cP_payload = new byte[32];

            cP_payload[0] = 0x6E;

            if (mode)
            {
                cP_payload[1] = 0x01;
            }
            else
            {
                cP_payload[1] = 0x00;
            }

            for (int i = 2; i < 32; i++)
            {
                cP_payload[i] = 0x00;
            }

            byte[] cPF = new byte[40];
            Array.Copy(cP, 0, cPF, 0, 8);
            Array.Copy(cP_payload, 0, cPF, 8, 32);

            myMFDevice.serialPacketizer.SendPacket(cPF);
        }

        /// <summary>
        /// Chooses the packet by device model and by whether NID equals StringDecoder.GetString243.
        /// For that NID, a fixed ASCII string is sent for GR7600 or TELA. Otherwise, 16 bytes are
        /// built from the NID and SID. Any other model sends nothing.
        /// </summary>
        private void TC_TELA_CHANGE_NETWORK_COMMAND_PACKET(Requests.NetworkConfig new_NODE_CONFIG, ControlProfile.TesterModel new_device_type)
        {
            if (new_NODE_CONFIG.NID.Equals(StringDecoder.GetString243()))
            {
                if (new_device_type == ControlProfile.TesterModel.GR7600)
                {
                    byte[] cPF = System.Text.Encoding.ASCII.GetBytes(StringDecoder.GetString245());

                    myMFDevice.serialPacketizer.SendPacket(cPF);
                }
                else if (new_device_type == ControlProfile.TesterModel.TELA)
                {
                    byte[] cPF = System.Text.Encoding.ASCII.GetBytes(StringDecoder.GetString246());

                    myMFDevice.serialPacketizer.SendPacket(cPF);
                }
            }
            else
            {
                if (new_device_type == ControlProfile.TesterModel.GR7600)
                {
                    // NID and SID must each be eight hex digits. The 16 bytes alternate fixed
                    // values with data bytes taken last pair first: SID d, SID c, NID d1, SID b,
                    // NID c1, SID a, NID b1, NID a1.
                    string n = new_NODE_CONFIG.NID;

                    byte a1 = Convert.ToByte(n.Remove(2), 16);
                    n = n.Remove(0, 2);
                    byte b1 = Convert.ToByte(n.Remove(2), 16);
                    n = n.Remove(0, 2);
                    byte c1 = Convert.ToByte(n.Remove(2), 16);
                    n = n.Remove(0, 2);
                    byte d1 = Convert.ToByte(n, 16);

                    string s = new_NODE_CONFIG.SID;

                    byte a = Convert.ToByte(s.Remove(2), 16);
                    s = s.Remove(0, 2);
                    byte b = Convert.ToByte(s.Remove(2), 16);
                    s = s.Remove(0, 2);
                    byte c = Convert.ToByte(s.Remove(2), 16);
                    s = s.Remove(0, 2);
                    byte d = Convert.ToByte(s, 16);

                    byte[] cP = new byte[16];

                    cP[0] = 0x4F;
                    cP[1] = d;
                    cP[2] = 0x4C;
                    cP[3] = c;
                    cP[4] = 0x59;
                    cP[5] = d1;
                    cP[6] = 0x4D;
                    cP[7] = b;
                    cP[8] = 0x70;
                    cP[9] = c1;
                    cP[10] = 0x69;
                    cP[11] = a;
                    cP[12] = 0x61;
                    cP[13] = b1;
                    cP[14] = 0x21;
                    cP[15] = a1;

                    myMFDevice.serialPacketizer.SendPacket(cP);
                }
                else if (new_device_type == ControlProfile.TesterModel.TELA)
                {
                    uint a1 = 0;
                    uint b1 = 0;
                    uint c1 = 0;
                    uint d1 = 0;
                    uint a = 0;
                    uint b = 0;
                    uint c = 0;
                    uint d = 0;

                    byte[] cP = new byte[16];

                    string n = new_NODE_CONFIG.NID;

                    a1 = Convert.ToByte(n.Remove(2), 16);
                    n = n.Remove(0, 2);
                    b1 = Convert.ToByte(n.Remove(2), 16);
                    n = n.Remove(0, 2);
                    c1 = Convert.ToByte(n.Remove(2), 16);
                    n = n.Remove(0, 2);
                    d1 = Convert.ToByte(n, 16);

                    string s = new_NODE_CONFIG.SID;

                    a = Convert.ToByte(s.Remove(2), 16);
                    s = s.Remove(0, 2);
                    b = Convert.ToByte(s.Remove(2), 16);
                    s = s.Remove(0, 2);
                    c = Convert.ToByte(s.Remove(2), 16);
                    s = s.Remove(0, 2);
                    d = Convert.ToByte(s, 16);

                    // Same interleaved sequence as the GR7600 branch, but each byte is chained
                    // through a running key. The key starts as the sum of the eight data bytes,
                    // and each step computes key*5 + next, since key << 2 is key*4; only the low
                    // byte is stored. Example: a data sum of 0x10 gives 0x10 + 0x40 + 0x4F = 0x9F
                    // for cP[0].
                    uint key = a1 + b1 + c1 + d1 + a + b + c + d;

                    key += (key << 2) + 0x4F;
                    cP[0] = (byte)key;

                    key += (key << 2) + d;
                    cP[1] = (byte)key;

                    key += (key << 2) + 0x4C;
                    cP[2] = (byte)key;

                    key += (key << 2) + c;
                    cP[3] = (byte)key;

                    key += (key << 2) + 0x59;
                    cP[4] = (byte)key;

                    key += (key << 2) + d1;
                    cP[5] = (byte)key;

                    key += (key << 2) + 0x4D;
                    cP[6] = (byte)key;

                    key += (key << 2) + b;
                    cP[7] = (byte)key;

                    key += (key << 2) + 0x70;
                    cP[8] = (byte)key;

                    key += (key << 2) + c1;
                    cP[9] = (byte)key;

                    key += (key << 2) + 0x69;
                    cP[10] = (byte)key;

                    key += (key << 2) + a;
                    cP[11] = (byte)key;

                    key += (key << 2) + 0x61;
                    cP[12] = (byte)key;

                    key += (key << 2) + b1;
                    cP[13] = (byte)key;

                    key += (key << 2) + 0x21;
                    cP[14] = (byte)key;

                    key += (key << 2) + a1;
                    cP[15] = (byte)key;

                    myMFDevice.serialPacketizer.SendPacket(cP);
                }
            }
        }
        #endregion

        #region RX packet decoders
        /// <summary>
        /// Payload packet reception.
        /// </summary>
        /// <param name="payload"></param>
        private void NODE_PAYLOAD(HexPayload payload)
        {
            // Runs under ParsePacket's lock on Nodes; ConstructNodesState takes that lock again,
            // which Monitor allows on the same thread. A UID seen for the first time gets a new
            // NetworkNode appended at the end, where the second loop finds it.
            latest_payload = payload;
            foreach(NetworkNode n in Nodes)
            {
                if(n.UID == payload.TMpacket.TMUID)
                {
                    n.PushMessage(payload);
                    ConstructNodesState();
                    return;
                }
            }
            Nodes.Add(new NetworkNode(payload.TMpacket.TMUID));
            foreach (NetworkNode n in Nodes)
            {
                if (n.UID == payload.TMpacket.TMUID)
                {
                    n.PushMessage(payload);
                    ConstructNodesState();
                    return;
                }
            }
        }
        /// <summary>
        /// MF Event reception. (Only used withing Node range, not GW_UID)
        /// </summary>
        /// <param name="MFEVENT"></param>
        private void MF_EVENT(TelemetryMessage MFEVENT)
        {
            // Events from the gateway and from UIDs not yet in Nodes are dropped; unlike payloads,
            // an event never creates a node.
            if (GW_UID == MFEVENT.TMpacket.TMUID)
            {
                return;
            }
            else
            {
                foreach (NetworkNode n in Nodes)
                {
                    if (n.UID == MFEVENT.TMpacket.TMUID)
                    {
                        n.PushMessage(MFEVENT);
                        ConstructNodesState();
                        return;
                    }
                }
            }

        }
        /// <summary>
        /// Memory Dump reception (From GW_UID or registered Nodes)
        /// </summary>
        /// <param name="dump"></param>
        private void GW_DATA(DeviceConfiguration dump)
        {
            
            // devicetype 1 marks the sender as the gateway: its UID replaces GW_UID and the dump
            // is kept in GW_Dumps. Other dumps go to the matching node, which is created if new.
            // NodesState is not rebuilt here, so the table shows the change on the next rebuild.
            if (dump.devicetype == 1)
            {
                this.GW_UID = dump.TMpacket.TMUID;
                GW_Dumps.Add(dump);
            }
            else
            {
                foreach (NetworkNode n in Nodes)
                {
                    if (n.UID == dump.TMpacket.TMUID)
                    {
                        n.PushMessage(dump);
                        return;
                    }
                }
                Nodes.Add(new NetworkNode(dump.TMpacket.TMUID));
                foreach (NetworkNode n in Nodes)
                {
                    if (n.UID == dump.TMpacket.TMUID)
                    {
                        n.PushMessage(dump);
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Received message that just state that the oIT has received a bad packet from one node.
        /// </summary>
        /// <param name="BadP"></param>
        private void BAD_PACKET(PacketRecord BadP)
        {
            // Bad packets from the gateway are ignored. A bad packet from an unknown UID still
            // creates a node, so a node can appear in Nodes before any valid payload from it
            // arrives.
            if (GW_UID == BadP.TMpacket.TMUID)
            {
                return;
            }
            else
            {
                foreach (NetworkNode n in Nodes)
                {
                    if (n.UID == BadP.TMpacket.TMUID)
                    {
                        n.PushMessage(BadP); 
                        return;
                    }
                }
                Nodes.Add(new NetworkNode(BadP.TMpacket.TMUID));
                foreach(NetworkNode n in Nodes)
                {
                    if (n.UID == BadP.TMpacket.TMUID)
                    {
                        n.PushMessage(BadP);
                        return;
                    }
                }
                
            }
        }

        #endregion

        #region ADD+UP to/from the UI
        /// <summary>
        /// Function to create the data table that stores the Nodes from the network.
        /// </summary>
        /// <returns></returns>
        public static DataTable CreateNodesTable()
        {
            // Six columns, filled by MakeANodeState in this order: UID string, node type, RSSI,
            // hop counter, change status and target config. Column names come from StringDecoder
            // calls, so code that reads the rows must use the same calls.
            DataTable network_state = new DataTable();
            network_state.Columns.Add(StringDecoder.GetString1(), typeof(string));
            network_state.Columns.Add(StringDecoder.GetString247(), typeof(ControlProfile.NodeType));
            network_state.Columns.Add(StringDecoder.GetString248(), typeof(int));
            network_state.Columns.Add(StringDecoder.GetString3(), typeof(int));
            network_state.Columns.Add(StringDecoder.GetString249(), typeof(ControlProfile.OperationStatus));
            network_state.Columns.Add(StringDecoder.GetString250(), typeof(Requests.NetworkConfig));

            return network_state;
        }
        /// <summary>
        /// Get the current Nodes state
        /// </summary>
        /// <returns></returns>
        public DataTable GetNodesState()
        {
            // The lock covers only the read of the reference. Callers get the live table, which
            // ConstructNodesState clears and refills, possibly from other threads.
            lock (NodesState)
            {
                return NodesState;
            }
        }

        private void ConstructNodesState()
        {
            // Lock order is Nodes, then NodesState, and GetNodesState takes only NodesState. Code
            // that needs both locks must take them in this same order.
            lock (Nodes)
            lock (NodesState)
            {
                NodesState.Clear();

                // Sorting by hop counter, ascending, reorders Nodes itself and not just the table.
                // That order decides which of several equal-hop nodes CheckIfAnyNodesChanging
                // picks first. Every node needs a lastTMpacket, or the comparer throws.
                Nodes.Sort(delegate (NetworkNode n1, NetworkNode n2) { return n1.lastTMpacket.TMHopCounter.CompareTo(n2.lastTMpacket.TMHopCounter); });

                foreach (NetworkNode n in Nodes)
                {
                    NodesState.Rows.Add(MakeANodeState(n).ItemArray);
                }
            }

            // Raised after both locks are released, on the caller's thread.
            UpdateUI?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Function to create a Data row with the UI data from the node passed in the parameters
        /// </summary>
        /// <param name="nd"></param>
        /// <returns></returns>
        private DataRow MakeANodeState(NetworkNode nd)
        {
            // A fresh table per call only supplies a row with the right schema. The caller copies
            // its ItemArray into NodesState, because a DataRow cannot be added to a second table.
            DataTable dt = CreateNodesTable();
            DataRow dr = dt.NewRow();
            dr[StringDecoder.GetString1()] = nd.UID;
            dr[StringDecoder.GetString247()] = nd.NodeType();
            dr[StringDecoder.GetString248()] = nd.lastTMpacket.TMRSSI;
            dr[StringDecoder.GetString3()] = nd.lastTMpacket.TMHopCounter;
            // A node with no entry in UIDstochange shows status NONE and an empty config;
            // otherwise the row shows the entry's current phase and target.
            Requests.NodeChange node_to_change = UIDstochange.Find(delegate(Requests.NodeChange nd_to_ch) { return nd_to_ch.UID.Equals(nd.UID); });
            if( node_to_change == null)
            {
                dr[StringDecoder.GetString249()] = ControlProfile.OperationStatus.NONE;
                dr[StringDecoder.GetString250()] = Requests.NetworkConfig.Empty();
            }
            else
            {
                dr[StringDecoder.GetString249()] = node_to_change.currentPhase;
                dr[StringDecoder.GetString250()] = node_to_change.newNetwork;
            }   
            
            return dr;
        }

        /// <summary>
        /// UIDs and new_networks are parallel arrays; if their lengths differ, nothing changes and
        /// no event fires. A new UID gets a fresh NodeChange. An existing entry is re-targeted and
        /// set back to PENDING only when it is PENDING or FAILED, so one that is CHANGING or
        /// SUCCESS keeps its old target.
        /// </summary>
        public void SetChangeTargets(string[] UIDs, Requests.NetworkConfig[] new_networks)
        {
            if (UIDs.Length==new_networks.Length)
            {
                for (int i = 0; i < UIDs.Length; i++)
                {
                    Requests.NodeChange node_to_change = UIDstochange.Find(delegate (Requests.NodeChange nd_to_ch) { return nd_to_ch.UID.Equals(UIDs[i]); });
                    if (node_to_change == null)
                    {
                        UIDstochange.Add(new Requests.NodeChange(UIDs[i], new_networks[i]));
                    }
                    else
                    {
                        if (node_to_change.currentPhase == ControlProfile.OperationStatus.PENDING | node_to_change.currentPhase == ControlProfile.OperationStatus.FAILED)
                        {
                            node_to_change.newNetwork = new_networks[i];
                            node_to_change.currentPhase = ControlProfile.OperationStatus.PENDING;
                        }
                    }
                }
                // Rebuilding first puts the new targets in the table. CheckIfAnyNodesChanging may
                // then start the node worker for the highest-hop pending node.
                ConstructNodesState();
                CheckIfAnyNodesChanging();
            }
        }

        /// <summary>
        /// Called from the node worker thread, so the rebuild and the UpdateUI it raises run there
        /// too. An unknown UID still rebuilds the table.
        /// </summary>
        private void SetNodeToChangeState(string UID, ControlProfile.OperationStatus newstate)
        {
            Requests.NodeChange node_to_change = UIDstochange.Find(delegate (Requests.NodeChange nd_to_ch) { return nd_to_ch.UID.Equals(UID); });
            if (node_to_change != null)
            {
                node_to_change.currentPhase = newstate;
            }
            ConstructNodesState();
        }
        #endregion


        /// <summary>
        /// Stop busy threads
        /// </summary>
        public void CancelChanges()
        {
            // Only requests cancellation. The IT worker notices within about 10 ms in its wait
            // loops. The node worker notices only inside its polling windows, not during its fixed
            // 1 s and 4 s pauses.
            ChangeNetworkITBGW.CancelAsync();
            ChangeNetworkNodeBGW.CancelAsync();
            StatusRequest.Stop();
        }

        private Requests.NetworkConfig GetCurrentNodeNetwork(string uid)
        {
            // An unknown UID gives a cleared config; a known one gives the channel, SID and NID
            // its NetworkNode currently reports.
            Requests.NetworkConfig t = new Requests.NetworkConfig();
            NetworkNode n;
            lock (Nodes) n = Nodes.Find(delegate (NetworkNode nd) { return nd.UID.Equals(uid); });
            if (n == null)
            {
                t.Clear();
            }
            else
            {
                t.Channel = n.GetCurrentNetworkChannel();
                t.SID = n.GetCurrentNetworkSID();
                t.NID = n.GetCurrentNetworkNID();
            }
            return t;
        }

        /// <summary>
        /// Analyzes the current UIDs list in order to see which is the biggest Hop Counter in
        /// order to see all the Nodes that are contactable in the network, if there are.
        /// </summary>
        private void CheckIfAnyNodesChanging()
        {
            // Only nodes at the highest hop counter among PENDING or CHANGING entries are
            // eligible, so changes run from the highest hop down. Example: pending nodes at hops 1
            // and 3 give a maximum of 3, so the hop-3 node starts and the hop-1 node waits for a
            // later call.
            int MaxHopCounter = GetMaxHopCounter();
            bool exchangeOnGoing = false;
            lock (Nodes)
            foreach (NetworkNode n in Nodes)
            {
                Requests.NodeChange tochange = UIDstochange.Find(delegate (Requests.NodeChange toc) { return toc.UID.Equals(n.UID); });

                if (tochange == null) continue;

                if (tochange.currentPhase == ControlProfile.OperationStatus.PENDING | tochange.currentPhase == ControlProfile.OperationStatus.CHANGING)
                {
                    // Because this is an equality test and the maximum starts at 1, pending nodes
                    // that all report hop 0 match nothing, and no worker starts.
                    if (MaxHopCounter == n.lastTMpacket.TMHopCounter)
                    {
                        exchangeOnGoing = true;
                        // If the worker is already busy, StartChangeNetworkNodeBGW does nothing,
                        // but exchangeOnGoing is still set; the completion handler calls back here
                        // later.
                        StartChangeNetworkNodeBGW(tochange);
                        break;
                    }
                }
            }

            // The non-short-circuit | evaluates both sides; the result is the same as with ||.
            if (exchangeOnGoing | ChangeNetworkNodeBGW.IsBusy)
            {
                NodesChanging = true;
                NodesChangingEvent?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                NodesChanging = false;
                NodesChangingEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        
        private int GetMaxHopCounter()
        {
            // Starts at 1, so the result is never below 1, even when no node is eligible.
            int MaxHopCounter = 1;
            lock (Nodes)
            foreach (NetworkNode n in Nodes)
            {
                Requests.NodeChange tochange = UIDstochange.Find(delegate (Requests.NodeChange toc) { return toc.UID.Equals(n.UID); });
                if (tochange == null) continue;
                if ( tochange.currentPhase == ControlProfile.OperationStatus.PENDING | tochange.currentPhase == ControlProfile.OperationStatus.CHANGING )
                {
                    if (MaxHopCounter < n.lastTMpacket.TMHopCounter)
                        MaxHopCounter = n.lastTMpacket.TMHopCounter;
                }
            }
            return MaxHopCounter;
        }

        /// <summary>
        /// Starts the background worker that sends the network change to one Node
        /// </summary>
        private void StartChangeNetworkNodeBGW(Requests.NodeChange nodeToChange)
        {
            // RunWorkerAsync throws on a busy worker, so the IsBusy check turns a second call into
            // a no-op. The worker receives the NodeChange and looks it up again by UID each time
            // it sets a phase.
            if (!ChangeNetworkNodeBGW.IsBusy)
            {
                ChangeNetworkNodeBGW.RunWorkerAsync(nodeToChange);
            }
        }

        private void ChangeNetworkNodeBGW_DoWork(object sender, DoWorkEventArgs e)
        {
            // An exception, such as a SID that is not hex, marks the node FAILED, so the completed
            // handler does not pick it again.
            try
            {
                // Spins until any oIT network change has finished, so a node change does not start
                // while that worker is sending.
                while (ChangeNetworkITBGW.IsBusy) { }
                Requests.NodeChange nodeToChange = (Requests.NodeChange)e.Argument;

                //Traffic manager started
                SetNodeToChangeState(nodeToChange.UID, ControlProfile.OperationStatus.CHANGING);

                Stopwatch stopWatch = Stopwatch.StartNew();
                bool changeComplete = false;
                stopWatch.Restart();

                while (stopWatch.ElapsedMilliseconds < 1000)
                {
                    Thread.Sleep(200);
                }
                // After a fixed 1 s pause the worker makes up to four attempts. Attempt i waits up
                // to i seconds (2, 3, 4 and 5 s, 14 s in all), polling every 200 ms for the node's
                // reported network to equal newNetwork.
                for (int i = 2; i <= 5; i++)
                {
                    // _NO_DELAY with new_network 1 sends the target config. The poll succeeds only
                    // once incoming packets have updated the node so that GetCurrentNodeNetwork
                    // equals newNetwork.
                    TC_RS_REQUEST_STATUS_PACKET(nodeToChange.UID, ControlProfile.LampCommand._REQUEST_STATUS, ControlProfile.RelayState._DO_NOTHING, ControlProfile.UpdateAction._NO_DELAY, 0, 1, nodeToChange.newNetwork);
                    stopWatch.Restart();
                    while (stopWatch.ElapsedMilliseconds < (i * 1000))
                    {
                        if(GetCurrentNodeNetwork(nodeToChange.UID).Equals(nodeToChange.newNetwork))
                        {
                            changeComplete = true;
                            break;
                        }
                        // Cancellation is checked only here, so CancelChanges takes effect within
                        // one 200 ms poll but not during the fixed pauses.
                        if (ChangeNetworkNodeBGW.CancellationPending)
                        {
                            e.Cancel = true;
                            SetNodeToChangeState(nodeToChange.UID, ControlProfile.OperationStatus.FAILED);
                            return;
                        }
                        Thread.Sleep(200);
                    }
                    if (changeComplete)
                    {
                        break;
                    }
                }
                if (changeComplete)
                {
                    // After a confirmed match, the same request is sent twice more with
                    // _IMMEDIATE, each after a 4 s pause. Only then is the node marked SUCCESS,
                    // about 8 s after the match.
                    stopWatch.Restart();
                    while (stopWatch.ElapsedMilliseconds < (4000))
                    {
                        Thread.Sleep(200);
                    }
                    TC_RS_REQUEST_STATUS_PACKET(nodeToChange.UID, ControlProfile.LampCommand._REQUEST_STATUS, ControlProfile.RelayState._DO_NOTHING, ControlProfile.UpdateAction._IMMEDIATE, 0, 1, nodeToChange.newNetwork);
                    stopWatch.Restart();
                    while (stopWatch.ElapsedMilliseconds < (4000))
                    {
                        Thread.Sleep(200);
                    }
                    TC_RS_REQUEST_STATUS_PACKET(nodeToChange.UID, ControlProfile.LampCommand._REQUEST_STATUS, ControlProfile.RelayState._DO_NOTHING, ControlProfile.UpdateAction._IMMEDIATE, 0, 1, nodeToChange.newNetwork);
                    SetNodeToChangeState(nodeToChange.UID, ControlProfile.OperationStatus.SUCCESS);
                }
                else
                {
                    // No match within the four attempts marks the node FAILED; SetChangeTargets
                    // can later set a FAILED entry back to PENDING.
                    SetNodeToChangeState(nodeToChange.UID, ControlProfile.OperationStatus.FAILED);
                }
            }
            catch { SetNodeToChangeState(((Requests.NodeChange)e.Argument).UID, ControlProfile.OperationStatus.FAILED); }
        }
        /// <summary>
        /// This is the event called when the worker finishes its actions.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ChangeNetworkNodeBGW_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // An uncancelled finish, whether SUCCESS or FAILED, looks for the next eligible node,
            // so the schedule is worked through one node at a time. A cancelled run ends that
            // chain.
            if (!e.Cancelled)
            {
                CheckIfAnyNodesChanging();
            }
        }
        /// <summary>
        /// Starts the Background worker that sends the command for the oIT to change the network
        /// </summary>
        /// <param name="NewNetwork"></param>
        public void StartITChange(Requests.NetworkConfig NewNetwork)
        {
            // Nodes and the change schedule are cleared even when the worker is already busy and
            // the call starts nothing.
            this.ClearNodes();
            if (!ChangeNetworkITBGW.IsBusy)
                ChangeNetworkITBGW.RunWorkerAsync(NewNetwork);
        }
        /// <summary>
        /// This is the event called when the Change network Background worker finishes its actions.
        /// Reset the Busy State
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ChangeNetworkITBGW_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs whether DoWork finished normally or returned early on cancellation, so the
            // status timer starts in both cases.
            ITisBusyChangingNetwork = false;
            BusyCondition?.Invoke(this, EventArgs.Empty);

            StatusRequest.Start();
        }
        /// <summary>
        /// Set oIT to receive mode, and change the oIT communication network in search of
        /// Nodes to change their network
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ChangeNetworkITBGW_DoWork(object sender, DoWorkEventArgs e)
        {
            // The busy flag is set and BusyCondition is raised on the worker thread.
            ITisBusyChangingNetwork = true;
            BusyCondition?.Invoke(this, EventArgs.Empty);

            Requests.NetworkConfig New_Network_ch_PAN_nwk = (Requests.NetworkConfig)e.Argument;

            Stopwatch stopWatch = Stopwatch.StartNew();
            while (SetoITmodeBGW.IsBusy) { };
            // After waiting for any receive-mode setup to finish, a cancellation requested in the
            // meantime ends the work before anything is sent.
            if (ChangeNetworkITBGW.CancellationPending) return;

            // Sequence: the 0x6E packet with mode true, a 2 s pause, the device config for the new
            // network with mode 1 and event 0, then 2 s more. Each pause polls for cancellation
            // every 10 ms, and both packets use StringDecoder.GetString243 as UID.
            TC_TELA_TS_TURN_OFF_LQI_MODE(true, StringDecoder.GetString243());
            stopWatch.Restart();
            while (stopWatch.ElapsedMilliseconds < 2000)
            {
                if (ChangeNetworkITBGW.CancellationPending) return;
                Thread.Sleep(10);
            }
            TC_UDC_DEVICE_CONFIG_PACKET(New_Network_ch_PAN_nwk, 1, StringDecoder.GetString243(), 0);
            stopWatch.Restart();
            while (stopWatch.ElapsedMilliseconds < 2000)
            {
                if (ChangeNetworkITBGW.CancellationPending) return;
                Thread.Sleep(10);
            }
        }

        #region Send status request
        /// <summary>
        /// Sends a status request packet
        /// </summary>
        public void SendStatusRequest()
        {
            // Uses the default status-request arguments with StringDecoder.GetString244 as UID;
            // TimerCommand calls it, and so can outside callers.
            TC_RS_REQUEST_STATUS_PACKET(StringDecoder.GetString244());
        }
        #endregion

        #region Background worker
        /// <summary>
        /// Entry function to set of the oIT to receive mode.
        /// </summary>
        public void BeginSetITMode()
        {
            // RunWorkerAsync throws InvalidOperationException if the worker is still running from
            // an earlier call.
            SetoITmodeBGW.RunWorkerAsync(null);
        }
        /// <summary>
        /// Background worker function that sets the oIT to receive mode
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SetoITmodeBGW_DoWork(object sender, DoWorkEventArgs e)
        {
            // Fixed sequence with pauses of 50, 10, 500 and 400 ms between sends, ending with a
            // push command. ChangeNetworkITBGW_DoWork waits for this sequence to finish before it
            // sends anything.
            myMFDevice.serialPacketizer.SendPacket(0xF4, 0x20);
            Thread.Sleep(50);

            myMFDevice.serialPacketizer.SendPacket(0xFC, 0x20);
            Thread.Sleep(10);

            myMFDevice.serialPacketizer.SendPacket(StringDecoder.GetString251());
            Thread.Sleep(500);
            myMFDevice.serialPacketizer.SendPacket(StringDecoder.GetString236());
            Thread.Sleep(400);
            TC_PC_PUSH_COMMAND_PACKET(StringDecoder.GetString243());
        }
        #endregion

    }
}
