/*
 * Wraps text in a MutableTextSource on parse and reads Text back from any ITextField on format.
 * Null formats as empty text and parses to an empty source.
 */
using veldania.med.garrolor.util;
using veldania.med.garrolor.text;
using veldania.med.mdo.text;

namespace veldania.med.mdo.parsing.format
{
    /// <summary>Formats objects to and from the text version of itself.
    /// </summary>
    public class MutableTextSourceFormat : IFormat
    {
        public MutableTextSourceFormat()
        {
        }
        public string formatText(object item)
        {
            if (item == null)
            {
                return "";
            }
            // Any ITextField is accepted here, not only a MutableTextSource.
            ITextField rmts = (ITextField)item;
            return rmts.Text;
        }

        public object parse(string text)
        {
            if (text == null)
            {
                text = "";
            }
            return new MutableTextSource(text);
        }
    }
}
