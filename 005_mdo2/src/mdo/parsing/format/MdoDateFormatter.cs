/*
 * Converts between IMdoDate values and strings for the parsing layer. formatText applies
 * DatePattern through MdoDateUtil when a pattern is set, and otherwise falls back to the item's
 * ToString. parse trims the input, returns null for null or blank text, and then picks one of two
 * MdoDateUtil parsers according to the VistaDateTolerant flag.
 */
using System;
using System.Globalization;
using veldania.med.mdo.dates;
using veldania.med.garrolor.util;
using veldania.med.mdo;

namespace veldania.med.mdo.parsing.format
{
    /// <summary>
    /// This class is not thread safe and should not be used in a multi-thread 
    /// environment.
    /// </summary>
    public class MdoDateFormatter : AbstractDateFormatter
    {

        #region class implementation

        #region static data
        /// <summary>
        /// This is the non-culture-specific MDO date format.  It's basicaly a 
        /// culture-invariant long date format, or yyyy-mm-dd hh:mm:ss
        /// </summary>
        public static readonly DateTimeFormatInfo FORMAT_INFO = new DateTimeFormatInfo();
        #endregion


        #region instance data
        /// <summary>
        /// The initializer sets this to true, but both constructors reset it to false, so tolerance
        /// stays off until the property is set.
        /// </summary>
        protected bool _vistaDateTolerant = true;
        #endregion

        #endregion

        #region constructors
        public MdoDateFormatter()
        {
            _vistaDateTolerant = false;
        }

        public MdoDateFormatter(string datePattern)
        {
            _vistaDateTolerant = false;

            DatePattern = datePattern;
        }
        #endregion


        #region property setters and accessors
        public virtual bool VistaDateTolerant
        {
            get { return _vistaDateTolerant; }
            set { _vistaDateTolerant = value; }
        }
        #endregion

        #region IFormat member
        public override string formatText(object item)
        {
            if (item == null)
            {
                return null;
            }

            if (_datePattern != null)
            {
                // The cast means that, when a pattern is set, a non-null item that is not an
                // IMdoDate throws InvalidCastException.
                return MdoDateUtil.toDateTimeString((IMdoDate)item, _datePattern);
            }

            return item.ToString();
        }

        public override object parse(string data)
        {
            if (data == null)
            {
                return null;
            }

            // Trimming first means input such as "   " counts as blank and yields null instead of
            // reaching a parser.
            data = data.Trim();

            if (data.Length < 1)
            {
                return null;
            }

            // When true, parsing goes through DateTimeString2MDOTimestamp; otherwise it uses
            // toMdoTimestamp.
            if (_vistaDateTolerant)
            {
                return MdoDateUtil.DateTimeString2MDOTimestamp(data);
            }

            return MdoDateUtil.toMdoTimestamp(data);
        }

        #endregion
    }
}
