/*
 * Converts between text and DoubleText, handing the numeric formatting to a replaceable IFormat
 * that defaults to DoubleFormat.
 */
using System;
using System.Text;
using veldania.med.garrolor.util;
using veldania.med.garrolor.text;
using veldania.med.mdo.text;

namespace veldania.med.mdo.parsing.format
{
    /// <summary>Formats objects to and from the text version of itself.
    /// </summary>
    public class DoubleTextFormat : IFormat
    {
        protected IFormat _doubleFormat;

        public DoubleTextFormat()
        {
        }
        public DoubleTextFormat(IFormat dblFormat)
        {
            DoubleFormat = dblFormat;
        }

        public virtual IFormat DoubleFormat
        {
            get
            {
                // The default is created on first read, so assigning null restores a default
                // DoubleFormat on the next access.
                if (_doubleFormat == null)
                {
                    _doubleFormat = new DoubleFormat();
                }
                return _doubleFormat;
            }
            set
            {
                _doubleFormat = value;
            }
        }

        public virtual string formatText(object item)
        {
            StringBuilder buff = new StringBuilder();
            if (item == null)
            {
                // A null item formats as zero through the same number format, unlike
                // IntegerTextFormat, which returns empty text for null.
                processZero(buff);
            }
            else
            {
                IDoubleText fdItem = (IDoubleText)item;
                if (fdItem.IsValid)
                {
                    buff.Append(DoubleFormat.formatText(fdItem.Double));
                }
                else
                {
                    // Invalid values are written with the item's own ToString rather than the
                    // number format.
                    buff.Append(fdItem.ToString());
                }
            }
            return buff.ToString();
        }

        public virtual object parse(string data)
        {
            if (data == null)
            {
                return null;
            }
            // parse only wraps the text and leaves it to DoubleText to decide whether it is a
            // valid number.
            return new DoubleText(data);
        }
        protected virtual void processZero(StringBuilder str)
        {
            str.Append(DoubleFormat.formatText(0.0));
        }
    }
}
