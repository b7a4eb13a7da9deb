/*
 * Parses strings of hex characters and byte payloads received from radio modules into typed
 * fields, and shows each parsed object as a two-column name/value DataView. TelemetryPacket
 * decodes the fixed 34-character header at the start of a telemetry string. TelemetryMessage and
 * the non-file path of DeviceConfiguration build a packet from the same string and then read their
 * own fields at offsets past that header. HexPayload walks tag/value byte pairs into per-field hex
 * strings and keeps parallel name and value lists, and PayloadView formats a chosen subset of
 * those fields. Every class that offers ToDataView pairs a name switch and a value switch with a
 * static nofmembers count that sets how many rows are built, and all labels, column names and unit
 * suffixes come from StringDecoder.
 */
using App.Strings;
using System;
using System.Collections.Generic;
using System.Data;

namespace App
{
    /// <summary>
    /// Holds one telemetry message: its header packet, the local receive time and, for message
    /// types below 32, decoded fields as display strings. Fields that are not decoded stay null.
    /// </summary>
    public class TelemetryMessage
    {
        public TelemetryPacket TMpacket;
        public string Timestamp;
        public string TMMessage;
        public string MessageDetails;
        public string MessageDataMSB;
        public string MessageDataLSB;
        public string AddressIDData;
        public string ModuleTemperature;
        public string ModuleVoltage;
        public string HWversion;
        public string FWversion;
        /// <summary>
        /// Wraps a packet that has already been parsed, together with a message text. None of the
        /// decoded fields are filled, so GetFieldValue returns null for indices 1 to 8.
        /// </summary>
        public TelemetryMessage(TelemetryPacket tMpacket, string message)
        {
            TMMessage = message;
            TMpacket = tMpacket;
            // This is the local time of parsing, formatted with the current culture's long time
            // pattern. It is not a time carried in the data.
            Timestamp = DateTime.Now.ToLongTimeString();
        }

        /// <summary>
        /// Characters 0-33 go to TelemetryPacket, the type byte sits at 34-35, and type-specific
        /// data follows. The string must be at least 70 characters for types under 32 and at least
        /// 36 otherwise, or Substring throws ArgumentOutOfRangeException.
        /// </summary>
        public TelemetryMessage(string tMString)
        {
            // TMMessage keeps everything from the type byte onward, including the type itself, not
            // only the data after it.
            TMMessage = tMString.Substring(34);
            TMpacket = new TelemetryPacket(tMString);
            Timestamp = DateTime.Now.ToLongTimeString();
            // Two hex characters give a type from 0 to 255. A pair that is not hex makes
            // Convert.ToInt32 throw FormatException.
            int TMType = Convert.ToInt32(tMString.Substring(34, 2), 16);
            MessageDetails = TMTypeStr(TMType);

            // Types 32 and above get only a description in MessageDetails. The field layout below
            // is read only for lower types, so fields 2-8 stay null for the others.
            if (TMType < 32)
            {
                MessageDataMSB = tMString.Substring(36, 2);
                MessageDataLSB = tMString.Substring(38, 2);
                AddressIDData = tMString.Substring(40, 8);
                // Worked example: byte 0x9A is 154, minus 128 gives 26, and the unit suffix is
                // appended. Bytes from 0x00 to 0x7F give negative values, down to -128.
                ModuleTemperature = (Convert.ToInt32(tMString.Substring(48, 2), 16) - 128).ToString() + StringDecoder.GetString105();
                // Byte 0x64 is 100, and 100 times 0.03 gives about 3. The double is formatted with
                // the current culture, so the decimal separator and the number of digits can vary.
                ModuleVoltage = (Convert.ToInt32(tMString.Substring(50, 2), 16) * .03).ToString() + StringDecoder.GetString106();
                // Characters 52-61 are not read. Each version byte is printed in decimal, so bytes
                // 0x02 and 0x0A become 2 and 10 joined by the separator string.
                HWversion = Convert.ToInt32(tMString.Substring(62, 2), 16).ToString() + StringDecoder.GetString107() + Convert.ToInt32(tMString.Substring(64, 2), 16).ToString();
                FWversion = Convert.ToInt32(tMString.Substring(66, 2), 16).ToString() + StringDecoder.GetString107() + Convert.ToInt32(tMString.Substring(68, 2), 16).ToString();
            }
        }
        /// <summary>
        /// Returns the row label for Index. Labels line up with GetFieldValue by position, and any
        /// index outside 0-8 gets the same fallback string that GetFieldValue returns.
        /// </summary>
        public string GetFieldName(int Index)
        {
            switch (Index)
            {
                case 0: return StringDecoder.GetString108();
                case 1: return StringDecoder.GetString109();
                case 2: return StringDecoder.GetString110();
                case 3: return StringDecoder.GetString111();
                case 4: return StringDecoder.GetString112();
                case 5: return StringDecoder.GetString113();
                case 6: return StringDecoder.GetString114();
                case 7: return StringDecoder.GetString115();
                case 8: return StringDecoder.GetString116();
                default: return StringDecoder.GetString101();
            }

        }
        /// <summary>
        /// Index 0 is the message text and 1-8 are the decoded fields. After the first constructor
        /// all of 1-8 are null; for parsed types of 32 or more only index 1 has a value.
        /// </summary>
        public string GetFieldValue(int Index)
        {
            switch (Index)
            {
                case 0: return TMMessage;
                case 1: return MessageDetails;
                case 2: return MessageDataMSB;
                case 3: return MessageDataLSB;
                case 4: return AddressIDData;
                case 5: return ModuleTemperature;
                case 6: return ModuleVoltage;
                case 7: return HWversion;
                case 8: return FWversion;
                default: return StringDecoder.GetString101();
            }
        }

        /// <summary>
        /// Row count used by ToDataView. It has to equal the number of cases in GetFieldName and
        /// GetFieldValue, or rows are left out or filled with the fallback string.
        /// </summary>
        public static int nofmembers = 9;

        /// <summary>
        /// Builds a fresh table on each call, with one row per index from 0 to nofmembers-1, and
        /// wraps it in a DataView. Nothing is cached, so field changes made later show up on the
        /// next call.
        /// </summary>
        public DataView ToDataView()
        {
            DataTable tMrecv = new DataTable();
            DataColumn c1 = new DataColumn();
            // The column type comes from a type name returned by the decoder. Type.GetType returns
            // null if that name cannot be resolved.
            c1.DataType = System.Type.GetType(StringDecoder.GetString102());
            c1.ColumnName = StringDecoder.GetString117();
            tMrecv.Columns.Add(c1);

            DataColumn c2 = new DataColumn();
            c2.DataType = System.Type.GetType(StringDecoder.GetString102());
            c2.ColumnName = StringDecoder.GetString118();
            tMrecv.Columns.Add(c2);

            for (int i = 0; i < nofmembers; i++)
            {
                var dr = tMrecv.NewRow();
                // Row cells are addressed by the same column-name strings that were used to create
                // the columns, so both decoder calls must return equal text.
                dr[StringDecoder.GetString117()] = GetFieldName(i);
                dr[StringDecoder.GetString118()] = GetFieldValue(i);
                tMrecv.Rows.Add(dr);
            }
            return new DataView(tMrecv);
        }

        /// <summary>
        /// Maps a type code to its description. Each if compares against a different value, so at
        /// most one of them overrides the default. Codes that are not listed, such as 4, 5, 7 or
        /// 15, keep the default string.
        /// </summary>
        private string TMTypeStr(int TMType)
        {
            string str = StringDecoder.GetString78();
            if (TMType == 1) str = StringDecoder.GetString119();
            if (TMType == 2) str = StringDecoder.GetString120();
            if (TMType == 3) str = StringDecoder.GetString121();
            if (TMType == 6) str = StringDecoder.GetString122();
            if (TMType == 8) str = StringDecoder.GetString123();
            if (TMType == 9) str = StringDecoder.GetString124();
            if (TMType == 10) str = StringDecoder.GetString125();
            if (TMType == 11) str = StringDecoder.GetString126();
            if (TMType == 12) str = StringDecoder.GetString127();
            if (TMType == 13) str = StringDecoder.GetString128();
            if (TMType == 14) str = StringDecoder.GetString129();
            if (TMType == 16) str = StringDecoder.GetString130();
            if (TMType == 17) str = StringDecoder.GetString131();
            if (TMType == 18) str = StringDecoder.GetString132();
            if (TMType == 19) str = StringDecoder.GetString133();
            if (TMType == 32) str = StringDecoder.GetString134();
            if (TMType == 33) str = StringDecoder.GetString135();
            if (TMType == 34) str = StringDecoder.GetString136();
            return str;
        }
    }

    /// <summary>
    /// Module configuration decoded from a hex string, given either with the telemetry header in
    /// front or as a bare block (PTSfile true). In both layouts the same fields sit at offsets that
    /// differ by exactly 36 characters.
    /// </summary>
    public class DeviceConfiguration
    {
        public string Timestamp;
        public TelemetryPacket TMpacket;
        public int RFChannel;
        public int AESencryption;
        public int lockoverride;
        public int devicetype;
        public int rfpower;
        public int rfdatarate;
        public int protocolmode;
        public int rssiacceptance;
        public int HIAM;
        public int IMAtime;
        public int connectchecktime;
        public string PartNumber;
        public string HWRevision;
        public string FWRevision;
        public string SystemID;
        public string UniqueID;

        /// <summary>
        /// Row count for ToDataView, matching the 16 cases in GetFieldName and GetFieldValue.
        /// </summary>
        public static int nofmembers = 16;

        /// <summary>
        /// Decodes a 42-character hex window as 21 single-byte characters, then splits the
        /// resulting text on commas into three fields.
        /// </summary>
        private class PartInfo
        {
            public string PartNumber;
            public string HWRevision;
            public string FWRevision;
            public PartInfo(string hexdata)
            {
                string asciidata = string.Empty;
                // Only the first 42 characters are read, two per byte. Each byte becomes one char,
                // so hex 41 yields 'A'.
                for (int i = 0; i < 42; i += 2)
                {
                    asciidata += (Convert.ToChar(Convert.ToInt32(hexdata.Substring(i, 2), 16)).ToString());
                }
                // At least two commas are needed, otherwise strValues[1] or strValues[2] throws
                // IndexOutOfRangeException. Any text after a third comma is ignored.
                string[] strValues = asciidata.Split(',');
                PartNumber = strValues[0];
                HWRevision = strValues[1];
                FWRevision = strValues[2];

                // When the part number has fewer than 10 characters, the firmware revision is cut
                // down to its first four characters, which drops the rest of the fixed-width
                // window.
                if (PartNumber.Length < 10)
                {
                    FWRevision = FWRevision.Remove(4);
                }

            }
        }

        /// <summary>
        /// Reads two 4-byte identifiers from a 16-character hex window and writes each one with its
        /// byte order reversed.
        /// </summary>
        private class RadioIdentity
        {
            public string SystemID;
            public string UniqueID;
            public RadioIdentity(string hexdata)
            {
                // The first four bytes form UniqueID and the next four form SystemID.
                // TelemetryPacket reads them the other way round, SID before UID. Example: window
                // bytes 78 56 34 12 give UniqueID 12345678.
                string tolsb = hexdata.Substring(0, 2);
                string tomsb = hexdata.Substring(2, 2);
                string tomid = hexdata.Substring(4, 2);
                string toupper = hexdata.Substring(6, 2);
                UniqueID = toupper + tomid + tomsb + tolsb;

                string fromlsb = hexdata.Substring(8, 2);
                string frommsb = hexdata.Substring(10, 2);
                string frommid = hexdata.Substring(12, 2);
                string fromupper = hexdata.Substring(14, 2);
                SystemID = fromupper + frommid + frommsb + fromlsb;
            }
        }

        /// <summary>
        /// With PTSfile true the string starts directly with the configuration block. Otherwise it
        /// starts with the 34-character packet header plus two more characters, which is why every
        /// offset in the else branch is 36 higher (RFChannel at 0 versus 36, lockoverride at 220
        /// versus 256). The string must reach past the lockoverride byte, so it needs 222 or 258
        /// characters.
        /// </summary>
        public DeviceConfiguration(string hexdata, bool PTSfile = false) //TMpacket hex string data as argument
        {
            if (PTSfile)
            {
                Timestamp = DateTime.Now.ToLongTimeString();
                // Each setting is a single byte. Characters 10-11 and 18-27 of the block are not
                // read.
                RFChannel = Convert.ToInt32(hexdata.Substring(0, 2), 16);
                rfpower = Convert.ToInt32(hexdata.Substring(2, 2), 16);
                rfdatarate = Convert.ToInt32(hexdata.Substring(4, 2), 16);
                protocolmode = Convert.ToInt32(hexdata.Substring(6, 2), 16);
                rssiacceptance = Convert.ToInt32(hexdata.Substring(8, 2), 16);
                HIAM = Convert.ToInt32(hexdata.Substring(12, 2), 16);
                IMAtime = Convert.ToInt32(hexdata.Substring(14, 2), 16);
                connectchecktime = Convert.ToInt32(hexdata.Substring(16, 2), 16);

                devicetype = Convert.ToInt32(hexdata.Substring(28, 2), 16);
                AESencryption = Convert.ToInt32(hexdata.Substring(162, 2), 16);
                lockoverride = Convert.ToInt32(hexdata.Substring(220, 2), 16);

                // The part text occupies characters 120-161, directly before the AESencryption
                // byte at 162. The identity window lies at 90-105.
                PartInfo partInfo = new PartInfo(hexdata.Substring(120, 42));
                PartNumber = partInfo.PartNumber;
                HWRevision = partInfo.HWRevision;
                FWRevision = partInfo.FWRevision;

                RadioIdentity identity = new RadioIdentity(hexdata.Substring(90, 16));
                SystemID = identity.SystemID;
                UniqueID = identity.UniqueID;
            }
            else
            {
                Timestamp = DateTime.Now.ToLongTimeString();
                // The header parse reads only the first 34 characters. On the PTSfile branch
                // TMpacket stays null.
                TMpacket = new TelemetryPacket(hexdata);
                RFChannel = Convert.ToInt32(hexdata.Substring(36, 2), 16);
                rfpower = Convert.ToInt32(hexdata.Substring(38, 2), 16);
                rfdatarate = Convert.ToInt32(hexdata.Substring(40, 2), 16);
                protocolmode = Convert.ToInt32(hexdata.Substring(42, 2), 16);
                rssiacceptance = Convert.ToInt32(hexdata.Substring(44, 2), 16);
                HIAM = Convert.ToInt32(hexdata.Substring(48, 2), 16);
                IMAtime = Convert.ToInt32(hexdata.Substring(50, 2), 16);
                connectchecktime = Convert.ToInt32(hexdata.Substring(52, 2), 16);
                AESencryption = Convert.ToInt32(hexdata.Substring(198, 2), 16);
                lockoverride = Convert.ToInt32(hexdata.Substring(256, 2), 16);

                devicetype = Convert.ToInt32(hexdata.Substring(64, 2), 16);

                PartInfo partInfo = new PartInfo(hexdata.Substring(156, 42));
                PartNumber = partInfo.PartNumber;
                HWRevision = partInfo.HWRevision;
                FWRevision = partInfo.FWRevision;

                RadioIdentity identity = new RadioIdentity(hexdata.Substring(126, 16));
                SystemID = identity.SystemID;
                UniqueID = identity.UniqueID;
            }
        }

        /// <summary>
        /// Built the same way as TelemetryMessage.ToDataView, but with this class's own column
        /// names and 16 rows.
        /// </summary>
        public DataView ToDataView()
        {
            DataTable tMrecv = new DataTable();
            DataColumn c1 = new DataColumn();
            c1.DataType = System.Type.GetType(StringDecoder.GetString102());
            c1.ColumnName = StringDecoder.GetString137();
            tMrecv.Columns.Add(c1);

            DataColumn c2 = new DataColumn();
            c2.DataType = System.Type.GetType(StringDecoder.GetString102());
            c2.ColumnName = StringDecoder.GetString138();
            tMrecv.Columns.Add(c2);

            for (int i = 0; i < nofmembers; i++)
            {
                var dr = tMrecv.NewRow();
                dr[StringDecoder.GetString137()] = GetFieldName(i);
                dr[StringDecoder.GetString138()] = GetFieldValue(i);
                tMrecv.Rows.Add(dr);
            }
            return new DataView(tMrecv);
        }

        /// <summary>
        /// Labels line up by index with GetFieldValue. That order (RFChannel, AESencryption,
        /// lockoverride, devicetype and so on) differs from the order in which the constructor
        /// parses the fields.
        /// </summary>
        public string GetFieldName(int Index)
        {
            switch (Index)
            {
                case 0: return StringDecoder.GetString139();
                case 1: return StringDecoder.GetString140();
                case 2: return StringDecoder.GetString141();
                case 3: return StringDecoder.GetString142();
                case 4: return StringDecoder.GetString143();
                case 5: return StringDecoder.GetString144();
                case 6: return StringDecoder.GetString145();
                case 7: return StringDecoder.GetString146();
                case 8: return StringDecoder.GetString147();
                case 9: return StringDecoder.GetString148();
                case 10: return StringDecoder.GetString149();
                case 11: return StringDecoder.GetString150();
                case 12: return StringDecoder.GetString151();
                case 13: return StringDecoder.GetString152();
                case 14: return StringDecoder.GetString153();
                case 15: return StringDecoder.GetString154();
                default: return StringDecoder.GetString101();
            }

        }

        /// <summary>
        /// Settings that work like flags are shown as labels. AESencryption and lockoverride show
        /// one string for exactly 1 and another for any other value. devicetype has labels for 1,
        /// for 2 and for everything else, and protocolmode has labels for 1 and for everything
        /// else. Numeric settings print in decimal.
        /// </summary>
        public string GetFieldValue(int Index)
        {
            switch (Index)
            {
                case 0: return RFChannel.ToString();
                case 1: if (AESencryption == 1) return StringDecoder.GetString155(); return StringDecoder.GetString156();
                case 2: if (lockoverride == 1) return StringDecoder.GetString155(); return StringDecoder.GetString156();
                case 3: if (devicetype == 1) return StringDecoder.GetString157(); else if (devicetype == 2) return StringDecoder.GetString158(); return StringDecoder.GetString159();
                case 4: return rfpower.ToString();
                case 5: return rfdatarate.ToString();
                case 6: if (protocolmode == 1) return StringDecoder.GetString160(); return StringDecoder.GetString161();
                case 7: return rssiacceptance.ToString();
                case 8: return HIAM.ToString();
                case 9: return IMAtime.ToString();
                case 10: return connectchecktime.ToString();
                case 11: return PartNumber;
                case 12: return HWRevision;
                case 13: return FWRevision;
                case 14: return SystemID;
                case 15: return UniqueID;
                default: return StringDecoder.GetString101();
            }
        }

    }

    /// <summary>
    /// Collects status values sent as tag/value byte pairs. Every field starts with the same
    /// decoder string, and comparing a field with that string is how the code tells whether its tag
    /// arrived.
    /// </summary>
    public class HexPayload
    {
        public TelemetryPacket TMpacket;
        /// <summary>
        /// The two lists always grow together, so the same index in both gives one name/value pair
        /// and their lengths stay equal.
        /// </summary>
        public List<string> statusesValuehex;
        public List<string> statusesNamehex;
        /// <summary>
        /// Timestamp is replaced in the constructor. The other fields keep this initial string
        /// unless their tag arrives.
        /// </summary>
        public string Timestamp = StringDecoder.GetString101();
        public string Status_Hex = StringDecoder.GetString101();
        public string ModuleVersion_Hex = StringDecoder.GetString101();
        public string ModuleTypenFlags_Hex = StringDecoder.GetString101();
        public string TimetoSend_Hex = StringDecoder.GetString101();
        public string SendCounter_Hex = StringDecoder.GetString101();
        public string SID3_Hex = StringDecoder.GetString101();
        public string SID2_Hex = StringDecoder.GetString101();
        public string SID1_Hex = StringDecoder.GetString101();
        public string SID0_Hex = StringDecoder.GetString101();
        public string RFChanneltogo_Hex = StringDecoder.GetString101();
        public string TMFWVersionH_Hex = StringDecoder.GetString101();
        public string TMFWVersionL_Hex = StringDecoder.GetString101();
        public string NID3_Hex = StringDecoder.GetString101();
        public string NID2_Hex = StringDecoder.GetString101();
        public string NID1_Hex = StringDecoder.GetString101();
        public string NID0_Hex = StringDecoder.GetString101();
        public string BatteryVoltage_Hex = StringDecoder.GetString101();
        public string ChargeCurrent_Hex = StringDecoder.GetString101();
        public string Autonomy_Hex = StringDecoder.GetString101();
        public string LampCurrent_Hex = StringDecoder.GetString101();
        public string LampVersionH_Hex = StringDecoder.GetString101();
        public string LampVersionL_Hex = StringDecoder.GetString101();
        public string LuminaryModelH_Hex = StringDecoder.GetString101();
        public string LuminaryModelL_Hex = StringDecoder.GetString101();
        public string DimmingLevel_Hex = StringDecoder.GetString101();
        public string ZoneCastID_Hex = StringDecoder.GetString101();

        /// <summary>
        /// Fills fields from statuses and records the displayable ones in the name/value lists.
        /// Values built from several tags are appended only after the loop, once every part has had
        /// its chance to arrive.
        /// </summary>
        public HexPayload(TelemetryPacket packet, byte[] statuses, int statusesLength)
        {
            statusesValuehex = new List<string>();
            statusesNamehex = new List<string>();
            TMpacket = packet;
            // Byte 0 is skipped, and tag/value pairs start at byte 1. The decrement keeps i + 1
            // inside the counted bytes. With statusesLength 7 the loop reads pairs (1,2), (3,4)
            // and (5,6). With an even length the last byte is not read. A length above
            // statuses.Length makes the indexing throw.
            statusesLength -= 1;
            Timestamp = DateTime.Now.ToLongTimeString();
            for (int i = 1; i < statusesLength; i += 2)
            {
                // Each value byte is turned into text with the same format string before its tag
                // picks the field, so every *_Hex field holds text in that format.
                string datavalue = statuses[i + 1].ToString(StringDecoder.GetString162());
                // An unknown tag falls to default and its value is dropped. A repeated tag
                // overwrites its field and, for tags that add list entries, appends a second
                // name/value pair.
                switch (statuses[i])
                {
                    case 1:
                        Status_Hex = datavalue;
                        statusesNamehex.Add(StringDecoder.GetString163());
                        statusesValuehex.Add(Status_Hex);
                        break;
                    case 2:
                        BatteryVoltage_Hex = datavalue;
                        statusesNamehex.Add(StringDecoder.GetString164());
                        statusesValuehex.Add(BatteryVoltage_Hex);
                        break;
                    case 3:
                        ChargeCurrent_Hex = datavalue;
                        statusesNamehex.Add(StringDecoder.GetString165());
                        statusesValuehex.Add(ChargeCurrent_Hex);
                        break;
                    case 4:
                        LampCurrent_Hex = datavalue;
                        statusesNamehex.Add(StringDecoder.GetString166());
                        statusesValuehex.Add(LampCurrent_Hex);
                        break;
                    case 5:
                        Autonomy_Hex = datavalue;
                        statusesNamehex.Add(StringDecoder.GetString167());
                        statusesValuehex.Add(Autonomy_Hex);
                        break;
                    case 6:
                        LampVersionH_Hex = datavalue;
                        statusesNamehex.Add(StringDecoder.GetString168());
                        statusesValuehex.Add(LampVersionH_Hex);
                        break;
                    case 7:
                        LampVersionL_Hex = datavalue;
                        statusesNamehex.Add(StringDecoder.GetString169());
                        statusesValuehex.Add(LampVersionL_Hex);
                        break;
                    case 8:
                        LuminaryModelH_Hex = datavalue;
                        statusesNamehex.Add(StringDecoder.GetString170());
                        statusesValuehex.Add(LuminaryModelH_Hex);
                        break;
                    case 9:
                        LuminaryModelL_Hex = datavalue;
                        statusesNamehex.Add(StringDecoder.GetString171());
                        statusesValuehex.Add(LuminaryModelL_Hex);
                        break;
                    case 10:
                        ModuleVersion_Hex = datavalue;
                        statusesNamehex.Add(StringDecoder.GetString172());
                        statusesValuehex.Add(ModuleVersion_Hex);
                        break;
                    case 11:
                        ModuleTypenFlags_Hex = datavalue;
                        statusesNamehex.Add(StringDecoder.GetString173());
                        statusesValuehex.Add(ModuleTypenFlags_Hex);
                        break;
                    case 12:
                        TimetoSend_Hex = datavalue;
                        statusesNamehex.Add(StringDecoder.GetString174());
                        statusesValuehex.Add(TimetoSend_Hex);
                        break;
                    case 13:
                        SendCounter_Hex = datavalue;
                        statusesNamehex.Add(StringDecoder.GetString175());
                        statusesValuehex.Add(SendCounter_Hex);
                        break;
                    // Tags 14-20 and 23-26 are only stored here. Their parts are combined after
                    // the loop into single list entries instead of being listed one by one.
                    case 14:
                        SID3_Hex = datavalue;
                        break;
                    case 15:
                        SID2_Hex = datavalue;
                        break;
                    case 16:
                        SID1_Hex = datavalue;
                        break;
                    case 17:
                        SID0_Hex = datavalue;
                        break;
                    case 18:
                        RFChanneltogo_Hex = datavalue;
                        break;
                    case 19:
                        TMFWVersionH_Hex = datavalue;
                        break;
                    case 20:
                        TMFWVersionL_Hex = datavalue;
                        break;
                    case 21:
                        DimmingLevel_Hex = datavalue;
                        statusesNamehex.Add(StringDecoder.GetString176());
                        statusesValuehex.Add(DimmingLevel_Hex);
                        break;                  
                    case 22:
                        ZoneCastID_Hex = datavalue;
                        statusesNamehex.Add(StringDecoder.GetString177());
                        statusesValuehex.Add(ZoneCastID_Hex);
                        break;
                    case 23:
                        NID3_Hex = datavalue;
                        break;
                    case 24:
                        NID2_Hex = datavalue;
                        break;
                    case 25:
                        NID1_Hex = datavalue;
                        break;
                    case 26:
                        NID0_Hex = datavalue;
                        break;                  
                    default:
                        break;
                }
            }
            // Each combined value is checked through one part only: the low firmware byte, SID0,
            // the channel byte or NID0. The getters called here test that same part.
            if (TMFWVersionL_Hex != StringDecoder.GetString101())
            {
                statusesNamehex.Add(StringDecoder.GetString178());
                statusesValuehex.Add(TMFWVersion);
            }
            if (SID0_Hex != StringDecoder.GetString101())
            {
                statusesNamehex.Add(StringDecoder.GetString179());
                statusesValuehex.Add(SIDtogo);
            }
            if (RFChanneltogo_Hex != StringDecoder.GetString101())
            {
                statusesNamehex.Add(StringDecoder.GetString180());
                statusesValuehex.Add(RFChanneltogo);
            }
            if (NID0_Hex != StringDecoder.GetString101())
            {
                statusesNamehex.Add(StringDecoder.GetString181());
                statusesValuehex.Add(NIDtogo);
            }


        }
        /// <summary>
        /// Reads the low three bits of the type/flags byte, so 0x2C &amp; 0x07 = 4 gives
        /// _LUMINAIRE, 5 gives _EXTENDER, 7 gives _WIRELESSIO and any other value gives _OTHER.
        /// ModuleTypenFlags_Hex goes through Convert.ToInt32, so this expects tag 11 to have
        /// arrived.
        /// </summary>
        public ControlProfile.NodeType GetModuleKind()
        {
            int typeval = Convert.ToInt32(ModuleTypenFlags_Hex, 16) & 0X07;
            switch (typeval)
            {
                case 4: return ControlProfile.NodeType._LUMINAIRE;
                case 5: return ControlProfile.NodeType._EXTENDER;
                case 7: return ControlProfile.NodeType._WIRELESSIO;
                default: return ControlProfile.NodeType._OTHER;
            }

        }
        /// <summary>
        /// When SID0 arrived, joins the four SID parts high byte first, SID3 down to SID0.
        /// Otherwise it returns the SID0 field unchanged.
        /// </summary>
        public string SIDtogo
        {
            get
            {
                if (SID0_Hex != StringDecoder.GetString101())
                {
                    return SID3_Hex + SID2_Hex + SID1_Hex + SID0_Hex;
                }
                else
                {
                    return SID0_Hex;
                }
            }
        }
        /// <summary>
        /// Turns the channel byte into a decimal string, so hex 0F gives 15. When the tag is absent
        /// it returns the field's initial string rather than a number.
        /// </summary>
        public string RFChanneltogo
        {
            get
            {
                if (RFChanneltogo_Hex != StringDecoder.GetString101())
                {
                    return Convert.ToInt32(RFChanneltogo_Hex, 16).ToString();
                }
                else
                {
                    return RFChanneltogo_Hex;
                }
            }
        }

        /// <summary>
        /// Numeric form of the same byte. It returns 0 when the tag did not arrive, which cannot be
        /// told apart from a real channel 0.
        /// </summary>
        public int Channeltogo
        {
            get
            {
                if (RFChanneltogo_Hex != StringDecoder.GetString101())
                {
                    return Convert.ToInt32(RFChanneltogo_Hex, 16);
                }
                else
                {
                    return 0;
                }
            }
        }



        /// <summary>
        /// Joins NID3 down to NID0 in that order when NID0 arrived, and otherwise returns the NID0
        /// field unchanged.
        /// </summary>
        public string NIDtogo
        {
            get
            {
                if (NID0_Hex != StringDecoder.GetString101())
                {
                    return NID3_Hex + NID2_Hex + NID1_Hex + NID0_Hex;
                }
                else
                {
                    return NID0_Hex;
                }
            }
        }
        /// <summary>
        /// In the upper byte, the low three bits are the major number and upper &gt;&gt; 3 picks
        /// the separator. Separator 0 becomes char 46, which is '.', and any other n becomes char
        /// 97 + n, so 1 gives 'b'. Example: upper 0x0B and lower 0x05 give 3b5; upper 0x02 and
        /// lower 0x0A give 2.10.
        /// </summary>
        public string TMFWVersion
        {
            get
            {
                if (TMFWVersionL_Hex != StringDecoder.GetString101())
                {
                    string fwversion;
                    int upper = Convert.ToInt32(TMFWVersionH_Hex, 16);
                    int lower = Convert.ToInt32(TMFWVersionL_Hex, 16);
                    int separator = upper >> 3;
                    if (separator == 0)
                        fwversion = (upper & 0x07).ToString() + Convert.ToString(Convert.ToChar(separator + 46)) + lower.ToString();
                    else
                        fwversion = (upper & 0x07).ToString() + Convert.ToString(Convert.ToChar(separator + 97)) + lower.ToString();
                    return fwversion;
                }
                else
                {
                    return TMFWVersionL_Hex;
                }
            }
        }
        /// <summary>
        /// The hex value is in tenths: 0x7D is 125, shown as 12.5 with the unit suffix. If the text
        /// does not parse as hex, the raw field is returned instead.
        /// </summary>
        public string BatteryVoltage
        {
            get
            {
                int value = 0;
                if (int.TryParse(BatteryVoltage_Hex, System.Globalization.NumberStyles.HexNumber, null, out value))
                {
                    return (value / 10.0).ToString() + StringDecoder.GetString106();
                }
                else
                {
                    return BatteryVoltage_Hex;
                }
            }
        }
        /// <summary>
        /// The value is multiplied by 10 and given a unit suffix, so 0x0C (12) gives 120. Text that
        /// does not parse as hex is returned as it is.
        /// </summary>
        public string ChargeCurrent
        {
            get
            {
                int value = 0;
                if (int.TryParse(ChargeCurrent_Hex, System.Globalization.NumberStyles.HexNumber, null, out value))
                {
                    value = value * 10;
                    return (value.ToString() + StringDecoder.GetString182());
                }
                else
                {
                    return ChargeCurrent_Hex;
                }
            }
        }
        /// <summary>
        /// Bit 0x10 of the high luminary model byte picks the scale: when it is clear the lamp byte
        /// is multiplied by 10, and when it is set by 100, so 0x0F gives 150 or 1500. If either
        /// field fails to parse, the raw lamp field is returned.
        /// </summary>
        public string LampCurrent
        {
            get
            {
                int value = 0;
                int current = 0;
                if (int.TryParse(LuminaryModelH_Hex, System.Globalization.NumberStyles.HexNumber, null, out value))
                {
                    value = value & 0x10;
                    if (int.TryParse(LampCurrent_Hex, System.Globalization.NumberStyles.HexNumber, null, out current))
                    {
                        if (value == 0)
                        {
                            current = current * 10;
                        }
                        else { current = current * 100; }
                        return (current.ToString() + StringDecoder.GetString182());
                    }
                    else
                    {
                        return LampCurrent_Hex;
                    }
                }
                else
                {
                    return LampCurrent_Hex;
                }
            }
        }
        /// <summary>
        /// 0xFF is a special value with a label of its own. Other values are multiplied by 5, so
        /// 0x18 (24) gives 120 plus the suffix.
        /// </summary>
        public string Autonomy
        {
            get
            {
                int value = 0;
                if (int.TryParse(Autonomy_Hex, System.Globalization.NumberStyles.HexNumber, null, out value))
                {
                    if (value == 0xff)
                    {
                        return StringDecoder.GetString183();
                    }
                    else
                    {
                        value = value * 5;
                        return (value.ToString() + StringDecoder.GetString184());
                    }
                }
                else
                {
                    return Autonomy_Hex;
                }
            }
        }
        /// <summary>
        /// Combines the high and low bytes into one 16-bit number, so 0x01 and 0x02 give 258. If
        /// either byte fails to parse, the high field's text is returned.
        /// </summary>
        public string LuminaryVersion
        {
            get
            {
                int valueh = 0;
                if (int.TryParse(LampVersionH_Hex, System.Globalization.NumberStyles.HexNumber, null, out valueh))
                {
                    int valuel = 0;
                    if (int.TryParse(LampVersionL_Hex, System.Globalization.NumberStyles.HexNumber, null, out valuel))
                    {
                        return ((valueh << 8) | valuel).ToString();
                    }
                    else
                    {
                        return LampVersionH_Hex;
                    }
                }
                else
                {
                    return LampVersionH_Hex;
                }
            }
        }


    }

    /// <summary>
    /// Decodes the fixed 17-byte header, 34 hex characters, at the start of a telemetry string. The
    /// other classes parse their own data after it.
    /// </summary>
    public class TelemetryPacket
    {
        /// <summary>
        /// Device System ID 
        /// </summary>
        public string TMSID;
        /// <summary>
        /// Device UID
        /// </summary>
        public string TMUID;
        /// <summary>
        ///  Received Signal Strength Indicator
        /// </summary>
        public int TMRSSI; // RSSI
        public int TMNetworkLevel;
        public int TMHopCounter;
        /// <summary>
        /// Module message counter.
        /// </summary>
        public int TMMessageCounter;
        /// <summary>
        /// Latency time counter
        /// </summary>
        public int TMLatencyCounter;
        /// <summary>
        /// Packet Type identify payload included
        /// </summary>
        public int TMPacketType;
        /// <summary>
        /// Value of the first header byte, shown as row 0 of ToDataView.
        /// </summary>
        public int TMTotalBytes;
        /// <summary>
        /// This class contains a received TMpacket over the system.
        /// </summary>
        public TelemetryPacket(string response)
        {

            // The response needs at least 34 hex characters, or Substring throws
            // ArgumentOutOfRangeException.
            TMTotalBytes = Convert.ToInt32(response.Substring(0, 2), 16);
            // The four ID bytes arrive low byte first and are joined again high byte first, so 78
            // 56 34 12 becomes 12345678. The same is done for TMUID.
            string fromlsb = response.Substring(2, 2);
            string frommsb = response.Substring(4, 2);
            string frommid = response.Substring(6, 2);
            string fromupper = response.Substring(8, 2);
            TMSID = fromupper + frommid + frommsb + fromlsb;
            string tolsb = response.Substring(10, 2);
            string tomsb = response.Substring(12, 2);
            string tomid = response.Substring(14, 2);
            string toupper = response.Substring(16, 2);
            TMUID = toupper + tomid + tomsb + tolsb;
            // Integer division truncates toward zero, so 0x9B (155) gives -77.
            TMRSSI = -Convert.ToInt32(response.Substring(18, 2), 16) / 2;
            TMNetworkLevel = Convert.ToInt32(response.Substring(20, 2), 16);
            TMHopCounter = Convert.ToInt32(response.Substring(22, 2), 16);
            // The two-byte counters are read big-endian, so bytes 01 and 02 give 258.
            TMMessageCounter = (Convert.ToInt32(response.Substring(24, 2), 16) << 8) + Convert.ToInt32(response.Substring(26, 2), 16);
            TMLatencyCounter = (Convert.ToInt32(response.Substring(28, 2), 16) << 8) + Convert.ToInt32(response.Substring(30, 2), 16);
            TMPacketType = Convert.ToInt32(response.Substring(32, 2), 16);

        }

        /// <summary>
        /// Row count for ToDataView, matching the nine cases in GetFieldName and GetFieldValue.
        /// </summary>
        public static int nofmembers = 9;

        public DataView ToDataView()
        {
            DataTable tMrecv = new DataTable();
            DataColumn c1 = new DataColumn();
            c1.DataType = System.Type.GetType(StringDecoder.GetString102());
            c1.ColumnName = StringDecoder.GetString185();
            tMrecv.Columns.Add(c1);

            DataColumn c2 = new DataColumn();
            c2.DataType = System.Type.GetType(StringDecoder.GetString102());
            c2.ColumnName = StringDecoder.GetString186();
            tMrecv.Columns.Add(c2);

            for (int i = 0; i < nofmembers; i++)
            {
                var dr = tMrecv.NewRow();
                dr[StringDecoder.GetString185()] = GetFieldName(i);
                dr[StringDecoder.GetString186()] = GetFieldValue(i);
                tMrecv.Rows.Add(dr);
            }
            return new DataView(tMrecv);
        }
        public string GetFieldName(int Index)
        {
            switch (Index)
            {
                case 0: return StringDecoder.GetString187();
                case 1: return StringDecoder.GetString188();
                case 2: return StringDecoder.GetString1();
                case 3: return StringDecoder.GetString2();
                case 4: return StringDecoder.GetString189();
                case 5: return StringDecoder.GetString190();
                case 6: return StringDecoder.GetString191();
                case 7: return StringDecoder.GetString192();
                case 8: return StringDecoder.GetString193();
                default: return StringDecoder.GetString101();
            }
        }
        /// <summary>
        /// Row 3 shows TMRSSI after it has been negated and halved. Row 8 formats the packet type
        /// with the same format string that HexPayload uses for value bytes.
        /// </summary>
        public string GetFieldValue(int Index)
        {
            switch (Index)
            {
                case 0: return TMTotalBytes.ToString();
                case 1: return TMSID;
                case 2: return TMUID;
                case 3: return TMRSSI.ToString();
                case 4: return TMNetworkLevel.ToString();
                case 5: return TMHopCounter.ToString();
                case 6: return TMMessageCounter.ToString();
                case 7: return TMLatencyCounter.ToString();
                case 8: return TMPacketType.ToString(StringDecoder.GetString162());
                default: return StringDecoder.GetString101();
            }
        }
    }
    /// <summary>
    /// Shows eight chosen HexPayload fields as a name/value DataView. Single-byte fields are
    /// converted from hex to decimal, and combined values are read through HexPayload's getters.
    /// </summary>
    internal class PayloadView
    {
        public TelemetryPacket TMpacket;
        public HexPayload Payloadhex;
        public UInt16 Index;

        private string GetcolName(int Index)
        {
            switch (Index)
            {
                case 0: return StringDecoder.GetString194();
                case 1: return StringDecoder.GetString195();
                case 2: return StringDecoder.GetString196();
                case 3: return StringDecoder.GetString197();
                case 4: return StringDecoder.GetString198();
                case 5: return StringDecoder.GetString199();
                case 6: return StringDecoder.GetString200();
                case 7: return StringDecoder.GetString201(); 
                default: return StringDecoder.GetString101();
            }
        }

        private string GetcolValue(int Index)
        {
            switch (Index)
            {
                // Each single-byte case parses only when the field differs from its initial
                // string, and otherwise shows that string as it is. Case 1 keeps the low four bits
                // of the type/flags byte, one bit more than GetModuleKind uses.
                case 0: if (Payloadhex.ModuleVersion_Hex != StringDecoder.GetString101()) return Convert.ToInt32(Payloadhex.ModuleVersion_Hex, 16).ToString(); return Payloadhex.ModuleVersion_Hex;
                case 1: if (Payloadhex.ModuleTypenFlags_Hex != StringDecoder.GetString101()) return (Convert.ToInt32(Payloadhex.ModuleTypenFlags_Hex, 16) & 0x0f).ToString(); return Payloadhex.ModuleTypenFlags_Hex;
                case 2: if (Payloadhex.TimetoSend_Hex != StringDecoder.GetString101()) return Convert.ToInt32(Payloadhex.TimetoSend_Hex, 16).ToString(); return Payloadhex.TimetoSend_Hex;
                case 3: if (Payloadhex.SendCounter_Hex != StringDecoder.GetString101()) return Convert.ToInt32(Payloadhex.SendCounter_Hex, 16).ToString(); return Payloadhex.SendCounter_Hex;
                case 4: return Payloadhex.SIDtogo;
                case 5: return Payloadhex.RFChanneltogo;
                case 6: return Payloadhex.NIDtogo;
                case 7: return Payloadhex.TMFWVersion;
                default: return StringDecoder.GetString101();
            }
        }

        /// <summary>
        /// Row count for ToDataView, matching the eight cases in GetcolName and GetcolValue.
        /// </summary>
        public static int nofmembers = 8;

        /// <summary>
        /// Same construction as the other ToDataView methods, with this class's own column names
        /// and eight rows.
        /// </summary>
        public DataView ToDataView()
        {
            DataTable tMrecv = new DataTable();
            DataColumn c1 = new DataColumn();
            c1.DataType = System.Type.GetType(StringDecoder.GetString102());
            c1.ColumnName = StringDecoder.GetString202();
            tMrecv.Columns.Add(c1);

            DataColumn c2 = new DataColumn();
            c2.DataType = System.Type.GetType(StringDecoder.GetString102());
            c2.ColumnName = StringDecoder.GetString203();
            tMrecv.Columns.Add(c2);

            for (int i = 0; i < nofmembers; i++)
            {
                var dr = tMrecv.NewRow();
                dr[StringDecoder.GetString202()] = GetcolName(i);
                dr[StringDecoder.GetString203()] = GetcolValue(i);
                tMrecv.Rows.Add(dr);
            }
            return new DataView(tMrecv);
        }

        /// <summary>
        /// Takes the header from the payload itself, so TMpacket and Payloadhex.TMpacket refer to
        /// the same object. Debug.WriteLine writes only in builds that define DEBUG.
        /// </summary>
        public PayloadView(HexPayload packet, UInt16 index)
        {
            Index = index;
            TMpacket = packet.TMpacket;
            Payloadhex = packet;
            System.Diagnostics.Debug.WriteLine(StringDecoder.GetString204());
        }
    }
}
