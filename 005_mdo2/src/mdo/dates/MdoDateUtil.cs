/*
 * Converts between the date string forms seen in this system and the MDO timestamp form
 * yyyyMMdd.HHmmss, and formats or shifts MdoDate values. The numeric date form holds the year
 * minus 1700, so vistaDate2MDOString adds 17000000 and toVistaTimestamp subtracts it.
 * toMdoTimestamp first normalises purely numeric input with the regexes and the Maybe* helpers,
 * and falls back to DateTime.Parse. Most converters swallow parse failures and return the input,
 * "" or null instead of throwing, so callers must check results rather than catch.
 */
using System;
using System.Text.RegularExpressions;
using veldania.med.garrolor.text;

namespace veldania.med.mdo.dates{
    public class MdoDateUtil
    {

        /// <summary>
        /// A newly constructed DateTimeFormatInfo is culture-independent, so addDays and addMonths
        /// parse and format the same way under any current culture. The other parsers here pass
        /// null and therefore use the current culture.
        /// </summary>
        public static readonly System.Globalization.DateTimeFormatInfo FORMAT_INFO 
            = new System.Globalization.DateTimeFormatInfo();
        
        /// <summary>
        /// Same pattern as MDO_DATE_ONLY_FORMAT and MDO_TIME_ONLY_FORMAT joined by a dot.
        /// toDateString, toDateTimeString(string) and toMdoTimestampString use it for exact parsing
        /// or output.
        /// </summary>
        public static readonly string MDO_DATE_FORMAT = "yyyyMMdd.HHmmss";
        public const string MDO_DATE_ONLY_FORMAT = "yyyyMMdd";
        public const string MDO_TIME_ONLY_FORMAT = "HHmmss";

        /// <summary>
        /// Used by isMdoTimestamp. A dot must be followed by at least four digits, so 20020319.12
        /// does not match while 20020319 and 20020319.1234 do.
        /// </summary>
        public static readonly Regex MdoPattern 
            = new Regex("^\\d{8}(\\.\\d{4,})?$", RegexOptions.Singleline);        //e.g. 2002 03 19(.123456)
        public static readonly Regex NumericFirst14 
            = new Regex("^\\d{14}.*$", RegexOptions.Singleline);                  //e.g. 2002 0319 0801 05700000000000000
        public static readonly Regex ZeroHourFormat                               // for cases like 7/2/2002 24:01:00
            = new Regex("^\\d+/\\d+/\\d+ 24:.*", RegexOptions.Singleline);
        public static readonly Regex DottedNumber 
            = new Regex("^\\d*\\.\\d*$", RegexOptions.Singleline);                // any number of digits, followed by a dot, followed by any number of digits:  420304.101520 is an example
        public static readonly Regex NumericLessThan14 
            = new Regex("^\\d{1,13}$", RegexOptions.Singleline);                  // at least 1 and at most 13 digits: no dot
        /// <summary>
        /// Lets toMdoTimestamp send y-m-d strings such as 2004-08-12 to DateTime.Parse, since the
        /// sign stripping would otherwise cut them at the first dash.
        /// </summary>
        public static readonly Regex DashedDateOnlyFormat 
            = new Regex(@"^\d+\-\d+\-\d+$", RegexOptions.Singleline);             // date only, in y-m-d pattern
        
        /// <summary>
        /// Picks one of four input shapes: bare digits, dash-separated, slash-separated, or month
        /// name. Null, empty and any text containing "sensitive" in any case are returned
        /// untouched. On any exception the catch returns the partly rewritten string, with @ and .
        /// already turned into spaces, so the result is not guaranteed to be a timestamp.
        /// </summary>
        public static string vistaDate2MDOString(string dateString)
        {
            if (dateString == null || "".Equals(dateString) || dateString.ToLower().IndexOf("sensitive") > -1)
            {
                return dateString;
            }

            string year = "", month = "", day = "", hour = "", min = "", sec = "";

            // @ and . both become spaces so date and time can be split on a single space below;
            // 2810105.114 becomes 2810105 114.
            if (dateString.IndexOf("@") > -1)
            {
                dateString = dateString.Replace('@', ' ');
            }

            if (dateString.IndexOf(".") > -1)
            {
                dateString = dateString.Replace('.', ' ');
            }

            try
            {
                // No separator at all means a bare numeric date: 2810105 + 17000000 = 19810105,
                // returned as 19810105.000000. Non-digits make int.Parse throw, and the catch then
                // returns the input.
                if (dateString.IndexOf("/") == -1 && dateString.IndexOf(" ") == -1
                    && dateString.IndexOf(",") == -1 && dateString.IndexOf("-") == -1)
                {
                    //eg.  2810105   (01/05/1981)
                    int idate = (int.Parse(dateString) + 17000000);
                    return "" + idate + ".000000";
                }

                // Everything from the first dash on is dropped, and a dot is inserted after eight
                // characters, so 20020319080105-0500 becomes 20020319.080105.
                if (dateString.IndexOf("-") > -1)
                {
                    string[] sa = StringUtils.split(dateString, "-");
                    if (sa[0].Length > 8)
                    {
                        sa[0] = sa[0].Substring(0, 8) + "." + sa[0].Substring(8);
                    }
                    return sa[0];
                }

                // From here vaFormatDate[0] holds the date and vaFormatDate[1] holds the time; the
                // month-name form with spaces puts the time in [3].
                string[] vaFormatDate = StringUtils.split(dateString, " ");

                if (vaFormatDate.Length == 0)
                {
                    return "";
                }

                // Slash dates are month/day/year. With fewer than three parts, reading
                // vaDateFormat[2] throws and the catch ends the call.
                if (vaFormatDate[0].IndexOf("/") > -1)
                {           //eg. 1/2/2004 (2 Jan 2004)
                    string[] vaDateFormat = StringUtils.split(vaFormatDate[0], "/");

                    if (vaDateFormat.Length == 1)
                    {
                        return "";
                    }

                    month = vaDateFormat[0];
                    day = vaDateFormat[1];

                    // A year shorter than four digits is expanded by reparsing the padded date as
                    // MM/dd/yy and reformatting it as MM/dd/yyyy, so 1/2/04 becomes 01/02/2004 and
                    // the new split yields 2004.
                    if (vaDateFormat[2].Length < 4)
                    {         //fix 2 digit date
                        // Month and day are padded first because ParseExact with MM/dd/yy expects
                        // two-digit fields.
                        if (day.Length < 2)
                        {
                            day = "0" + day;
                        }
                        if (day.Length < 2)
                        {
                            day = "0" + day;
                        }
                        if (month.Length < 2)
                        {
                            month = "0" + month;
                        }
                        if (month.Length < 2)
                        {
                            month = "0" + month;
                        }
                        vaFormatDate[0] = month + "/" + day + "/" + vaDateFormat[2];
                        vaFormatDate[0] = DateTime.ParseExact(vaFormatDate[0], "MM/dd/yy", null).ToString("MM/dd/yyyy");
                        vaDateFormat = StringUtils.split(vaFormatDate[0], "/");
                    }
                    year = vaDateFormat[2];

                }
                else if (vaFormatDate[0].IndexOf(",") != -1 || char.IsLetter(vaFormatDate[0][0]))
                {        //eg. "Jan 2, 2004" or "Jan2,2004" or "Jan 2 2004"
                    // Rebuilds the whole string with commas as the only separator. "Jan 2, 2004
                    // 10:45:55" becomes Jan,2,2004,10:45:55 and Jan2,2004 becomes Jan,2,2004,
                    // giving month, day and year as the first three parts.
                    string dateStr = dateString;

                    dateStr = dateStr.Replace(", ", ",");
                    dateStr = dateStr.Replace(' ', ',');
                    dateStr = Regex.Replace(dateStr, "^([A-Za-z]+)(\\d)", "$1,$2");

                    string[] vaDateFormat = StringUtils.split(dateStr, ",");

                    if (vaDateFormat.Length < 3)
                    {
                        return "";
                    }

                    // An unknown month name yields null here, which makes the padding below throw,
                    // so the catch returns the input.
                    month = getMonthNumberString(vaDateFormat[0]);
                    day = vaDateFormat[1];

                    if (day.Length == 1)
                    {
                        day = "0" + day;
                    }

                    year = vaDateFormat[2];

                }
                else
                {                                                   //e.g. 2950907  OR 2810105.114000000
                    // Otherwise the first token is a numeric date followed by a time. For
                    // 2810105.114000000 the token 2810105 becomes 19810105 and is cut into 1981,
                    // 01 and 05.
                    int idate = (int.Parse(vaFormatDate[0]) + 17000000);

                    vaFormatDate[0] = idate.ToString();
                    year = vaFormatDate[0].Substring(0, 4);
                    month = vaFormatDate[0].Substring(4, 2);
                    day = vaFormatDate[0].Substring(6, 2);
                }


                // Each pair of pad steps brings a field to two digits even when it is empty, so ""
                // becomes 00 and 5 becomes 05. A missing time therefore ends as 000000.
                if (day.Length < 2)
                {
                    day = "0" + day;
                }
                if (day.Length < 2)
                {
                    day = "0" + day;
                }
                if (month.Length < 2)
                {
                    month = "0" + month;
                }
                if (month.Length < 2)
                {
                    month = "0" + month;
                }

                // Two tokens mean date plus time; the month-name form written with spaces gives
                // four tokens and is handled by the next branch.
                if (vaFormatDate.Length == 2)
                {                //Jan 2, 2004 10:45:55 or Jan2,2004 10:45:55  or Jan 2 2004  10:45:55
                    if (vaFormatDate[1].IndexOf(":") != -1)
                    {
                        // A colon time needs at least hour and minute, or time[1] throws; seconds
                        // are optional and become 00 when absent.
                        string[] time = StringUtils.split(vaFormatDate[1], ":");
                        hour = time[0];
                        min = time[1];

                        if (time.Length > 2)
                        {
                            sec = time[2];
                        }

                    }
                    else
                    { // 105508
                        // A digit-only time is right-padded to six digits and then cut into pairs,
                        // with extra digits ignored. So 114000000 gives 11, 40, 00, and 1 becomes
                        // 100000, which is 10:00:00.
                        if (vaFormatDate[1].Length < 6)
                        {
                            int num = 6 - vaFormatDate[1].Length;
                            for (int i = 1; i <= num; i++)
                            {
                                vaFormatDate[1] = vaFormatDate[1] + "0";
                            }
                        }

                        if (vaFormatDate[1].Length > 1)
                        {
                            hour = vaFormatDate[1].Substring(0, 2);
                            vaFormatDate[1] = vaFormatDate[1].Substring(2);
                        }
                        else
                        {
                            hour = vaFormatDate[1];
                            vaFormatDate[1] = "";
                        }

                        if (vaFormatDate[1].Length > 1)
                        {
                            min = vaFormatDate[1].Substring(0, 2);
                            vaFormatDate[1] = vaFormatDate[1].Substring(2);
                        }
                        else
                        {
                            min = vaFormatDate[1];
                            vaFormatDate[1] = "";
                        }

                        if (vaFormatDate[1].Length > 1)
                        {
                            sec = vaFormatDate[1].Substring(0, 2);
                        }
                        else
                        {
                            sec = vaFormatDate[1];
                        }
                    }

                }
                else if (vaFormatDate.Length > 3 && vaFormatDate[3].IndexOf(":") != -1)
                {
                    // For "Jan 2, 2004 10:45:55" the space split yields Jan, "2,", 2004 and the
                    // time as the fourth token.
                    string[] time = StringUtils.split(vaFormatDate[3], ":");
                    hour = time[0];
                    min = time[1];
                    if (time.Length > 2)
                    {
                        sec = time[2];
                    }
                }

                if (hour.Length < 2)
                {
                    hour = "0" + hour;
                }
                if (hour.Length < 2)
                {
                    hour = "0" + hour;
                }
                if (min.Length < 2)
                {
                    min = "0" + min;
                }
                if (min.Length < 2)
                {
                    min = "0" + min;
                }
                if (sec.Length < 2)
                {
                    sec = "0" + sec;
                }
                if (sec.Length < 2)
                {
                    sec = "0" + sec;
                }

                // For 1/2/2004 this yields 20040102.000000; for 2810105.114000000 it yields
                // 19810105.114000.
                return year + month + day + "." + hour + min + sec;

            }
            catch (Exception)
            {
                return dateString;
            }
        }

        /// <summary>
        /// A null input throws ArgumentException and an empty result gives null. A string
        /// vistaDate2MDOString could not convert is passed to MdoDate exactly as it came back.
        /// </summary>
        public static MdoDate DateTimeString2MDOTimestamp(string aString)
        {
            string dateTime = vistaDate2MDOString(aString);

            if (dateTime == null)
            {
                throw new System.ArgumentException("date string is null");
            }

            if ("".Equals(dateTime))
            {
                return null;
            }

            return new MdoDate(dateTime);
        }

        /// <summary>
        /// Tries the cheap numeric normalisation first and DateTime.Parse second. Null or empty
        /// input yields null, and for any other input every path returns an MdoDate, so the result
        /// is non-null.
        /// </summary>
        public static MdoDate toMdoTimestamp(string dateString)
        {
            if (dateString == null || dateString.Length < 1)
            {
                return null;
            }

            string changed = dateString.Trim();

            // Only text made of digits, dots and signs, other than y-m-d dates, takes the numeric
            // path. A whitespace-only string trims to "" and also qualifies, but it matches no
            // pattern below and falls through.
            if (IsAllDigitsSignsAndDots(changed) && !DashedDateOnlyFormat.IsMatch(changed))
            {
                // basic normalization
                changed = changed.Trim();
                // Cutting at the last sign repeatedly leaves the text before the first sign, so
                // 20020319.080105-0500 becomes 20020319.080105.
                int signIdx = GetLastSignIndex(changed);
                while (signIdx > -1)
                {
                    changed = changed.Substring(0, signIdx);
                    signIdx = GetLastSignIndex(changed);
                }

                // Every dot after the first is then cut off together with what follows it, so
                // 3020319.0801.5 becomes 3020319.0801.
                int dotCount = StringUtils.CharCount(changed, '.');
                while (dotCount > 1)
                {
                    changed = changed.Substring(0, changed.LastIndexOf('.'));
                    dotCount = StringUtils.CharCount(changed, '.');
                }

                // ok, normalized
                if (NumericLessThan14.IsMatch(changed))
                {
                    // A seven-digit date gets a trailing dot so it reaches the DottedNumber
                    // branch; other digit runs of up to 13 characters go straight to MdoDate.
                    if (changed.Length == 7)
                    {
                        changed = changed + ".";
                    }
                    else
                    {
                        return new MdoDate(MaybeRemove24HourEmbedded(changed));
                    }
                }

                if (NumericFirst14.IsMatch(changed))
                {
                    // Digits after the fourteenth are dropped, and an hour of 24 at positions 8
                    // and 9 becomes 00.
                    return new MdoDate(MaybeRemove24HourEmbedded(changed.Substring(0, 14)));
                }

                if (DottedNumber.IsMatch(changed))
                {
                    // Every .24 becomes .00, so 20020319.2401 becomes 20020319.0001; the date is
                    // not moved to the next day.
                    return new MdoDate(MaybeRemoveDot24Hour(changed));
                }
            }

            // The fallback restarts from the original trimmed text and discards the numeric
            // normalisation.
            changed = dateString.Trim();

            // handle stupid @ separator instead of space
            while (changed.IndexOf("@") > 0)
            {
                // Replace changes every @ at once, so the loop runs at most once; it does not run
                // when the first @ is at index 0.
                changed = changed.Replace('@', ' ');
            }

            // handle stupid 7/2/2002 24:01:00
            changed = maybeFixZeroHour(changed);

            MdoDate retDate = null;

            try
            {
                // DateTime.Parse uses the current culture, so slash dates follow that culture's
                // day/month order. The parsed value is then split into the date and time parts
                // MdoDate takes.
                System.DateTime dt = System.DateTime.Parse(changed);
                retDate = new MdoDate(
                    dt.ToString(MDO_DATE_ONLY_FORMAT),
                    System.DateTime.Parse(changed).ToString(MDO_TIME_ONLY_FORMAT)
                    );
            }
            catch
            {
                // On failure the original untrimmed string is wrapped unchanged.
                retDate = new MdoDate(dateString);
            }

            return retDate;
        }

        /// <summary>
        /// An empty string returns true because no character fails the test; null returns false.
        /// </summary>
        protected static bool IsAllDigitsSignsAndDots(string aString)
        {
            // this method may not be strictly necessary, but:
            //  (a) it reads easier than the regex, which has a specific order to its elements
            //  (b) eliminates extra processing, via normalization below, on values we know are ok (i.e., are pure numbers)

            if (aString != null)
            {
                char[] chars = aString.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                {
                    if (!IsNumeric(chars[i]) && chars[i] != '.' && chars[i] != '+' && chars[i] != '-')
                    {
                        return false;
                    }
                }
                return true;
            }

            return false;
        }

        protected static bool IsNumeric(char aChar)
        {
            return aChar >= '0' && aChar <= '9';
        }

        /// <summary>
        /// Returns the later of the last - and the last +, or -1 when neither occurs or the string
        /// is null.
        /// </summary>
        protected static int GetLastSignIndex(string aString)
        {
            if (aString != null)
            {
                int lastMinus = aString.LastIndexOf('-');
                int lastPlus = aString.LastIndexOf('+');

                return Math.Max(lastMinus, lastPlus);
            }

            return -1;
        }

        /// <summary>
        /// Replaces every occurrence of .24, not only the one at the time position.
        /// </summary>
        protected static string MaybeRemoveDot24Hour(string aString)
        {
            if (aString != null)
            {
                int dot24Idx = aString.IndexOf(".24");
                if (dot24Idx > -1)
                {
                    return aString.Replace(".24", ".00");
                }
            }

            return aString;
        }

        /// <summary>
        /// Removes every .0+0000 when present; only when none is found is .000- looked for.
        /// </summary>
        protected static string RemoveDotTimeOffset(string aString)
        {
            if (aString != null)
            {
                int dotOffsetIdx = aString.IndexOf(".0+0000");
                if (dotOffsetIdx > -1)
                {
                    return aString.Replace(".0+0000", "");
                }
            }

            if (aString != null)
            {
                int dotOffsetIdx = aString.IndexOf(".000-");
                if (dotOffsetIdx > -1)
                {
                    return aString.Substring(0, dotOffsetIdx - 1);
                }
            }

            return aString;
        }

        /// <summary>
        /// Positions 8 and 9 hold the hour in an undotted 14-digit timestamp, so 20020319240105
        /// becomes 20020319000105. Any string of ten or more characters is checked the same way.
        /// </summary>
        protected static string MaybeRemove24HourEmbedded(string aString)
        {
            if (aString != null && (aString.Length > 9) && "24".Equals(aString.Substring(8, 2)))
            {
                return aString.Substring(0, 8) + "00" + aString.Substring(10);
            }

            return aString;
        }

        /// <summary>
        /// Only strings shaped like m/d/y 24:... change, and only the first 24: becomes 00:, so
        /// 7/2/2002 24:01:00 becomes 7/2/2002 00:01:00 on the same day.
        /// </summary>
        protected static string maybeFixZeroHour(string dateString)
        {
            if (!ZeroHourFormat.IsMatch(dateString))
            {
                return dateString;
            }

            int timeStartIdx = dateString.IndexOf("24:");

            return dateString.Substring(0, timeStartIdx)
                + "00:"
                + dateString.Substring(timeStartIdx + 3);
        }

        //va format of month is "jan", "feb", "mar", .....
        protected static string getMonthNumberString(string sMonth)
        {

            // Matches on the upper-cased prefix, so jan, Jan and JANUARY all give 01; anything
            // else gives null.
            sMonth = sMonth.ToUpper();

            if (sMonth.StartsWith("JAN"))
            {
                return "01";
            }
            else if (sMonth.StartsWith("FEB"))
            {
                return "02";
            }
            else if (sMonth.StartsWith("MAR"))
            {
                return "03";
            }
            else if (sMonth.StartsWith("APR"))
            {
                return "04";
            }
            else if (sMonth.StartsWith("MAY"))
            {
                return "05";
            }
            else if (sMonth.StartsWith("JUN"))
            {
                return "06";
            }
            else if (sMonth.StartsWith("JUL"))
            {
                return "07";
            }
            else if (sMonth.StartsWith("AUG"))
            {
                return "08";
            }
            else if (sMonth.StartsWith("SEP"))
            {
                return "09";
            }
            else if (sMonth.StartsWith("OCT"))
            {
                return "10";
            }
            else if (sMonth.StartsWith("NOV"))
            {
                return "11";
            }
            else if (sMonth.StartsWith("DEC"))
            {
                return "12";
            }
            return null;
        }
        
        /// <summary>
        /// True only for text matching MdoPattern; null gives false.
        /// </summary>
        public static bool isMdoTimestamp(string dateTimeString)
        {
            return dateTimeString != null && MdoPattern.IsMatch(dateTimeString);
        }

        /// <summary>
        /// Null gives ""; otherwise the result is whatever the date's ToString returns.
        /// </summary>
        public static string toStringOrBlank(IMdoDate mdoDate)
        {
            if (mdoDate == null)
            {
                return "";
            }

            return mdoDate.ToString();
        }


        /// <summary>
        /// formats an MDO timestamp (YYYYMMDD.HHmmss) according to the provided pattern
        /// 
        /// example, toDateTimeString(mdoDate, "HH:mm:ss, MM/dd/yyyy")  
        ///     returns "11:23:14, 08/12/2004" given mdoDate corresponding to "20040812.112314"
        /// </summary>
        public static string toDateTimeString(IMdoDate date, string pattern)
        {
            // A .0+0000 suffix becomes 00 before the date is rebuilt, so 20040812.1123.0+0000
            // becomes 20040812.112300; only the first occurrence is replaced.
            string sDate = date.ToString();
            if (sDate.IndexOf(".0+0000") > -1)
            {
                sDate = replace(sDate, ".0+0000", "00");
            }

            date = new MdoDate(sDate);

            // Empty dates give null, and dates MdoDate reports as invalid are returned as their
            // raw Text without formatting.
            if (date == null || date.Equals(MdoDate.EMPTY_DATE))
            {
                return null;
            }

            if (!date.IsValid)
            {
                return date.Text;
            }

            // Each token is replaced only at its first occurrence and matching is case-sensitive,
            // so MM (month) and mm (minute) stay distinct. A pattern using yy alone is left
            // unformatted.
            string sRet = replace(pattern, "yyyy", date.Date.Substring(0, 4));
            sRet = replace(sRet, "MM", date.Date.Substring(4, 2));
            sRet = replace(sRet, "dd", date.Date.Substring(6, 2));
            sRet = replace(sRet, "HH", date.Time.Substring(0, 2));
            sRet = replace(sRet, "mm", date.Time.Substring(2, 2));
            sRet = replace(sRet, "ss", date.Time.Substring(4, 2));

            return sRet;
        }

        /// <summary>
        /// Replaces only the first occurrence of search; the index-0 branch gives the same result
        /// as the general case.
        /// </summary>
        protected static string replace(string text, string search, string with)
        {
            int index = text.IndexOf(search);
            if (index < 0)
            {
                return text;
            }
            else if (index == 0)
            {
                return with + text.Substring(search.Length);
            }
            else
            {
                return text.Substring(0, index) + with + text.Substring(index + search.Length);
            }
        }
     
        /// <summary>
        /// Same as toDateTimeString, excepts handles <code>null</code> or <blank> mdoTimestamps
        /// </summary>
        public static string toDateTimeStringOrBlank(IMdoDate date, string pattern)
        {
            // Returns "" for null or EMPTY_DATE; everything else, invalid dates included, goes to
            // toDateTimeString.
            if ((date == null) || date.Equals(MdoDate.EMPTY_DATE))
            {
                return "";
            }

            return toDateTimeString(date, pattern);
        }
    
        /**
        * Adds (or subtracts) the specified number of days to the provided date (whose date component can
        * be represented using {@link MdoDateUtil#MDO_DATE_ONLY_FORMAT}).  The date's time will remain the same.
        * @param date a date with a date component that must be representable using {@link MdoDateUtil#MDO_DATE_ONLY_FORMAT}.
        * @param numDays
        * @return a MdoDate, with time portion identical to provided date, where date portion corresponds to the
        *   addition (or subtraction) of numDays.
        */
        public static IMdoDate addDays(IMdoDate date, int numDays)
        {
            // Null and invalid dates are returned unchanged. Date must be exactly yyyyMMdd, or
            // ParseExact throws FormatException; 20041231 plus 1 day gives 20050101 with the same
            // time.
            if (date == null || !date.IsValid)
            {
                return date;
            }

            DateTime newDate = System.DateTime.ParseExact(date.Date, MDO_DATE_ONLY_FORMAT, FORMAT_INFO);
            return new MdoDate(newDate.AddDays(numDays).ToString(MDO_DATE_ONLY_FORMAT, FORMAT_INFO), date.Time);
        }
    
        /**
        * Adds (or subtracts) the specified number of months to the provided date (whose date component can
        * be represented using {@link MdoDateUtil#MDO_DATE_ONLY_FORMAT}).  The date's time will remain the same.
        * 
        * @param date a date with a date component that must be representable using {@link MdoDateUtil#MDO_DATE_ONLY_FORMAT}.
        * @param numMonths
        * @return a MdoDate, with time portion identical to provided date, where date portion corresponds to the
        *   addition (or subtraction) of numMonths.
        */
        public static IMdoDate addMonths(IMdoDate date, int numMonths)
        {
            // AddMonths clamps to the month's last valid day, so 20040131 plus one month gives
            // 20040229, and the time part is kept.
            if (date == null || !date.IsValid)
            {
                return date;
            }

            DateTime newDate = System.DateTime.ParseExact( date.Date, MDO_DATE_ONLY_FORMAT, FORMAT_INFO);
            return new MdoDate(newDate.AddMonths(numMonths).ToString(MDO_DATE_ONLY_FORMAT, FORMAT_INFO), date.Time);
        }
    
        /**
        * 
        * Input must be in the MDO format "yyyyMMdd.HHmmss"
        * @param s
        * @return
        */
        public static string toDateString (string s) {
            // s must not be null; "" is returned as is.
            if ( s.Equals("")){
                return s;
            }
            
            string retVal = "";

            try {
                // The strict parse needs the full yyyyMMdd.HHmmss form. Anything else falls back
                // to slicing the first eight characters, so 20040812 gives 08/12/2004, and shorter
                // input gives "".
                retVal = System.DateTime.ParseExact(s, MDO_DATE_FORMAT, null).ToString("MM/dd/yyyy");
            }
            catch {
                try {
                    string year = s.Substring(0, 4);
                    string month =s.Substring(4, 2);
                    string day   = s.Substring(6, 2);
                    
                    retVal = month + "/" + day + "/" + year;
                }
                catch {
                    retVal = "";
                }
            }

            return retVal;
        }

        public static string toDateTimeString(string s) {
            // Unlike the IMdoDate overload, this replaces every .0+0000 with 00. It runs before
            // the empty check, so s must not be null.
            if (s.IndexOf(".0+0000") > -1) {
                s = s.Replace(".0+0000","00");
            }

            if ( s.Equals("")){
                return s;
            }
            
            string retVal = "";

            try {
                retVal = System.DateTime.ParseExact(s, MDO_DATE_FORMAT, null).ToString("MM/dd/yyyy HH:mm:ss");
            }
            catch { 
                // The fallback reads digits by position and skips a dot at index 8. So
                // 20040812112314 gives 08/12/2004 11:23:14, while 20040812.1123 lacks seconds and
                // gives "".
                try {
                    string year     = s.Substring(0, 4);
                    string month    = s.Substring(4, 2);
                    string day      = s.Substring(6, 2);
                    int index       = 8;
                
                    if (s.ToCharArray()[index]=='.') {
                        index++;
                    }

                    string hour     = s.Substring(index, 2);
                    index          += 2;
                    string minute   = s.Substring(index, 2);
                    index          += 2;
                    string second   = s.Substring(index, 2);
                    
                    retVal = month+"/"+day+"/"+year+" "+hour+":"+minute+":"+second;
                }
                catch {
                    retVal = "";
                }
            }
        
            return retVal;
        }

        public static bool IsNumericFirst14(string dateTimeString)
        {
            // Null gives false; otherwise the NumericFirst14 regex decides.
            return dateTimeString != null && NumericFirst14.IsMatch(dateTimeString);
        }
    
        /**
        *
        * @param dateString a string that represents a date either in variaous parsable formats or in MDO yyyyMMdd.HHmmss format
        *        specifically delivered as "MM/dd/yyyy HH:mm:ss" or "MM/dd/yyyy @ HH:mm:ss"
        * @return {@link MdoDateUtil#MDO_DATE_FORMAT} formatted ("yyyyMMdd.HHmmss") string representing provided date (presuming parsable), or
        * input string if date cannot be parsed
        */
        public static string toMdoTimestampString(string dateString)
        {
            // handle stupid case
            if (dateString != null && dateString.Length >= 1 && !isMdoTimestamp(dateString))
            {
                while (dateString.IndexOf("@") > 0)
                {
                    dateString = dateString.Replace('@', ' ');
                }
            }
            else
            {
                return dateString;
            }

            string retVal;

            try
            {
                // Null, empty and values already matching MdoPattern were returned above. Anything
                // else is parsed with the current culture, and if that fails it is returned as
                // given.
                retVal = System.DateTime.Parse(dateString).ToString(MDO_DATE_FORMAT);
            }
            catch
            {
                retVal = dateString;
            }

            return retVal;
        }

    /**
     * Converts the mdo date string representation to vista format
     * @param s  "YYYYMMDD.hhmmss"
     * @return
     */
        public static string toVistaTimestamp(string s) {
            // Keeps the time part; the two-argument overload does the work.
            return toVistaTimestamp(s,true);
        }

        public static string toVistaTimestamp(IMdoDate aDate) {
            return toVistaTimestamp(aDate,true);
        }
    
        /**
         * Converts mdo table format to vista timestamp format
         * @param s     "YYYYMMDD.hhmmss"      a Mdo date format
         * @param seconds   true == include seconds field
         * @return
         */
        public static string toVistaTimestamp(string mdoTimestamp, bool keepSeconds) {
            // Subtracts 17000000 from the date part, reversing vistaDate2MDOString, so
            // 20040812.112314 gives 3040812.112314. With keepSeconds false the whole time part is
            // dropped, giving 3040812. Any failure, including null or non-numeric input, returns
            // "".
            try {
                if (mdoTimestamp.IndexOf(".") == -1) {
                    // A date-only value gets a zero time so the split below has a time part to
                    // keep.
                    mdoTimestamp = mdoTimestamp + ".000000";
                }

                string[] trans = StringUtils.split(mdoTimestamp, ".");

                int time = int.Parse(trans[0]) - 17000000;
            

                return keepSeconds ? time + "."+ trans[1]
                            : time.ToString();
            } catch (Exception ) {
                return "";
            }
        }

        public static string toVistaTimestamp(IMdoDate aDate, bool keepSeconds) {
            // Formats through the date's ToString, so the string overload's rules and its "" on
            // failure apply.
            return toVistaTimestamp(aDate.ToString(), keepSeconds);
        }

    }

}
