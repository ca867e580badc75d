using System;

namespace veldania.med.mdo.dates{

    public class TimeIntervalFactory {

        /// <summary>
        /// Matches the yyyyMMdd date part that TimeInterval.getOffsetDate builds.
        /// </summary>
        public const string DATE_FORMAT = "yyyyMMdd";

        /**
     * Returns an interval that represents a date range where the caller provides literal date ranges
     * in string format which will be parse into <code>MdoDate</code> from date and to date.
     * 
     * @param formattedDateFrom A specifically formatted date range {@link #getHistoricalOmitFlagTempFormat()}"
     * @param formattedDateTo A specifically formatted date range {@link #getHistoricalOmitFlagTempFormat()};
     * @return
     */
        public static ITimeInterval getQueryInterval(String formattedDateFrom, String formattedDateTo) {
            // Appends start-of-day and end-of-day times so both end dates are included in full.
            // Inputs must be in a form DateTimeString2MDOTimestamp accepts once a time is
            // appended.
            return new TimeInterval(MdoDateUtil.DateTimeString2MDOTimestamp(formattedDateFrom + " 00:00:00"),
                MdoDateUtil.DateTimeString2MDOTimestamp(formattedDateTo + " 23:59:59"));
        }


        /**
     * The best unbounded set that is available from the table.  At best, it provides
     * for dates between now -150 yrs and now +2 years.  Any range testing should occur
     * after the data has been read, or by "proxy" from the perspective of the reader
     * of data.  For example, IMR queries can sepecify unbounded, to avoid placing any
     * constraints on the referenced data. 
     * @return
     */
        public static TimeInterval getUnboundedInterval() {
            // Uses Today (midnight) rather than Now, and builds explicit dates, so the result is
            // not an offset interval. It spans 150 years back to 2 years ahead. Its From date lies
            // before the IsAllDates threshold, so IsAllDates is true.
            DateTime todayCalendar = System.DateTime.Today;
            DateTime startCalendar = todayCalendar.AddYears(-150);
            DateTime endCalendar = todayCalendar.AddYears(2);

            return new TimeInterval(new MdoDate(startCalendar.ToString(DATE_FORMAT), "000000"),
                new MdoDate(endCalendar.ToString(DATE_FORMAT), "235959"));
        }
    }
}
