/*
 * Keeps person names as PersonNameText. parse wraps the raw string without splitting it, and
 * formatText uses the comma layout only for valid names, falling back to the stored text
 * otherwise.
 */
using veldania.med.mdo.person;
using veldania.med.garrolor.util;
using veldania.med.garrolor.text;
using veldania.med.mdo.text;

namespace veldania.med.mdo.parsing.format
{
    /// <summary>Formats objects to and from the text version of itself.
    /// </summary>
    public class DefaultPersonNameTextFormat : DefaultPersonNameFormat
    {
        public DefaultPersonNameTextFormat()
        {
        }

        public override string formatText(object item)
        {
            if (!(item is IPersonNameText))
            {
                // Items that are not IPersonNameText go to the base formatter, which returns null
                // for anything that is not an IPersonName.
                return base.formatText(item);
            }
            IPersonNameText pnText = (IPersonNameText)item;
            if (pnText.IsValid)
            {
                return base.formatText(item);
            }
            return pnText.Text;
        }

        public override object parse(string data)
        {
            if (data == null)
            {
                return null;
            }
            return new PersonNameText(data);
        }
    }
}
