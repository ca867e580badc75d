/*
 * Converts between text and IntegerText. Valid values format as their integer, invalid ones as
 * their original text, and null as empty text.
 */
using veldania.med.garrolor.util;
using veldania.med.garrolor.text;
using veldania.med.mdo.text;

namespace veldania.med.mdo.parsing.format
{
    /// <summary>Formats objects to and from the text version of itself.
    /// </summary>
    public class IntegerTextFormat : IFormat
    {
        public IntegerTextFormat()
        {
        }

        public virtual string formatText(object item)
        {
            if (item == null)
            {
                return "";
            }
            IIntegerText intText = (IIntegerText)item;
            if (intText.IsValid)
            {
                return "" + intText.Integer;
            }
            return intText.Text;
        }

        public virtual object parse(string text)
        {
            if (text == null)
            {
                // parse turns null into empty text, so it never returns null.
                text = "";
            }
            return new IntegerText(text);
        }
    }
}
