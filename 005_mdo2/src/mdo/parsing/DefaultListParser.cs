/*
 * A concrete AbstractListParser that adds nothing, so it can be created and configured directly.
 */
using veldania.med.garrolor.format;
namespace veldania.med.mdo.parsing
{
    public class DefaultListParser : AbstractListParser
    {
        public DefaultListParser()
        {
        }
    }
}
