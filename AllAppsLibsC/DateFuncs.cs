/*
 * Visual Basic–style date helpers: an interval difference between two dates, a check of whether a
 * timestamp string is older than a limit in seconds, and two formatters that reshape the first 19
 * characters of an ISO-style date-time string.
 */
namespace AllAppsLibsC
{
    using System;
    using System.Globalization;

    public class DateFuncs
    {
        public enum DateInterval
        {
            Day,
            DayOfYear,
            Hour,
            Minute,
            Month,
            Quarter,
            Second,
            Weekday,
            WeekOfYear,
            Year
        }

        public static long DateDiff(DateInterval intervalType, DateTime dateOne, DateTime dateTwo)
        {
            switch (intervalType)
            {
                case DateInterval.Day:
                case DateInterval.DayOfYear:
                    // Span-based cases cast to long, which truncates toward zero, so 1 day 23
                    // hours counts as 1 day; the result is negative when dateTwo is earlier.
                    return (long)(dateTwo - dateOne).TotalDays;
                case DateInterval.Hour:
                    return (long)(dateTwo - dateOne).TotalHours;
                case DateInterval.Minute:
                    return (long)(dateTwo - dateOne).TotalMinutes;
                case DateInterval.Month:
                    // Counts month boundaries crossed and ignores the day, so the last day of one
                    // month to the first of the next gives 1.
                    return ((dateTwo.Year - dateOne.Year) * 12) + (dateTwo.Month - dateOne.Month);
                case DateInterval.Quarter:
                    // Month 5 gives Ceiling(5 / 3.0) = 2; from quarter 4 of one year to quarter 1
                    // of the next gives 4 * 1 + 1 - 4 = 1.
                    var dateOneQuarter = (long)Math.Ceiling(dateOne.Month / 3.0);
                    var dateTwoQuarter = (long)Math.Ceiling(dateTwo.Month / 3.0);
                    return 4 * (dateTwo.Year - dateOne.Year) + dateTwoQuarter - dateOneQuarter;
                case DateInterval.Second:
                    return (long)(dateTwo - dateOne).TotalSeconds;
                case DateInterval.Weekday:
                    // Counts whole 7-day spans, so 13 days gives 1.
                    return (long)((dateTwo - dateOne).TotalDays / 7.0);
                case DateInterval.WeekOfYear:
                    var weekOne = dateOne;
                    var weekTwo = dateTwo;
                    // Both dates are walked back to the first day of their week under the current
                    // culture, so the result counts week boundaries crossed rather than elapsed
                    // days.
                    while (weekTwo.DayOfWeek != DateTimeFormatInfo.CurrentInfo.FirstDayOfWeek)
                    {
                        weekTwo = weekTwo.AddDays(-1);
                    }

                    while (weekOne.DayOfWeek != DateTimeFormatInfo.CurrentInfo.FirstDayOfWeek)
                    {
                        weekOne = weekOne.AddDays(-1);
                    }

                    return (long)((weekTwo - weekOne).TotalDays / 7.0);

                case DateInterval.Year:
                    return dateTwo.Year - dateOne.Year;
            }

            // Reached only for enum values outside the declared set.
            return 0;
        }

        public static bool IsCommunicationTimedOut(string datetimeString, int timeoutCounterLimit)
        {
            var r = false;
            // Parsed with current culture settings; unparseable text throws FormatException.
            var d = Convert.ToDateTime(datetimeString);
            var n = DateTime.Now;

            var ComStatusSpan = n - d;

            // Truncated to whole seconds and compared strictly, so an age of exactly
            // timeoutCounterLimit seconds is not timed out, and a future timestamp never is.
            var seconds = (long)ComStatusSpan.TotalSeconds;
            if (seconds > timeoutCounterLimit)
            {
                r = true;
            }

            return r;
        }

        /// <summary>
        ///     DateTime replacement for string Datetime  -6 is removed
        /// </summary>
        public static string DtimeStrFormat(string cDtime)
        {
            // Keeps the "yyyy-MM-ddTHH:mm:ss" prefix, dropping any offset or fraction, and puts "
            // Time: " in place of the T; a non-empty string shorter than 19 characters throws.
            return !string.IsNullOrEmpty(cDtime)
                       ? cDtime.Substring(0, 19).Replace("T", " Time: ")
                       : string.Empty;
        }

        /// <summary>
        ///     DateTime replacement for string Datetime  -6 is removed and only Date and Time
        /// </summary>
        public static string DtimeStrFormatShort(string cDtime)
        {
            // Same 19-character cut, joining date and time with ", ".
            return string.IsNullOrEmpty(cDtime) ? string.Empty : cDtime.Substring(0, 19).Replace("T", ", ");
        }
    }
}
