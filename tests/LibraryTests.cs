/*
 * Unit tests for the AllAppsLibsC string, date, data-table, alarm and network helpers, and for the
 * GlobalLibs limits. Each test calls a static or instance helper with fixed inputs and checks
 * either the returned value or the exception type thrown. The timeout and alarm tests depend on
 * the wall clock, and the ping test depends on the local network stack answering.
 */
using System;
using System.Data;
using System.Threading;
using AllAppsLibsC;
using GlobalLibs;
using Xunit;

namespace Tests
{
    public class StringsTests
    {
        [Fact]
        public void Mid_reads_and_replaces_by_one_based_position()
        {
            // Positions are one-based, so position 2 replaces 'b'. A position one past the end
            // throws IndexOutOfRangeException rather than appending.
            Assert.Equal("axc", Strings.Mid("abc", 2, 'x'));
            Assert.Equal("bcd", Strings.Mid("abcdef", 2, 3));
            Assert.Equal("cdef", Strings.Mid("abcdef", 3));
            Assert.Throws<IndexOutOfRangeException>(() => Strings.Mid("abc", 4, 'x'));
        }

        [Fact]
        public void Val_Left_and_the_null_helpers_follow_their_rules()
        {
            // Val returns 0 for text that is not wholly a number, not the value of its leading
            // digits. Left(-2) on abcdef still yields ab, and a count beyond the length returns
            // the whole string.
            Assert.Equal(42, Strings.Val("42"));
            Assert.Equal(0, Strings.Val("12abc"));
            Assert.Equal("ab", "abcdef".Left(-2));
            Assert.Equal("ab", "ab".Left(5));
            // Null, empty and tab-only strings count as blank; a string with a space between
            // letters does not.
            Assert.True(Strings.IsNullOrWhiteSpace(null));
            Assert.True(Strings.IsNullOrWhiteSpace(string.Empty));
            Assert.True(Strings.IsNullOrWhiteSpace(" \t"));
            Assert.False(Strings.IsNullOrWhiteSpace("a b"));
            Assert.Equal(string.Empty, Strings.IfNullEmpty(null));
        }

        [Fact]
        public void Hex_conversions_read_and_write_byte_pairs()
        {
            // Two hex digits per byte, so 0AFF gives 0x0A and 0xFF; both upper- and lower-case
            // digits are accepted as hex.
            Assert.Equal(new byte[] { 0x0A, 0xFF }, Strings.StringToByteArray("0AFF"));
            Assert.True(Strings.StringIsHex("09afAF".ToCharArray()));
            Assert.False(Strings.StringIsHex("0g".ToCharArray()));
            // The order of two-character byte pairs is reversed, not the order of characters:
            // 665544332211 becomes 112233445566. A trailing odd character is dropped (ABC gives
            // AB), and null gives null.
            Assert.Equal("112233445566", Strings.ReverseByteString("665544332211"));
            Assert.Equal("AB", Strings.ReverseByteString("ABC"));
            Assert.Null(Strings.ReverseByteString(null));
            // The input is ASCII hex digit bytes, two per output byte, so six input bytes give
            // three.
            Assert.Equal(new byte[] { 0x0A, 0xFF, 0x10 }, Strings.FromDoubleCharArrayToByte(System.Text.Encoding.ASCII.GetBytes("0AFF10")));
            // Hex8 writes eight upper-case digits from a decimal string. Negative values show
            // their two's complement: eight F's for an int and sixteen for a long.
            Assert.Equal("000000FF", Strings.Hex8("255"));
            Assert.Equal("FFFFFFFF", Strings.Hex8(-1));
            Assert.Equal("FFFFFFFFFFFFFFFF", Strings.Hex8(-1L));
        }

        [Fact]
        public void Ip2bytearrayIP_splits_four_parts_and_refuses_bad_ones()
        {
            // The address is split on dots into four bytes. Empty input gives null, while a part
            // above 255 throws OverflowException.
            Assert.Equal(new byte[] { 192, 168, 0, 134 }, Strings.Ip2bytearrayIP("192.168.0.134"));
            Assert.Null(Strings.Ip2bytearrayIP(""));
            Assert.Throws<OverflowException>(() => Strings.Ip2bytearrayIP("1.2.3.256"));
        }
    }

    public class DateFuncsTests
    {
        [Fact]
        public void DateDiff_counts_span_and_calendar_units()
        {
            var jan31 = new DateTime(2024, 1, 31, 12, 0, 0);
            // Month and Quarter count calendar boundaries crossed: from the last day of a month to
            // the first of the next is one month although less than a day passes, and December to
            // January is one quarter.
            Assert.Equal(1, DateFuncs.DateDiff(DateFuncs.DateInterval.Month, jan31, new DateTime(2024, 2, 1)));
            Assert.Equal(1, DateFuncs.DateDiff(DateFuncs.DateInterval.Quarter, new DateTime(2023, 12, 1), new DateTime(2024, 1, 1)));
            // Day counts whole days, so 47 hours gives 1. Weekday gives 1 for 13 days. An end
            // before the start gives a negative count: 90 seconds back is -90.
            Assert.Equal(1, DateFuncs.DateDiff(DateFuncs.DateInterval.Day, jan31, jan31.AddHours(47)));
            Assert.Equal(1, DateFuncs.DateDiff(DateFuncs.DateInterval.Weekday, jan31, jan31.AddDays(13)));
            Assert.Equal(-90, DateFuncs.DateDiff(DateFuncs.DateInterval.Second, jan31, jan31.AddSeconds(-90)));
        }

        [Fact]
        public void IsCommunicationTimedOut_only_past_the_limit()
        {
            // The text is parsed in the format DateTime.ToString writes. Twenty seconds ago
            // against a ten-second limit is timed out, now is not, and unparsable text throws
            // FormatException.
            Assert.True(DateFuncs.IsCommunicationTimedOut(DateTime.Now.AddSeconds(-20).ToString(), 10));
            Assert.False(DateFuncs.IsCommunicationTimedOut(DateTime.Now.ToString(), 10));
            Assert.Throws<FormatException>(() => DateFuncs.IsCommunicationTimedOut("not a date", 10));
        }

        [Fact]
        public void DtimeStrFormat_keeps_date_and_time_only()
        {
            // Fractional seconds and the offset are dropped and " Time: " joins date and time; the
            // short form joins them with a comma instead, and null gives an empty string.
            Assert.Equal("2024-05-06 Time: 07:08:09", DateFuncs.DtimeStrFormat("2024-05-06T07:08:09.123+02:00"));
            Assert.Equal("2024-05-06, 07:08:09", DateFuncs.DtimeStrFormatShort("2024-05-06T07:08:09"));
            Assert.Equal(string.Empty, DateFuncs.DtimeStrFormat(null));
        }
    }

    public class DataFuncsTests
    {
        /// <summary>
        /// Builds a one-column string table with one row per id; duplicates are allowed, so the key
        /// setter can be made to fail.
        /// </summary>
        private static DataTable Table(params string[] ids)
        {
            var table = new DataTable();
            table.Columns.Add("id", typeof(string));
            foreach (string id in ids) table.Rows.Add(id);
            return table;
        }

        [Fact]
        public void A_row_is_found_by_its_primary_key()
        {
            DataTable table = Table("a", "b");
            Assert.True(DataFuncs.SetPrimaryKeyToDataTable(table, "id"));
            // Assert.Same proves the lookup returns the table's own row object, found through the
            // key just set.
            Assert.Same(table.Rows[1], DataFuncs.GetDatarowByKey(table, "b"));
            Assert.Null(DataFuncs.GetDatarowByKey(table, "c"));
        }

        [Fact]
        public void Duplicates_a_missing_key_or_no_table_give_false_and_null()
        {
            // A column holding duplicate values cannot become the key and gives false. A lookup on
            // a table without a key gives null, as does a missing table.
            Assert.False(DataFuncs.SetPrimaryKeyToDataTable(Table("a", "a"), "id"));
            Assert.False(DataFuncs.SetPrimaryKeyToDataTable(null, "id"));
            Assert.Null(DataFuncs.GetDatarowByKey(Table("a"), "a"));
            Assert.Null(DataFuncs.GetDatarowByKey(null, "a"));
        }
    }

    public class AlarmClockTests
    {
        [Fact]
        public void The_alarm_fires_once_after_its_time()
        {
            int fired = 0;
            // The alarm time is already reached. The 3.5-second wait gives the clock time to
            // notice, and a count of exactly 1 shows the event fires once rather than on every
            // check. Interlocked guards against the handler running off the test thread.
            var clock = new AlarmClock(DateTime.Now);
            clock.Alarm += (sender, e) => Interlocked.Increment(ref fired);
            Thread.Sleep(3500);
            Assert.Equal(1, fired);
        }
    }

    public class AppAndNetworkTests
    {
        [Fact]
        public void AppFuncs_names_the_library_file_and_the_system()
        {
            var funcs = new AppFuncs();
            // Under the test runner the reported application file is the library's own DLL, and
            // the system description is never empty.
            Assert.EndsWith("AllAppsLibsC.dll", funcs.GetApplicationFileName());
            Assert.False(string.IsNullOrEmpty(funcs.GetOsNameAndVersion()));
        }

        [Fact]
        public void The_local_host_answers_a_ping()
        {
            // Both the asynchronous and the synchronous ping must get an answer from the loopback
            // address.
            Assert.True(NetworkUtil.PingHost("127.0.0.1"));
            Assert.True(NetworkUtil.PingHostSync("127.0.0.1"));
        }

        [Fact]
        public void Each_GlobalLibs_default_lies_in_its_range()
        {
            // Each default must lie between its own minimum and maximum, bounds included.
            Assert.InRange(Constants._DEFAULT_FAULT_DEBOUNCE, Constants._MIN_FAULT_DEBOUNCE, Constants._MAX_FAULT_DEBOUNCE);
            Assert.InRange(Constants._DEFAULT_TIMEOUT_COUNTER_LIMIT, Constants._MIN_TIMEOUT_COUNTER_LIMIT, Constants._MAX_TIMEOUT_COUNTER_LIMIT);
            Assert.InRange(Constants._DEFAULT_RSSI_LEVEL_LIMIT_TO_REPORT, Constants._MIN_RSSI_LEVEL_LIMIT_TO_REPORT, Constants._MAX_RSSI_LEVEL_LIMIT_TO_REPORT);
        }
    }
}
