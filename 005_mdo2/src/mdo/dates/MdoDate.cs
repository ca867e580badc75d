using System;
using veldania.med.mdo.text;

namespace veldania.med.mdo.dates
{
    /// <summary>
    /// An MDO timestamp kept as the text it was given. The text is a valid date when it starts with an 8-digit
    /// date (a 7-digit FileMan date has 17000000 added), optionally followed by a dot, and time digits that are
    /// padded on the right to HHmmss. A valid date prints as yyyyMMdd.HHmmss; any other text (e.g. the sentinel
    /// "ERROR") prints as given. Dates compare and equal by that printed form.
    /// </summary>
    [Serializable]
    public class MdoDate : AbstractTextField, IMdoDate
    {
        public const string DATE_TIME_PATTERN = "yyyyMMdd.HHmmss";

        /// <summary>
        /// Invalid, so it prints as the empty string; equality with it goes by that printed form.
        /// </summary>
        public static readonly MdoDate EMPTY_DATE = new MdoDate("");

        protected string date = "";
        protected string time = "";

        public MdoDate(string text)
        {
            Text = text;
        }

        public MdoDate(string date, string time) : this(date + "." + time)
        {
        }

        public override string Text
        {
            get { return base.Text; }
            set
            {
                // The raw text is kept as given; ToString falls back to it when parsing fails.
                _text = value;
                parse(value == null ? "" : value.Trim());
            }
        }

        protected virtual void parse(string aString)
        {
            int dot = aString.IndexOf('.');
            string datePart = dot < 0 ? aString : aString.Substring(0, dot);
            string timePart = dot < 0 ? "" : aString.Substring(dot + 1);
            // Without a dot, digits past the eighth are the time: "20040812112314" splits into
            // "20040812" and "112314".
            if (dot < 0 && datePart.Length > 8)
            {
                timePart = datePart.Substring(8);
                datePart = datePart.Substring(0, 8);
            }
            valid = isDigits(datePart) && (datePart.Length == 8 || datePart.Length == 7);
            if (!valid)
            {
                date = "";
                time = "";
                return;
            }
            // A 7-digit FileMan date gets 17000000 added: 3040812 becomes 20040812.
            date = datePart.Length == 7 ? (int.Parse(datePart) + 17000000).ToString() : datePart;
            int digits = 0;
            // Only leading time digits count, at most six: "1123x" keeps "1123" and pads to
            // "112300".
            while (digits < timePart.Length && digits < 6 && Char.IsDigit(timePart[digits]))
            {
                digits++;
            }
            time = timePart.Substring(0, digits).PadRight(6, '0');
        }

        protected static bool isDigits(string aString)
        {
            foreach (char c in aString)
            {
                if (c < '0' || c > '9')
                {
                    return false;
                }
            }
            // An empty string does not count as digits.
            return aString.Length > 0;
        }

        public virtual string Date
        {
            get { return date; }
        }

        public virtual string Time
        {
            get { return time; }
        }

        public override int CompareTo(object other)
        {
            // Valid dates print at a fixed width, so ordinal comparison of the printed forms
            // orders them chronologically.
            return String.CompareOrdinal(ToString(), other == null ? null : other.ToString());
        }

        public override bool Equals(object other)
        {
            return other is IMdoDate && ToString() == other.ToString();
        }

        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }

        public override string ToString()
        {
            return valid ? date + "." + time : (_text ?? "");
        }
    }
}
