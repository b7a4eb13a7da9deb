using System.Data;

namespace App
{
    public class ControlProfile
    {
        public enum LampCommand : byte
        {
            _REQUEST_STATUS = 0x01,						// Once the parser gets the response it is required to request for the status in order to close the command
            _START_LAMP_TEST = 0x10,					// Allows to start the lamp test
            _START_BATTERY_TEST = 0x11,					// Allows to start the battery test
            _STOP_TEST = 0x12,							// Allows to stop the test if is active
            _RESET_FAULTS = 0x13,						// Allow to reset the faults (to initial status)
            _RESET_SOFTWARE = 0x14,						// Allows to reset the sotfware running in the luminaire
            _DIMMING_LEVEL_0 = 0x20,					// Allows to set the dimming level o the luminaire
            _DIMMING_LEVEL_40 = 0x22,
            _DIMMING_LEVEL_60 = 0x23,
            _DIMMING_LEVEL_80 = 0x24,
            _DIMMING_LEVEL_100 = 0x25,
            _DALI_START_IDENTIFICATION = 0x30,			// Allows to execute the identification routine of Dali DT8
            _FORCED_EMERGENCY = 0x31,					// Allows to forced the Dali DT8 luminaire to use the emergency mode automatically
            _CLOSE_LAMP = 0x40,
            _INIHIBIT_LUMINARY = 0x81,					// Allow to inihibit the luminaire from any test making the luminaire useless.  
        }

        public enum RelayState : byte
        {
            _DO_NOTHING = 0x00,
            _1ON_2ON = 0x86,
            _1ON_2OFF = 0x82,
            _1OFF_2ON = 0x84,
            _1OFF_2OFF = 0x80
        }

        public enum UpdateAction : byte
        {
            _DO_NOTHING = 0x00,
            _UPDATE_NOW = 0x01,
            _CANCEL_UPDATE = 0x02,
            _NEW_ID = 0x03,
            _RESET_DEFAULTS = 0x04,
            _NO_DELAY = 0x05,
            _IMMEDIATE = 0x06
        }

        #region Enumerations

        public enum RfChannel : int
        {
            Channel2 = 2,
            Channel3 = 3,
            Channel4 = 4,
            Channel5 = 5,
            Channel8 = 8,
            Channel9 = 9,
            Channel10 = 10,
            Channel11 = 11,
            Channel13 = 13,
            Channel15 = 15,
            Channel17 = 17,
            Channel18 = 18,
        }

        public int[] RfChannels_Allowed = new int[]    // Available RF channels
        {
            2, 3,  4,  5, 8,
            9, 10, 11, 13, 15,
            17, 18
        };


        public enum TesterModel : int
        {
            TELA = 0,
            GR7600 = 1
        }

        public enum OperationStatus
        {
            NONE = 0,
            PENDING,
            CHANGING,
            SUCCESS,
            FAILED
        }

        public enum NodeType : int
        {
            _OTHER = 0,
            _GATEWAY = 1,
            _LUMINAIRE = 4,
            _EXTENDER = 5,
            _WIRELESSIO = 7
        }

        public enum PacketEventKind : int
        {
            NONE = 0,
            PACKET_ERROR = 1,
            DECODE_ERROR = 2,
            BAD_PACKET = 3,
            EVENT = 4,
            MEMORY_DUMP = 5,
            NODE_PAYLOAD = 6
        }

        public enum ToolKind : int
        {
            NONE = 0,
            RSSI_TESTER = 1,
            SPECTRUM_ANALYSER = 2,
            INSTALLATION_TOOL = 3
        }
        #endregion Enumerations

        #region Radio packets decoder

        #region DataTables

        /// <summary>
        /// Builds a data table with the column names of a record.
        /// </summary>
        public static DataTable BuildColumnTable()
        {
            DataTable table = new DataTable();
            table.Columns.Add(Strings.StringDecoder.GetString0(), typeof(string)); 
            table.Columns.Add(Strings.StringDecoder.GetString1(), typeof(string));
            table.Columns.Add(Strings.StringDecoder.GetString2(), typeof(string));
            table.Columns.Add(Strings.StringDecoder.GetString3(), typeof(string));
            table.Columns.Add(Strings.StringDecoder.GetString4(), typeof(string));
            table.Columns.Add(Strings.StringDecoder.GetString5(), typeof(string));
            table.Columns.Add(Strings.StringDecoder.GetString6(), typeof(string));
            table.Columns.Add(Strings.StringDecoder.GetString7(), typeof(string));
            table.Columns.Add(Strings.StringDecoder.GetString8(), typeof(string));
            table.Columns.Add(Strings.StringDecoder.GetString9(), typeof(string));
            table.Columns.Add(Strings.StringDecoder.GetString10(), typeof(string));
            table.Columns.Add(Strings.StringDecoder.GetString11(), typeof(string));
            table.Columns.Add(Strings.StringDecoder.GetString12(), typeof(string));
            table.Columns.Add(Strings.StringDecoder.GetString13(), typeof(string));
            table.Columns.Add(Strings.StringDecoder.GetString14(), typeof(string));
            table.Columns.Add(Strings.StringDecoder.GetString15(), typeof(string));
            table.Columns.Add(Strings.StringDecoder.GetString16(), typeof(string));
            table.Columns.Add(Strings.StringDecoder.GetString17(), typeof(string));
            table.Columns.Add(Strings.StringDecoder.GetString18(), typeof(string));
            table.Columns.Add(Strings.StringDecoder.GetString19(), typeof(string));

            return table;
        }

        #endregion DataTables


        #endregion

    }
}
