using System;
using veldania.med.garrolor.util;

namespace veldania.med.mdo.dates{


    /**
 * Represents a time interval whose being and end is bounded by MDO Dates.
 */
    [Serializable]
    public class TimeInterval : ITimeInterval {

        /// <summary>
        /// These are mutable public static fields, not constants. Changing FOREVER at runtime
        /// changes clamping, ToDate and IsAllDates for every instance.
        /// </summary>
        public static int TODAY = 1;
        public static int ONE_WEEK = 7 + 1;
        public static int TWO_WEEKS = 15;
        public static int ONE_MONTH = 31;
        public static int SIX_MONTHS = 183;
        public static int ONE_YEAR = 366;
        public static int TWO_YEARS = 732;
        public static int FOREVER = 6666;
        

        protected IMdoDate fromDate;
        protected IMdoDate toDate;
        /// <summary>
        /// Int32.MinValue marks an interval built from explicit dates. IsOffsetDate still decides
        /// only by whether fromDate or toDate is null.
        /// </summary>
        protected int dateOffset = Int32.MinValue;


        protected TimeInterval() {
        }

        /// <summary>
        /// Both dates are required; a null throws ArgumentException.
        /// </summary>
        public TimeInterval (IMdoDate from_Date, IMdoDate to_date)
            : this()
        {
            assertNonNull(from_Date);
            assertNonNull(to_date);

            fromDate = from_Date;
            toDate = to_date;
        }
        

        /**
     * Creates an instance whose From date is the specified number of days prior to the current
     * date (from now) and whose To date is the current time.  For example, if
     * 0 is provided, then the instance will be relative to A)now and B) the current
     * Date; "up to the day".  Provide 1 to get the "last 24 hours".
     * 
     * @param daysAgo The previous which will bound the From date.
     */
        public TimeInterval(int daysAgo) : this() {
            // Offsets above FOREVER are clamped to FOREVER. Negative offsets are kept, and
            // getOffsetDate then moves forward in time.
            dateOffset = daysAgo;
            if (dateOffset >= FOREVER) {
                dateOffset = FOREVER;
            }
        }
    
        /**
     * Creates an interval whose start date is now minus the the max date offset.
     * (you need to compare the from date relative to data, you can't just show
     * all data because obviously different data types
     *(like NUTR FSCH documents) eg.  will have dates in the future).
     */
        public static TimeInterval createAllDatesInterval() {
            return new TimeInterval(FOREVER);
        }

        
        /**
     * If the instance was created with a specific from date, that date will be returned.
     * If the instance was created with a relative date (e.g. the last seven days), then the From date returned
     * will reflect the point in time that is the specified time reference in the past, with a time of 000000
     *(midnight, 0 hr, 0 mins, 0 secs).
     */
        public IMdoDate FromDate {
            get {
                // Offset intervals recompute From from the clock on every read, so two reads made
                // either side of midnight return different days.
                return IsOffsetDate ? getOffsetDate(dateOffset, "000000") : fromDate;
            }
        }

        /**
         * If the instance was created with a specific To date, that date will be returned.
         * If the instace was created with a relative date (e.g. the last seven day), then the To date returned
         * will be the current date for today.
         */
        public IMdoDate ToDate {
            get {
                if (IsOffsetDate) {
                    // With FOREVER the offset -730 moves forward, giving 730 days after today at
                    // 23:59:59. Any other offset ends at 23:59:59 today.
                    return dateOffset >= FOREVER ? getOffsetDate(-730, "235959")
                            : getOffsetDate(0, "235959");
                } 

                return toDate;
            }
        }

        public bool IsSameDay {
            get {
		        // Only offset 0 counts as the same day. Offset 1 spans yesterday and today.
		        return (IsOffsetDate && dateOffset == 0) 
                    || ((fromDate != null) && (toDate != null) && fromDate.Date.Equals(toDate.Date));
            }
        }

        public bool equalsTimeInterval(ITimeInterval that) {
            if (that == null) {
                return false;
            }

            // An offset interval never equals an explicit-date interval, even if both currently
            // resolve to the same dates.
            if (IsOffsetDate != that.IsOffsetDate) {
                return false;
            }

            if (IsOffsetDate) {
                return dateOffset == that.DateOffset;
            } 

            return BeanUtil.equalsNullSafe(fromDate, that.FromDate)
                && BeanUtil.equalsNullSafe(toDate, that.ToDate);
        }

        /**
         * Encapsules the pattern that is repeated in numerous methods.
         * @return <code>true</code> if the instance is of date offset format,
         * <code>false</code> if it is of a specific fromDate/toDate format.  In other words, if false, both from date and to date
         * are set, otherwise, the date offset int will need to be considered.
         */
        public bool IsOffsetDate {
            get {
                return fromDate == null || toDate == null;
            }
        }

        /**
         * Provides access to the date offset for users who want the actual numerical int.  The date offset is meant to be a
         * convenience for bringing back data without having to specify explicit dates which must be accurate.  The date offset
         * number is an integer, and the number of days to look back in time.  For example, to look back 24 hours, use offset 1.
         * @return
         */
        public int DateOffset {
            get {
                return dateOffset;
            }
        }

        public bool IsAllDates {
            get {
		                                                // -1 because we read the first and then count the remainder
                return IsOffsetDate ? (dateOffset >= FOREVER) : fromDate.CompareTo(getOffsetDate(FOREVER - 1, "000000")) <= 0;
            }
        }

        public override bool Equals(Object other) {
            if (! (other is ITimeInterval)) {
                return false;
            }

            return equalsTimeInterval((ITimeInterval)other);
        }

        public override int GetHashCode() {
            // Equal offsets give equal hashes, which is consistent with equalsTimeInterval.
            if (IsOffsetDate) {
                return dateOffset;
            } else {
                return ( (fromDate != null) ? fromDate.GetHashCode() : 0 )
                     + ( (toDate != null) ? toDate.GetHashCode() : 0 );
            }
        }

        public override string ToString() {
            if (IsOffsetDate) {
                // Offset 0 prints "t", offset 7 prints "t-7".
                return dateOffset == 0 ? "t" : "t-" + dateOffset;
            }

            // we already tested for offset date, so we don't need to test again
            return "from:" + fromDate + " to:" + toDate;
        }

        /**
     * Asserts the date is non null.  Does not explicitly test the ability to determine
     * if the date has an empty date component.
     * @param date
     * @throws ArgumentException if provided date is null.
     */
        protected virtual void assertNonNull(IMdoDate date) {
            if (date == null) {
                throw new System.ArgumentException("date cannot be null");
            }
        }


        /**
     * <p>Returns an MDO Date which can be used to bound time intervals created using date offsets.
     * The date is the current date moved back by the given number of days (or forward, if the offset is negative),
     * with the provided time.  An offset of FOREVER or more goes back 150 years.</p>
     * @param offset The number of days back from today.
     * @param time a String that represents the time in the format HHmmss (e.g. 122712)
     * @return a MDO date for the offset day with the provided time.
     */
        protected virtual IMdoDate getOffsetDate(int offset, string time) {
            // Uses local time, so results depend on the machine's time zone.
            DateTime today = System.DateTime.Now;

            if ( offset >= FOREVER ) {
                // we don't want to include offset in backwards calc. by modifying offset, which should stay the same for
                // the purposes of determining if we have offset dates.
                today = today.AddYears(-150);
            } else {
                today = today.AddDays(-offset);          
            }
        
            // Builds the date in yyyyMMdd form; for example, month 3 and day 5 become "03" and
            // "05".
            return new MdoDate(
                today.Year + this.getPaddedInt(today.Month) + getPaddedInt(today.Day),
                time);
        }


        protected virtual string getPaddedInt(int num) {
            string numStr = num.ToString();
            // Pads one-digit values only: 7 gives "07", 12 stays "12".
            if (numStr.Length == 1) {
                return "0" + numStr;
            } else {
                return numStr ?? "";
            }
        }

    }


}
