/*
 * Opens a serial port chosen from FTDI driver data and moves bytes through two queues of whole
 * buffers. A port is picked by matching a device description, by an exact serial number, or taken
 * from settings.port_name as given. Writes go into outgoing, and the sender worker writes one
 * buffer per run. The receiver worker is started by DataReceived or by the 1500 ms timer, cuts one
 * packet per run by settings.packet_mode, queues it in incoming and raises PacketReceived. The
 * timer also reports drops and, with auto_reconnect, calls Connect again; settings are copied into
 * a new SerialPort on each connect.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO.Ports;
using System.Text;
using System.Timers;
using App.Strings;

namespace App
{
    public class FtdiSerialPort
    {

        /// <summary>
        /// Stopped is the starting state and is set again by ClosePort. Connecting is set by
        /// Connect. Connected and Cant_Connect come from OpenPort, Port_Not_Found from the scans,
        /// and Disconnected from the timer.
        /// </summary>
        public enum ConnectionStatus
        {
            Stopped,
            Disconnected,
            Connecting,
            Connected,
            Cant_Connect,
            Port_Not_Found,
        }

        public delegate void ConnectionStatusChangedHandler(ConnectionStatus state);
        /// <summary>
        /// Receives the bytes read for a packet that the active packet mode rejected. The array can
        /// be empty when no start byte was seen.
        /// </summary>
        public delegate void PacketFormatErrorHandler(byte[] underbuffer);

        /// <summary>
        /// Interval of timerPorts in milliseconds. It sets how often drops are checked, reconnects
        /// are tried and waiting bytes are polled.
        /// </summary>
        private const int SEARCH_TIME = 1500;

        /// <summary>
        /// Raised on the receiver worker's thread after a packet is queued, so handlers that touch
        /// UI controls must marshal back to the UI thread themselves.
        /// </summary>
        public event EventHandler PacketReceived;
        public event ConnectionStatusChangedHandler connectionStatusChanged;
        /// <summary>
        /// Raised on the receiver worker's thread instead of queuing a packet; the rejected bytes
        /// are not put in incoming.
        /// </summary>
        public event PacketFormatErrorHandler packetFormatError;

        /// <summary>
        /// One driver object is used by every scan; each scan opens a device by location, reads
        /// from it and closes it again.
        /// </summary>
        private FTD2XX_NET.FTDI ftdi;
        /// <summary>
        /// Replaced by a new instance in each OpenPort, so IsOpen checks always refer to the latest
        /// connection.
        /// </summary>
        private SerialPort serialport1;
        /// <summary>
        /// Holds one complete packet per entry, filled by the receiver worker and drained by
        /// ReadBytes. Reset replaces it with an empty queue.
        /// </summary>
        private ConcurrentQueue<byte[]> incoming;
        /// <summary>
        /// Holds one caller buffer per entry until the sender worker writes it. Reset drops
        /// whatever is still waiting.
        /// </summary>
        private ConcurrentQueue<byte[]> outgoing;
        private BackgroundWorker backgroundWorkerReceiver;
        private BackgroundWorker backgroundWorkerSender;
        private System.Timers.Timer timerPorts;
        /// <summary>
        /// Public and read again at each connect and packet read. The scans also write port_name
        /// and ftdi_serial back into it.
        /// </summary>
        public ConnectionSettings settings = new ConnectionSettings();

        /// <summary>
        /// Changed only through SetConnectionState, which skips the update when the value is
        /// unchanged.
        /// </summary>
        private ConnectionStatus ConnectionState = ConnectionStatus.Stopped;

        /// <summary>
        /// Replaced by OpenPort on each attempt, so a reference taken earlier keeps the old values.
        /// </summary>
        private ConnectedDeviceInfo connected_ftdi_info = new ConnectedDeviceInfo();

        /// <summary>
        /// Scratch length and buffer shared by every packet reader. They are used only from the
        /// receiver worker, and StartIfIdle lets only one run exist at a time; 512 bytes is the
        /// largest packet any mode can return.
        /// </summary>
        private int inbufcount = 0;
        private byte[] inbufbytes = new byte[512];
        /// <summary>
        /// While false, state changes are still stored but connectionStatusChanged is not raised.
        /// SetBitMode clears it around its close and reopen.
        /// </summary>
        private bool raiseConChangeEvent = true;

        /// <summary>
        /// Plain fields with defaults, read each time a port is opened or a packet is cut, so
        /// changes made while connected affect packet cutting at once but port parameters only on
        /// the next Connect.
        /// </summary>
        public class ConnectionSettings
        {
            public bool auto_reconnect = false;
            public PacketMode packet_mode = PacketMode.TIMEOUT_ONLY;
            public ConnectionMode connection_mode = ConnectionMode.AUTO_CONNECT;
            /// <summary>
            /// Total packet length, start byte included, for FIXED_LENGHT and
            /// DEFINED_FIRST_BYTE_TO_FIXED_LENGHT.
            /// </summary>
            public uint message_length = 10;
            /// <summary>
            /// These marker chars are compared with received bytes as integers, so a char value
            /// above 255 never matches any byte.
            /// </summary>
            public char first_byte = (char)0x02;
            public char last_byte = (char)0x0A;
            public char single_byte = (char)0x3E;
            /// <summary>
            /// Longest silence in milliseconds between two bytes of one packet. The stopwatch
            /// restarts after each byte, so it limits gaps, not the total packet time.
            /// </summary>
            public uint timeout_time = 20;
            public string port_name = StringDecoder.GetString551();
            public string ftdi_description = StringDecoder.GetString552();
            public string ftdi_serial = string.Empty;
            public int baud_rate = 38400;
            public Parity parity = Parity.None;
            public int data_bits = 8;
            public StopBits stop_bits = StopBits.One;
            public Handshake hand_shake = Handshake.None;
            public Encoding encoding = Encoding.GetEncoding(StringDecoder.GetString553());
            /// <summary>
            /// Passed to SerialPort.ReadTimeout; a ReadByte that waits longer throws
            /// TimeoutException out of the receiver worker.
            /// </summary>
            public int read_timeout = 1000;
            /// <summary>
            /// Passed to SerialPort.WriteTimeout for the sender worker's writes.
            /// </summary>
            public int write_timeout = 500;

            /// <summary>
            /// Selects which Read method BackgroundWorkerReceiver_DoWork calls to cut one packet
            /// from the byte stream.
            /// </summary>
            public enum PacketMode
            {
                FIXED_LENGHT,
                LENGTH_AT_FIRST_BYTE,
                DEFINED_FIRST_BYTE_TO_TIMEOUT,
                DEFINED_FIRST_BYTE_TO_FIXED_LENGHT,
                DEFINED_FIRST_AND_LAST_BYTE,
                DEFINED_LAST_BYTE,
                TIMEOUT_ONLY,
                DEFINED_SINGLE_BYTE
            }
            /// <summary>
            /// AUTO_CONNECT matches ftdi_description, DEFINED_COM_PORT opens port_name as given,
            /// and DEFINED_FTDI_SERIAL looks up the port of the device whose serial equals
            /// ftdi_serial.
            /// </summary>
            public enum ConnectionMode
            {
                AUTO_CONNECT,
                DEFINED_COM_PORT,
                DEFINED_FTDI_SERIAL
            }
        }


        /// <summary>
        /// Filled by OpenPort only when the opened COM port belongs to an FTDI device; otherwise
        /// all three fields stay empty.
        /// </summary>
        public class ConnectedDeviceInfo
        {
            public string connected_comport = string.Empty;
            public string connected_ftdiserial = string.Empty;
            public string connected_ftdidescription = string.Empty;
        }

        /// <summary>
        /// Nothing is opened here; the port opens only through Connect, while the timer starts
        /// ticking at once.
        /// </summary>
        public FtdiSerialPort()
        {
            ftdi = new FTD2XX_NET.FTDI();
            serialport1 = new SerialPort();
            incoming = new ConcurrentQueue<byte[]>();
            outgoing = new ConcurrentQueue<byte[]>();
            timerPorts = new System.Timers.Timer();
            timerPorts.Elapsed += new ElapsedEventHandler(TimerPorts_Elapsed);
            timerPorts.Interval = SEARCH_TIME;
            // The timer runs from construction, so drop checks and, with auto_reconnect set,
            // connect attempts begin without any Connect call.
            timerPorts.Start();
            backgroundWorkerSender = new BackgroundWorker();
            // ClosePort calls CancelAsync on both workers. The DoWork methods set Cancel only when
            // they find the port closed, and the completed handlers restart a worker only when it
            // was not cancelled.
            backgroundWorkerSender.WorkerSupportsCancellation = true;
            backgroundWorkerSender.DoWork += new DoWorkEventHandler(BackgroundWorkerSender_DoWork);
            backgroundWorkerSender.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BackgroundWorkerSender_RunWorkerCompleted);
            backgroundWorkerReceiver = new BackgroundWorker();
            backgroundWorkerReceiver.WorkerSupportsCancellation = true;
            backgroundWorkerReceiver.DoWork += new DoWorkEventHandler(BackgroundWorkerReceiver_DoWork);
            backgroundWorkerReceiver.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BackgroundWorkerReceiver_RunWorkerCompleted);
        }

        #region PUBLIC FUNC


        /// <summary>
        /// Return the current connection state.
        /// </summary>
        /// <returns></returns>
        public ConnectionStatus GetConnectionState()
        {
            return ConnectionState;
        }
        /// <summary>
        /// Return number of bytes in Rx buffer
        /// </summary>
        /// <returns></returns>
        public int GetIncomingCount()
        {
            // Counts queued packets, not bytes; each entry is one packet cut by the receiver.
            return incoming.Count;
        }

        /// <summary>
        /// Return the info of the connected FTDI device.
        /// </summary>
        /// <returns></returns>
        public ConnectedDeviceInfo GetConnectedDeviceInfo()
        {
            // Returns the live object, so its fields match the most recent OpenPort until the next
            // connect attempt replaces it.
            return connected_ftdi_info;
        }


        /// <summary>
        /// Scan PC Ports List.
        /// </summary>
        /// <returns></returns>
        public string[] GetPortNames()
        {
            return SerialPort.GetPortNames();
        }
        /// <summary>
        /// Scan Connected FTDI serial Numbers. Return Null on driver error, empty if no FTDI is connected.
        /// </summary>
        /// <returns></returns>
        public string[] GetAllSerialNumbers()
        {
            List<string> serial_ftdi_list = new List<string>();
            uint ftdiDeviceCount = 0;
            FTD2XX_NET.FTDI.FT_STATUS ftStatus = FTD2XX_NET.FTDI.FT_STATUS.FT_OK;
            // Null on a failed driver count or list call keeps a driver error apart from the empty
            // array returned when no device answers.
            ftStatus = ftdi.GetNumberOfDevices(ref ftdiDeviceCount);
            if (ftStatus != FTD2XX_NET.FTDI.FT_STATUS.FT_OK) { return null; }
            FTD2XX_NET.FTDI.FT_DEVICE_INFO_NODE[] ftdiDeviceList = new FTD2XX_NET.FTDI.FT_DEVICE_INFO_NODE[ftdiDeviceCount];
            ftStatus = ftdi.GetDeviceList(ftdiDeviceList);
            if (ftStatus != FTD2XX_NET.FTDI.FT_STATUS.FT_OK) { return null; }

            // Both settings fields are cleared as a side effect, so port_name and ftdi_serial must
            // be set again before a DEFINED_COM_PORT or DEFINED_FTDI_SERIAL connect.
            settings.port_name = string.Empty;
            settings.ftdi_serial = string.Empty;
            foreach (FTD2XX_NET.FTDI.FT_DEVICE_INFO_NODE ftdiDevice in ftdiDeviceList)
            {
                // A device that fails to open, or whose serial number cannot be read, is skipped,
                // so the result can hold fewer entries than ftdiDeviceCount.
                ftStatus = ftdi.OpenByLocation(ftdiDevice.LocId);
                if (ftStatus == FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
                {
                    try
                    {
                        string ftdiSerial = string.Empty;

                        if (ftdi.GetSerialNumber(out ftdiSerial) == FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
                        {
                            serial_ftdi_list.Add(ftdiSerial);
                        }
                        ftdi.Close();
                    }
                    catch { }
                }
            }
            return serial_ftdi_list.ToArray();

        }
        /// <summary>
        /// Scan Connected FTDI devices whose description matches the settings. Returns their serial numbers without opening them. Return Null on driver error, empty if none found.
        /// </summary>
        /// <returns></returns>
        public string[] GetSerialNumbersByDescription()
        {
            List<string> ftdi_name_list = new List<string>();
            uint ftdiDeviceCount = 0;
            FTD2XX_NET.FTDI.FT_STATUS ftStatus = FTD2XX_NET.FTDI.FT_STATUS.FT_OK;
            ftStatus = ftdi.GetNumberOfDevices(ref ftdiDeviceCount);
            if (ftStatus != FTD2XX_NET.FTDI.FT_STATUS.FT_OK) { return null; }
            FTD2XX_NET.FTDI.FT_DEVICE_INFO_NODE[] ftdiDeviceList = new FTD2XX_NET.FTDI.FT_DEVICE_INFO_NODE[ftdiDeviceCount];
            ftStatus = ftdi.GetDeviceList(ftdiDeviceList);
            if (ftStatus != FTD2XX_NET.FTDI.FT_STATUS.FT_OK) { return null; }

            settings.port_name = string.Empty;
            settings.ftdi_serial = string.Empty;
            foreach (FTD2XX_NET.FTDI.FT_DEVICE_INFO_NODE ftdiDevice in ftdiDeviceList)
            {
                // Matching is a case-sensitive substring test on the description from the driver
                // list, and the serial number is also taken from that list, so no device is opened
                // here.
                string ftdiDescription = ftdiDevice.Description;
                if (ftdiDescription.Contains(settings.ftdi_description))
                {
                    ftdi_name_list.Add(ftdiDevice.SerialNumber);
                }
            }

            return ftdi_name_list.ToArray();

        }

        public void Write(string underbuffer)
        {
            byte[] bytes = settings.encoding.GetBytes(underbuffer);
            Write(bytes);
        }

        public void Write(char[] underbuffer)
        {
            byte[] bytes = settings.encoding.GetBytes(underbuffer);
            Write(bytes);
        }

        public void Write(byte[] underbuffer)
        {
            // The array itself is queued, not a copy, so changing it before the sender worker runs
            // changes what is sent. When the port is closed the worker cancels and the buffer
            // waits for a later Write after connecting.
            outgoing.Enqueue(underbuffer);
            StartIfIdle(backgroundWorkerSender);
        }

        public void Write(byte[] underbuffer, int offset, int count)
        {
            // An out-of-range slice is dropped without an error. With a 10-byte array, offset 4
            // and count 6 queue bytes 4 to 9, while offset 5 and count 6 give 11, which is more
            // than 10, so nothing is queued.
            if (count + offset > underbuffer.Length) { return; }
            byte[] slice = new byte[count];
            Array.Copy(underbuffer, offset, slice, 0, count);
            outgoing.Enqueue(slice);
            StartIfIdle(backgroundWorkerSender);
        }

        public string ReadString()
        {
            byte[] underbuffer = ReadBytes();
            // No packet waiting gives an empty string, which a caller cannot tell apart from an
            // empty packet.
            if (underbuffer == null) return string.Empty;
            return settings.encoding.GetString(underbuffer);
        }

        public char[] ReadChars()
        {
            return ReadString().ToCharArray();
        }
        public byte[] ReadBytes()
        {
            byte[] element;
            // Never waits: it returns the oldest queued packet or null at once.
            if (incoming.TryDequeue(out element))
            {
                return element;
            }
            else
            {
                return null;
            }
        }
        #endregion

        public bool serialConnected
        {
            get
            {
                // Reflects only the current serialport1 instance; ConnectionState can lag behind
                // it until the next timer tick.
                return serialport1.IsOpen;
            }
        }

        #region Private Methods

        private void SetConnectionState(ConnectionStatus state)
        {
            // Repeating the same state raises nothing, so a state repeated on every timer tick
            // produces one event only.
            if (ConnectionState != state)
            {
                if (raiseConChangeEvent)
                {
                    // The event fires before the field changes, so a handler calling
                    // GetConnectionState still sees the old state. It runs on the thread making
                    // the change, which may be the timer thread.
                    connectionStatusChanged?.Invoke(state);
                }
                ConnectionState = state;
            }
        }

        /// <summary>
        /// The Timer is elapsed
        /// </summary>
        /// <returns>Return false if fail</returns>
        private bool CheckAutoReconnect()
        {
            // Called on every timer tick, so a failing reconnect repeats every 1500 ms and passes
            // through Connecting and the failure state each time. The timer ignores the returned
            // value.
            if (settings.auto_reconnect)
            {
                if (!serialConnected)
                {
                    return Connect();
                }
                else return true;
            }
            else
            {
                return false;
            }

        }


        /// <summary>
        /// Set Disconnected when the port closed while connected.
        /// </summary>
        private void CheckDisconnected()
        {

            // Only a Connected state turns into Disconnected; Cant_Connect, Port_Not_Found and
            // Stopped stay as they are when the port is closed.
            if (!serialport1.IsOpen && ConnectionState == ConnectionStatus.Connected)
            {
                SetConnectionState(ConnectionStatus.Disconnected);
            }
        }

        /// <summary>
        /// Used for internal timer
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TimerPorts_Elapsed(object sender, ElapsedEventArgs e)
        {

            // Runs on a thread-pool thread; a tick that outlasts the interval waits for the one
            // before it. Checking the drop first lets Disconnected be raised before a reconnect
            // sets Connecting.
            lock (timerPorts)
            {
                CheckDisconnected();
                CheckAutoReconnect();
                // Mono never raises SerialPort.DataReceived, so the timer also starts the receiver
                // when bytes wait.
                if (serialport1.IsOpen && serialport1.BytesToRead > 0) SerialPort_DataReceived(this, null);
            }
        }






        /// <summary>
        /// Open the COM port of the first FTDI device whose description matches the settings.
        /// </summary>
        /// <returns></returns>
        private bool ConnectAuto()
        {
            // ScanByDescription writes the found COM port into settings.port_name, which OpenPort
            // then uses.
            if (ScanByDescription())
            {
                return OpenPort();
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Open the COM port of the FTDI device with the serial number from the settings.
        /// </summary>
        /// <returns></returns>
        private bool ConnectByFtdiSerial()
        {
            // ScanBySerial writes the COM port of the matching device into settings.port_name
            // before OpenPort reads it.
            if (ScanBySerial())
            {
                return OpenPort();
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Returns true as soon as the first matching device, in driver list order, yields its
        /// port, and leaves that port and its serial in settings.
        /// </summary>
        private bool ScanByDescription()
        {
            uint ftdiDeviceCount = 0;
            FTD2XX_NET.FTDI.FT_STATUS ftStatus = FTD2XX_NET.FTDI.FT_STATUS.FT_OK;
            ftStatus = ftdi.GetNumberOfDevices(ref ftdiDeviceCount);
            // A driver failure returns false without a state change, so the state stays
            // Connecting.
            if (ftStatus != FTD2XX_NET.FTDI.FT_STATUS.FT_OK) { return false; }
            FTD2XX_NET.FTDI.FT_DEVICE_INFO_NODE[] ftdiDeviceList = new FTD2XX_NET.FTDI.FT_DEVICE_INFO_NODE[ftdiDeviceCount];
            ftStatus = ftdi.GetDeviceList(ftdiDeviceList);
            if (ftStatus != FTD2XX_NET.FTDI.FT_STATUS.FT_OK) { return false; }

            // Cleared first, so a failed scan leaves both fields empty rather than pointing at a
            // previous device.
            settings.port_name = string.Empty;
            settings.ftdi_serial = string.Empty;
            foreach (FTD2XX_NET.FTDI.FT_DEVICE_INFO_NODE ftdiDevice in ftdiDeviceList)
            {
                string ftdiDescription = ftdiDevice.Description;
                if (ftdiDescription.Contains(settings.ftdi_description))
                {
                    // A matching device that fails to open is passed over and the loop tries the
                    // next match.
                    ftStatus = ftdi.OpenByLocation(ftdiDevice.LocId);
                    if (ftStatus == FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
                    {
                        try
                        {
                            // The status codes of both reads are not checked; the out values are
                            // written straight into settings.
                            ftdi.GetCOMPort(out settings.port_name);
                            ftdi.GetSerialNumber(out settings.ftdi_serial);

                            ftdi.Close();
                            return true;
                        }
                        catch
                        {
                            // An exception while reading the found device ends the scan at once,
                            // without trying later matches.
                            SetConnectionState(ConnectionStatus.Cant_Connect);
                            return false;
                        }
                    }
                }
            }
            // Reached when no description matched or no matching device could be opened.
            SetConnectionState(ConnectionStatus.Port_Not_Found);
            return false;
        }

        private bool ScanBySerial()
        {
            uint ftdiDeviceCount = 0;
            FTD2XX_NET.FTDI.FT_STATUS ftStatus = FTD2XX_NET.FTDI.FT_STATUS.FT_OK;
            ftStatus = ftdi.GetNumberOfDevices(ref ftdiDeviceCount);
            if (ftStatus != FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
            {
                return false;
            }

            FTD2XX_NET.FTDI.FT_DEVICE_INFO_NODE[] ftdiDeviceList = new FTD2XX_NET.FTDI.FT_DEVICE_INFO_NODE[ftdiDeviceCount];
            ftStatus = ftdi.GetDeviceList(ftdiDeviceList);
            if (ftStatus != FTD2XX_NET.FTDI.FT_STATUS.FT_OK) { return false; }

            // Only port_name is cleared here, because ftdi_serial is the search key.
            settings.port_name = string.Empty;
            foreach (FTD2XX_NET.FTDI.FT_DEVICE_INFO_NODE ftdiDevice in ftdiDeviceList)
            {
                // Each device is opened in turn to read its serial number, since the comparison
                // uses the value from the open device.
                ftStatus = ftdi.OpenByLocation(ftdiDevice.LocId);
                if (ftStatus == FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
                {
                    try
                    {
                        string ftdiSerial = string.Empty;

                        if (ftdi.GetSerialNumber(out ftdiSerial) == FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
                        {
                            // Exact, case-sensitive comparison; a serial that matches but has no
                            // readable COM port is closed and the search goes on.
                            if (ftdiSerial.Equals(settings.ftdi_serial))
                            {
                                if (ftdi.GetCOMPort(out settings.port_name) == FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
                                {
                                    ftdi.Close();
                                    return true;
                                }
                            }
                        }
                        ftdi.Close();
                    }
                    catch { }
                }
            }

            // Also reached on a driver list that has no entry with the wanted serial.
            SetConnectionState(ConnectionStatus.Port_Not_Found);
            return false;
        }


        /// <summary>
        /// Find the FTDI device on the given COM port.
        /// </summary>
        /// <param name="comPort">COM port name. Return Null if no FTDI device is found on it.</param>
        /// <returns></returns>
        private FTD2XX_NET.FTDI.FT_DEVICE_INFO_NODE FindDeviceByComPort(string comPort)
        {
            // Opens each device in turn and compares its COM port name exactly with comPort; the
            // handle is closed again before returning.
            uint ftdiDeviceCount = 0;
            FTD2XX_NET.FTDI.FT_STATUS ftStatus = FTD2XX_NET.FTDI.FT_STATUS.FT_OK;
            ftStatus = ftdi.GetNumberOfDevices(ref ftdiDeviceCount);
            // Null on driver failure as well as on no match, so OpenPort opens the port with empty
            // device info in both cases.
            if (ftStatus != FTD2XX_NET.FTDI.FT_STATUS.FT_OK) { return null; }
            FTD2XX_NET.FTDI.FT_DEVICE_INFO_NODE[] ftdiDeviceList = new FTD2XX_NET.FTDI.FT_DEVICE_INFO_NODE[ftdiDeviceCount];
            ftStatus = ftdi.GetDeviceList(ftdiDeviceList);
            if (ftStatus != FTD2XX_NET.FTDI.FT_STATUS.FT_OK) { return null; }

            foreach (FTD2XX_NET.FTDI.FT_DEVICE_INFO_NODE ftdiDevice in ftdiDeviceList)
            {
                ftStatus = ftdi.OpenByLocation(ftdiDevice.LocId);
                if (ftStatus == FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
                {
                    try
                    {
                        string ftdiComPort = string.Empty;

                        if (ftdi.GetCOMPort(out ftdiComPort) == FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
                        {
                            // Exact comparison of the port names, so a different spelling of the
                            // same port does not match.
                            if (ftdiComPort.Equals(comPort))
                            {
                                ftdi.Close();
                                return ftdiDevice;
                            }
                        }
                        ftdi.Close();
                    }
                    catch
                    {
                        // A failure on one device closes its handle and the loop moves on to the
                        // next device.
                        ftdi.Close();
                    }
                }
            }

            return null;
        }


        /// <summary>
        /// Open Connection from a Bound Com Port. Bounded don't undertand wheter the ftdi devices is connected or not, just open what ever is on the bounded COM port.
        /// </summary>
        /// <returns></returns>
        private bool OpenPort()
        {
            // An empty or whitespace port name returns false with no state change, leaving the
            // state at Connecting.
            if (!string.IsNullOrWhiteSpace(settings.port_name))
            {
                // A fresh instance picks up every current setting; the previous instance is left
                // unused.
                serialport1 = new SerialPort();
                serialport1.PortName = settings.port_name;
                serialport1.BaudRate = settings.baud_rate;
                serialport1.Parity = settings.parity;
                serialport1.DataBits = settings.data_bits;
                serialport1.StopBits = settings.stop_bits;
                serialport1.Handshake = settings.hand_shake;
                serialport1.Encoding = settings.encoding;
                serialport1.ReadTimeout = settings.read_timeout;
                serialport1.WriteTimeout = settings.write_timeout;
                try
                {
                    // Device info is only filled when the port belongs to an FTDI device; a plain
                    // COM port still opens, with empty device info.
                    connected_ftdi_info = new ConnectedDeviceInfo();
                    FTD2XX_NET.FTDI.FT_DEVICE_INFO_NODE ftdiDevice = FindDeviceByComPort(settings.port_name);
                    if (ftdiDevice != null)
                    {
                        connected_ftdi_info.connected_comport = settings.port_name;
                        connected_ftdi_info.connected_ftdidescription = ftdiDevice.Description;
                        connected_ftdi_info.connected_ftdiserial = ftdiDevice.SerialNumber;
                    }
                    // Called before the serial port opens, so no FTDI handle is held while the COM
                    // port opens.
                    ftdi.Close();
                    serialport1.Open();
                    // The handler is attached to the new instance only after Open succeeds; the
                    // timer also starts the receiver when bytes wait.
                    serialport1.DataReceived += new SerialDataReceivedEventHandler(SerialPort_DataReceived);
                    SetConnectionState(ConnectionStatus.Connected);

                    // Restarts the timer, which Reset stops, so drop checks and auto-reconnect
                    // resume after a new connect.
                    timerPorts.Start();

                    return true;
                }
                catch
                {
                    // An Open failure, such as a missing or busy port, clears the device info and
                    // reports Cant_Connect.
                    connected_ftdi_info = new ConnectedDeviceInfo();
                    serialport1.Close();
                    SetConnectionState(ConnectionStatus.Cant_Connect);
                    return false;
                }



            }
            else
            {
                return false;
            }
        }

        #endregion

        #region REGION COMM

        public bool Connect()
        {
            // Set only when the port is closed; an already open port returns true without reopening
            // and stays Connected. An unknown connection_mode returns false.
            if (!serialport1.IsOpen)
            {
                // Raised before the mode is chosen, so subscribers see Connecting and then
                // Connected, Cant_Connect or Port_Not_Found.
                SetConnectionState(ConnectionStatus.Connecting);
                switch (settings.connection_mode)
                {
                    case ConnectionSettings.ConnectionMode.AUTO_CONNECT:
                        return ConnectAuto();
                    case ConnectionSettings.ConnectionMode.DEFINED_COM_PORT:
                        return OpenPort();
                    case ConnectionSettings.ConnectionMode.DEFINED_FTDI_SERIAL:
                        return ConnectByFtdiSerial();
                }
                return false;
            }
            return true;
        }

        public void Reset()
        {
            // ClosePort reports Stopped before the queues are replaced, so packets not yet read
            // and writes not yet sent are dropped.
            ClosePort();
            incoming = new ConcurrentQueue<byte[]>();
            outgoing = new ConcurrentQueue<byte[]>();
            // With the timer stopped, auto_reconnect does nothing until a later Connect reaches
            // OpenPort and starts it again.
            timerPorts.Stop();
        }

        private void ClosePort()
        {
            // CancelAsync only flags the workers; a worker already running finishes, and the next
            // DoWork finds the port closed and cancels.
            backgroundWorkerSender.CancelAsync();
            backgroundWorkerReceiver.CancelAsync();
            serialport1.Close();
            ftdi.Close();
            SetConnectionState(ConnectionStatus.Stopped);
        }

        /// <summary>
        /// Starts the worker unless it runs; the check and the start share one lock, since the
        /// port, the timer and the completed handlers call this from different threads.
        /// </summary>
        private static void StartIfIdle(BackgroundWorker worker)
        {
            lock (worker)
                if (!worker.IsBusy)
                    worker.RunWorkerAsync();
        }

        private void SerialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // Called by SerialPort on its own thread and by the timer with null arguments; the
            // arguments are not used.
            StartIfIdle(backgroundWorkerReceiver);
        }
        #endregion



        #region backgroundWorkerReceiver
        private void BackgroundWorkerReceiver_DoWork(object sender, DoWorkEventArgs e)
        {
            // Cancel makes RunWorkerCompleted see Cancelled, so the worker is not restarted while
            // the port is closed.
            if (!serialport1.IsOpen)
            {
                e.Cancel = true;
            }
            else
            {
                if (serialport1.BytesToRead > 0)
                {
                    // Replaced in each case of the switch, since every named PacketMode value has
                    // a case.
                    byte[] packet_received = new byte[512];
                    switch (settings.packet_mode)
                    {
                        case ConnectionSettings.PacketMode.DEFINED_FIRST_AND_LAST_BYTE:
                            packet_received = ReadFirstAndLastByte();
                            break;
                        case ConnectionSettings.PacketMode.DEFINED_FIRST_BYTE_TO_FIXED_LENGHT:
                            packet_received = ReadFirstByteToFixedLength();
                            break;
                        case ConnectionSettings.PacketMode.DEFINED_FIRST_BYTE_TO_TIMEOUT:
                            packet_received = ReadFirstByteToTimeout();
                            break;
                        case ConnectionSettings.PacketMode.DEFINED_LAST_BYTE:
                            packet_received = ReadToLastByte();
                            break;
                        case ConnectionSettings.PacketMode.FIXED_LENGHT:
                            packet_received = ReadFixedLength();
                            break;
                        case ConnectionSettings.PacketMode.LENGTH_AT_FIRST_BYTE:
                            packet_received = ReadLengthAtFirstByte();
                            break;
                        case ConnectionSettings.PacketMode.TIMEOUT_ONLY:
                            packet_received = ReadTimeoutOnly();
                            break;
                        case ConnectionSettings.PacketMode.DEFINED_SINGLE_BYTE:
                            packet_received = ReadSingleByte();
                            break;
                    }
                    // Null means the reader rejected the bytes and already raised
                    // packetFormatError. An exception from ReadByte leaves DoWork and reaches
                    // RunWorkerCompleted as an error.
                    if (packet_received != null)
                    {
                        incoming.Enqueue(packet_received);
                        PacketReceived?.Invoke(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Every byte is kept, and the packet ends after timeout_time of silence or at 512 bytes.
        /// With timeout_time 20, bytes 5 ms apart stay in one packet, while a 25 ms gap ends it.
        /// The result is never null and never raises packetFormatError.
        /// </summary>
        private byte[] ReadTimeoutOnly()
        {
            inbufcount = 0;
            System.Diagnostics.Stopwatch TimerSerialOut = System.Diagnostics.Stopwatch.StartNew();
            bool exitLoop = false;
            while (!exitLoop)
            {
                // ReadByte waits up to read_timeout for a byte. DoWork calls this only when
                // BytesToRead is above zero, so the first read returns at once.
                inbufbytes[inbufcount] = (byte)serialport1.ReadByte();
                inbufcount++;
                if (inbufcount >= inbufbytes.Length) { exitLoop = true; break; }
                // Restarted after each byte, so timeout_time measures the gap since the last byte.
                TimerSerialOut.Restart();
                // Polls BytesToRead without sleeping until a byte arrives or the gap limit passes.
                while (serialport1.BytesToRead == 0)
                {
                    if (TimerSerialOut.ElapsedMilliseconds > settings.timeout_time) { exitLoop = true; break; }
                }
            }
            byte[] packet_received = new byte[inbufcount];
            Array.Copy(inbufbytes, packet_received, inbufcount);
            return packet_received;
        }
        /// <summary>
        /// The packet ends at the first last_byte, which is kept in it. With last_byte 0x0A, bytes
        /// 31 32 0A give a 3-byte packet; a gap or 512 bytes without it raises packetFormatError
        /// and returns null.
        /// </summary>
        private byte[] ReadToLastByte()
        {
            inbufcount = 0;
            System.Diagnostics.Stopwatch TimerSerialOut = System.Diagnostics.Stopwatch.StartNew();
            bool packetComplete = false;
            bool exitLoop = false;
            while (!exitLoop)
            {
                byte tempbyteresult = (byte)serialport1.ReadByte();
                inbufbytes[inbufcount] = tempbyteresult;
                inbufcount++;
                if (tempbyteresult == settings.last_byte)
                {
                    exitLoop = true;
                    packetComplete = true;
                    break;
                }
                if (inbufcount >= inbufbytes.Length) { exitLoop = true; break; }
                TimerSerialOut.Restart();
                while (serialport1.BytesToRead == 0)
                {
                    if (TimerSerialOut.ElapsedMilliseconds > settings.timeout_time) { exitLoop = true; break; }
                }
            }
            if (packetComplete)
            {
                byte[] packet_received = new byte[inbufcount];
                Array.Copy(inbufbytes, packet_received, inbufcount);
                return packet_received;
            }
            else
            {
                byte[] packet_received = new byte[inbufcount];
                Array.Copy(inbufbytes, packet_received, inbufcount);
                packetFormatError?.Invoke(packet_received);
                return null;
            }
        }
        /// <summary>
        /// A packet is complete when message_length bytes have arrived. With message_length 10, 7
        /// bytes followed by silence beyond timeout_time are reported as an error. A message_length
        /// of 0 or above 512 never completes, since the count starts at 1 and stops at 512.
        /// </summary>
        private byte[] ReadFixedLength()
        {
            inbufcount = 0;
            System.Diagnostics.Stopwatch TimerSerialOut = System.Diagnostics.Stopwatch.StartNew();
            bool packetComplete = false;
            bool exitLoop = false;
            while (!exitLoop)
            {
                byte tempbyteresult = (byte)serialport1.ReadByte();
                inbufbytes[inbufcount] = tempbyteresult;
                inbufcount++;
                if (inbufcount == settings.message_length)
                {
                    exitLoop = true;
                    packetComplete = true;
                    break;
                }
                if (inbufcount >= inbufbytes.Length) { exitLoop = true; break; }
                TimerSerialOut.Restart();
                while (serialport1.BytesToRead == 0)
                {
                    if (TimerSerialOut.ElapsedMilliseconds > settings.timeout_time) { exitLoop = true; break; }
                }
            }
            if (packetComplete)
            {
                byte[] packet_received = new byte[inbufcount];
                Array.Copy(inbufbytes, packet_received, inbufcount);
                return packet_received;
            }
            else
            {
                byte[] packet_received = new byte[inbufcount];
                Array.Copy(inbufbytes, packet_received, inbufcount);
                packetFormatError?.Invoke(packet_received);
                return null;
            }
        }
        /// <summary>
        /// The first byte gives the total length, itself included. A first byte of 5 reads four
        /// more and returns 5 bytes, and a first byte of 1 returns it alone.
        /// </summary>
        private byte[] ReadLengthAtFirstByte()
        {
            inbufcount = 0;
            System.Diagnostics.Stopwatch TimerSerialOut = System.Diagnostics.Stopwatch.StartNew();
            bool packetComplete = false;
            bool exitLoop = false;
            int packet_length = 0;
            while (!exitLoop)
            {
                byte tempbyteresult = (byte)serialport1.ReadByte();
                inbufbytes[inbufcount] = tempbyteresult;
                inbufcount++;
                // A length byte of 0 leaves packet_length at 0, so the next byte is taken as the
                // length while the count still includes the zero.
                if (packet_length == 0) packet_length = tempbyteresult;
                if (inbufcount == packet_length)
                {
                    exitLoop = true;
                    packetComplete = true;
                    break;
                }
                if (inbufcount >= inbufbytes.Length) { exitLoop = true; break; }
                TimerSerialOut.Restart();
                while (serialport1.BytesToRead == 0)
                {
                    if (TimerSerialOut.ElapsedMilliseconds > settings.timeout_time) { exitLoop = true; break; }
                }
            }
            if (packetComplete)
            {
                byte[] packet_received = new byte[inbufcount];
                Array.Copy(inbufbytes, packet_received, inbufcount);
                return packet_received;
            }
            else
            {
                byte[] packet_received = new byte[inbufcount];
                Array.Copy(inbufbytes, packet_received, inbufcount);
                packetFormatError?.Invoke(packet_received);
                return null;
            }
        }
        /// <summary>
        /// Bytes before first_byte are dropped without being counted; from the start byte on, every
        /// byte is kept until a gap or 512 bytes. With first_byte 0x02, 7F 02 41 42 then silence
        /// gives 02 41 42.
        /// </summary>
        private byte[] ReadFirstByteToTimeout()
        {
            inbufcount = 0;
            System.Diagnostics.Stopwatch TimerSerialOut = System.Diagnostics.Stopwatch.StartNew();
            bool packetComplete = false;
            bool exitLoop = false;
            bool Startbyteset = false;
            while (!exitLoop)
            {
                byte tempbyteresult = (byte)serialport1.ReadByte();
                if (Startbyteset)
                {
                    inbufbytes[inbufcount] = tempbyteresult;
                    inbufcount++;
                }
                else
                {
                    if (tempbyteresult == settings.first_byte)
                    {
                        Startbyteset = true;
                        // Any packet that has its start byte counts as complete. With no start
                        // byte before the gap, packetFormatError receives an empty array.
                        packetComplete = true;
                        inbufbytes[inbufcount] = tempbyteresult;
                        inbufcount++;
                    }
                }
                if (inbufcount >= inbufbytes.Length) { exitLoop = true; break; }
                TimerSerialOut.Restart();
                while (serialport1.BytesToRead == 0)
                {
                    if (TimerSerialOut.ElapsedMilliseconds > settings.timeout_time) { exitLoop = true; break; }
                }
            }
            if (packetComplete)
            {
                byte[] packet_received = new byte[inbufcount];
                Array.Copy(inbufbytes, packet_received, inbufcount);
                return packet_received;
            }
            else
            {
                byte[] packet_received = new byte[inbufcount];
                Array.Copy(inbufbytes, packet_received, inbufcount);
                packetFormatError?.Invoke(packet_received);
                return null;
            }
        }
        /// <summary>
        /// Bytes are dropped until first_byte, which counts toward message_length. With
        /// message_length 10, the start byte and nine more bytes form the packet; a gap before that
        /// is an error.
        /// </summary>
        private byte[] ReadFirstByteToFixedLength()
        {
            inbufcount = 0;
            System.Diagnostics.Stopwatch TimerSerialOut = System.Diagnostics.Stopwatch.StartNew();
            bool packetComplete = false;
            bool exitLoop = false;
            bool Startbyteset = false;
            while (!exitLoop)
            {
                byte tempbyteresult = (byte)serialport1.ReadByte();
                if (Startbyteset)
                {
                    inbufbytes[inbufcount] = tempbyteresult;
                    inbufcount++;
                }
                else
                {
                    if (tempbyteresult == settings.first_byte)
                    {
                        Startbyteset = true;
                        inbufbytes[inbufcount] = tempbyteresult;
                        inbufcount++;
                    }
                }
                // With message_length 0 this already holds while the start byte is still being
                // sought, so the first byte read yields an empty packet.
                if (inbufcount == settings.message_length)
                {
                    exitLoop = true;
                    packetComplete = true;
                    break;
                }
                if (inbufcount >= inbufbytes.Length) { exitLoop = true; break; }
                TimerSerialOut.Restart();
                while (serialport1.BytesToRead == 0)
                {
                    if (TimerSerialOut.ElapsedMilliseconds > settings.timeout_time) { exitLoop = true; break; }
                }
            }
            if (packetComplete)
            {
                byte[] packet_received = new byte[inbufcount];
                Array.Copy(inbufbytes, packet_received, inbufcount);
                return packet_received;
            }
            else
            {
                byte[] packet_received = new byte[inbufcount];
                Array.Copy(inbufbytes, packet_received, inbufcount);
                packetFormatError?.Invoke(packet_received);
                return null;
            }
        }
        /// <summary>
        /// Bytes are dropped until first_byte, then kept up to and including last_byte. 02 41 42 0A
        /// gives 4 bytes, and a gap or 512 bytes before the end marker is reported as an error.
        /// </summary>
        private byte[] ReadFirstAndLastByte()
        {
            inbufcount = 0;
            System.Diagnostics.Stopwatch TimerSerialOut = System.Diagnostics.Stopwatch.StartNew();
            bool packetComplete = false;
            bool exitLoop = false;
            bool Startbyteset = false;
            while (!exitLoop)
            {
                byte tempbyteresult = (byte)serialport1.ReadByte();
                if (Startbyteset)
                {
                    inbufbytes[inbufcount] = tempbyteresult;
                    inbufcount++;
                    if (tempbyteresult == settings.last_byte)
                    {
                        exitLoop = true;
                        packetComplete = true;
                        break;
                    }
                }
                else
                {
                    // The start byte is stored here, where the end test is skipped, so a
                    // first_byte equal to last_byte does not end the packet at once.
                    if (tempbyteresult == settings.first_byte)
                    {
                        Startbyteset = true;
                        inbufbytes[inbufcount] = tempbyteresult;
                        inbufcount++;
                    }
                }
                if (inbufcount >= inbufbytes.Length) { exitLoop = true; break; }
                TimerSerialOut.Restart();
                while (serialport1.BytesToRead == 0)
                {
                    if (TimerSerialOut.ElapsedMilliseconds > settings.timeout_time) { exitLoop = true; break; }
                }
            }
            if (packetComplete)
            {
                byte[] packet_received = new byte[inbufcount];
                Array.Copy(inbufbytes, packet_received, inbufcount);
                return packet_received;
            }
            else
            {
                byte[] packet_received = new byte[inbufcount];
                Array.Copy(inbufbytes, packet_received, inbufcount);
                packetFormatError?.Invoke(packet_received);
                return null;
            }
        }
        /// <summary>
        /// Each run takes exactly one byte: a byte equal to single_byte becomes a 1-byte packet,
        /// and any other byte is reported and dropped. The completed handler reruns while bytes
        /// remain.
        /// </summary>
        private byte[] ReadSingleByte()
        {
            byte tempbyteresult = (byte)serialport1.ReadByte();
            byte[] packet_received = new byte[1];
            packet_received[0] = tempbyteresult;
            if (tempbyteresult == settings.single_byte)
            {
                return packet_received;
            }
            else
            {
                packetFormatError?.Invoke(packet_received);
                return null;
            }
        }

        /// <summary>
        /// Restarts the receiver while bytes are still waiting, so one packet is cut per run until
        /// the buffer is empty. e.Error is not checked, so a run that threw also restarts when
        /// bytes remain.
        /// </summary>
        private void BackgroundWorkerReceiver_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (!e.Cancelled)
            {
                if (serialport1.IsOpen)
                {
                    if (serialport1.BytesToRead > 0)
                    {
                        StartIfIdle((BackgroundWorker)sender);
                    }
                }
            }
        }

        #endregion

        #region backgroundWorkerSender
        /// <summary>
        /// Writes at most one queued buffer per run; the completed handler starts the next run.
        /// </summary>
        private void BackgroundWorkerSender_DoWork(object sender, DoWorkEventArgs e)
        {

            if (!serialport1.IsOpen)
            {
                e.Cancel = true;
            }
            else
            {
                if (outgoing.Count > 0)
                {
                    byte[] underbuffer;
                    if (outgoing.TryDequeue(out underbuffer))
                    {
                        // A buffer whose write throws, for example after write_timeout, has
                        // already left the queue.
                        serialport1.Write(underbuffer, 0, underbuffer.Length);
                    }
                }
            }
        }

        /// <summary>
        /// Keeps draining outgoing one buffer per run while the port stays open; a cancelled run
        /// leaves the rest queued.
        /// </summary>
        private void BackgroundWorkerSender_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (!e.Cancelled)
            {
                if (serialport1.IsOpen)
                {
                    if (outgoing.Count > 0)
                    {
                        StartIfIdle((BackgroundWorker)sender);
                    }
                }
            }
        }


        #endregion

    



        /// <summary>
        /// 
        /// </summary>
        /// <param name="pin_mask">Pin mask: direction bits in the high nibble, levels in the low one</param>
        /// <param name="bit_mode">Bit mode, such as 0x20 for CBUS bit-bang</param>
        public void SetBitMode(byte pin_mask, byte bit_mode)
        {
            // Closes the port through Reset, dropping queued data, sets the pins of the device
            // whose COM port equals port_name, then reconnects if the port had been open.
            try
            {

                // Hides the Stopped and Connecting/Connected changes caused by this temporary
                // close from subscribers, although ConnectionState is still updated.
                raiseConChangeEvent = false;
                // Read before Reset closes the port; it decides whether Connect is called
                // afterwards.
                bool serialstatus = serialport1.IsOpen;

                // Reset also stops the timer. When the port was not open beforehand, the timer
                // stays stopped after this method returns.
                Reset();
                uint ftdiDeviceCount = 0;
                FTD2XX_NET.FTDI.FT_STATUS ftStatus = FTD2XX_NET.FTDI.FT_STATUS.FT_OK;
                ftStatus = ftdi.GetNumberOfDevices(ref ftdiDeviceCount);
                // A driver failure returns with the port left closed and without reconnecting,
                // even when it had been open.
                if (ftStatus != FTD2XX_NET.FTDI.FT_STATUS.FT_OK) { raiseConChangeEvent = true; return; }
                FTD2XX_NET.FTDI.FT_DEVICE_INFO_NODE[] ftdiDeviceList = new FTD2XX_NET.FTDI.FT_DEVICE_INFO_NODE[ftdiDeviceCount];
                ftStatus = ftdi.GetDeviceList(ftdiDeviceList);
                if (ftStatus != FTD2XX_NET.FTDI.FT_STATUS.FT_OK) { raiseConChangeEvent = true; return; }
                string detected_port = string.Empty;
                foreach (FTD2XX_NET.FTDI.FT_DEVICE_INFO_NODE ftdiDevice in ftdiDeviceList)
                {
                    ftStatus = ftdi.OpenByLocation(ftdiDevice.LocId);
                    if (ftStatus == FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
                    {
                        try
                        {
                            ftdi.GetCOMPort(out detected_port);
                            // Only the first device whose COM port equals settings.port_name gets
                            // the bit mode; the status codes of GetCOMPort and SetBitMode are not
                            // checked.
                            if (detected_port.Equals(settings.port_name))
                            {

                                ftdi.SetBitMode(pin_mask, bit_mode);
                                ftdi.Close();
                                break;
                            }
                            ftdi.Close();
                        }
                        catch
                        {
                        }
                    }
                }
                // Connect follows connection_mode again, so AUTO_CONNECT and DEFINED_FTDI_SERIAL
                // rescan and may rewrite port_name.
                if (serialstatus)
                {
                    Connect();
                }
            }
            catch
            {
                // Any exception ends the method without the reconnect, but the flag is still
                // restored so later state changes are reported.
                raiseConChangeEvent = true;
            }
            raiseConChangeEvent = true;
        }
    }




}
