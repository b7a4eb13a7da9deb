// Example of AllAppsLibsC and GlobalLibs: calls each public helper once and prints what it
// gives, then GlobalLibs' defaults and ranges.
// Usage: LibsExample.exe HOST DATETIME   (for example: 127.0.0.1 2024-05-06T07:08:09)
using System;
using System.Data;
using System.Text;
using System.Threading;
using AllAppsLibsC;
using GlobalLibs;

namespace LibsExample
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            // Anything but exactly two arguments prints the usage line and ends before any helper
            // runs.
            if (args.Length != 2)
            {
                Console.WriteLine("Usage: LibsExample.exe HOST DATETIME   (for example: 127.0.0.1 2024-05-06T07:08:09)");
                return;
            }
            string host = args[0];
            // The date stays text because the DtimeStrFormat calls and IsCommunicationTimedOut
            // take a string; DateDiff gets it through Convert.ToDateTime, which parses with the
            // current culture and throws FormatException on text it cannot read.
            string date = args[1];
            // Eight hex digits, that is four bytes, serve as the one input for every Strings
            // helper, so their outputs can be compared line by line.
            const string hex = "0A1B2C3D";

            Console.WriteLine("Strings, on " + hex);
            // Results are printed, not checked, so the output itself shows how Mid counts
            // positions and what its char overload does.
            Console.WriteLine("  Mid(3, 4) = " + Strings.Mid(hex, 3, 4) + ", Mid(5) = " + Strings.Mid(hex, 5) + ", Mid(1, 'F') = " + Strings.Mid(hex, 1, 'F'));
            Console.WriteLine("  Left(2) = " + hex.Left(2) + ", Val(\"42\") = " + Strings.Val("42") + ", IfNullEmpty(null) = \"" + Strings.IfNullEmpty(null) + "\"");
            // BitConverter.ToString joins bytes with dashes; the second helper gets the ASCII
            // codes of the same eight characters rather than the string.
            Console.WriteLine("  StringToByteArray = " + BitConverter.ToString(Strings.StringToByteArray(hex)) + ", FromDoubleCharArrayToByte = " + BitConverter.ToString(Strings.FromDoubleCharArrayToByte(Encoding.ASCII.GetBytes(hex))));
            Console.WriteLine("  StringIsHex = " + Strings.StringIsHex(hex.ToCharArray()) + ", ReverseByteString = " + Strings.ReverseByteString(hex) + ", IsNullOrWhiteSpace(\"a b\") = " + Strings.IsNullOrWhiteSpace("a b"));
            // The literal's type picks the overload: 255u is uint, 255L is long and 255 is int, so
            // each Hex8 overload runs once next to the string form.
            Console.WriteLine("  Hex8(\"255\") = " + Strings.Hex8("255") + ", Hex8(255u) = " + Strings.Hex8(255u) + ", Hex8(255L) = " + Strings.Hex8(255L) + ", Hex8(255) = " + Strings.Hex8(255));
            Console.WriteLine("  Ip2bytearrayIP(\"127.0.0.1\") = " + BitConverter.ToString(Strings.Ip2bytearrayIP("127.0.0.1")));

            Console.WriteLine("DateFuncs, from " + date + " to now");
            // Enum.GetValues walks each DateInterval member, so the loop prints one line per
            // interval without naming them.
            foreach (DateFuncs.DateInterval interval in Enum.GetValues(typeof(DateFuncs.DateInterval)))
            {
                Console.WriteLine("  DateDiff(" + interval + ") = " + DateFuncs.DateDiff(interval, Convert.ToDateTime(date), DateTime.Now));
            }
            Console.WriteLine("  IsCommunicationTimedOut(" + Constants._DEFAULT_TIMEOUT_COUNTER_LIMIT + " s) = " + DateFuncs.IsCommunicationTimedOut(date, Constants._DEFAULT_TIMEOUT_COUNTER_LIMIT));
            Console.WriteLine("  DtimeStrFormat = " + DateFuncs.DtimeStrFormat(date) + ", DtimeStrFormatShort = " + DateFuncs.DtimeStrFormatShort(date));

            DataTable nodes = new DataTable();
            // Added without a type, UID is a string column; Hops is int.
            nodes.Columns.Add("UID");
            nodes.Columns.Add("Hops", typeof(int));
            nodes.Rows.Add("A0000001", 1);
            nodes.Rows.Add("A0000002", 2);
            Console.WriteLine("DataFuncs");
            // C# evaluates the operands of this concatenation left to right, so the primary key is
            // set on UID before GetDatarowByKey looks up A0000002 in the same expression.
            Console.WriteLine("  SetPrimaryKeyToDataTable(UID) = " + DataFuncs.SetPrimaryKeyToDataTable(nodes, "UID") + ", GetDatarowByKey(A0000002) has Hops = " + DataFuncs.GetDatarowByKey(nodes, "A0000002")["Hops"]);

            AppFuncs app = new AppFuncs();
            Console.WriteLine("AppFuncs");
            Console.WriteLine("  GetApplicationFileName = " + app.GetApplicationFileName());
            Console.WriteLine("  GetOsNameAndVersion = " + app.GetOsNameAndVersion());

            Console.WriteLine("NetworkUtil");
            // The host from the command line goes to both the plain and the synchronous ping, so
            // their answers sit side by side.
            Console.WriteLine("  PingHost(" + host + ") = " + NetworkUtil.PingHost(host));
            Console.WriteLine("  PingHostSync(" + host + ") = " + NetworkUtil.PingHostSync(host));

            DateTime alarmTime = DateTime.Now.AddSeconds(2);
            // The event starts unset; the Alarm handler sets it, whichever thread AlarmClock
            // raises the event on.
            ManualResetEvent rang = new ManualResetEvent(false);
            AlarmClock alarm = new AlarmClock(alarmTime);
            // Subscribed right after construction, with two seconds to spare before the alarm
            // time.
            alarm.Alarm += (sender, e) => rang.Set();
            Console.WriteLine("AlarmClock set for " + alarmTime.ToString("HH:mm:ss"));
            // WaitOne blocks up to 10000 ms and returns false on timeout, which prints the
            // not-within text; the time shown is when the wait returned.
            Console.WriteLine("  rang at " + (rang.WaitOne(10000) ? DateTime.Now.ToString("HH:mm:ss") : "(not within 10 s)"));

            Console.WriteLine("GlobalLibs.Constants, defaults and [ranges]");
            Console.WriteLine("  RF channel " + Constants.DefaultRFChannel + ", SID " + Constants.DefaultSID + ", NID " + Constants.DefaultNID + ", security constant " + Constants._SECURITY_CONSTANT);
            Console.WriteLine("  debounce: battery cutoff " + Constants._DEFAULT_BATTERY_CUTOFF_DEBOUNCE + ", emergency " + Constants._DEFAULT_EMERGENCY_DEBOUNCE + ", test " + Constants._DEFAULT_TEST_DEBOUNCE + ", fault " + Constants._DEFAULT_FAULT_DEBOUNCE + " [" + Constants._MIN_FAULT_DEBOUNCE + ", " + Constants._MAX_FAULT_DEBOUNCE + "] (tens of seconds)");
            Console.WriteLine("  timeout counter limit " + Constants._DEFAULT_TIMEOUT_COUNTER_LIMIT + " [" + Constants._MIN_TIMEOUT_COUNTER_LIMIT + ", " + Constants._MAX_TIMEOUT_COUNTER_LIMIT + "]");
            Console.WriteLine("  RSSI level limit to report " + Constants._DEFAULT_RSSI_LEVEL_LIMIT_TO_REPORT + " dBm [" + Constants._MIN_RSSI_LEVEL_LIMIT_TO_REPORT + ", " + Constants._MAX_RSSI_LEVEL_LIMIT_TO_REPORT + "]");
            Console.WriteLine("  devices per gateway [" + Constants._MIN_DEVICES_PER_GATEWAY_MAX_LIMIT + ", " + Constants._MAX_DEVICES_PER_GATEWAY_MAX_LIMIT + "]");
            Console.WriteLine("  time max (s): lamp test " + Constants.CONST_LAMP_TEST_TIMEMAX + ", battery test " + Constants.CONST_BATTERY_TEST_TIMEMAX + ", autodetection " + Constants.CONST_AUTODETECTION_TIMEMAX_TELA + " / " + Constants.CONST_AUTODETECTION_TIMEMAX_GR7600
                + ", network setup " + Constants.CONST_NETWORK_SETUP_TIMEMAX + ", spectrum analysis " + Constants.CONST_SPECTRUM_ANALYSIS_TIMEMAX + ", forced emergency " + Constants.CONST_FORCED_EMERGENCY_TIMEMAX);
        }
    }
}
