using log4net.ObjectRenderer;
using Antlr.StringTemplate;
using System.IO;

namespace veldania.med.mdo.text
{
    /// <summary>
    /// ST's build in toString leaves lots to be desired - we would like to output
    /// attribute column header and see everything laid out nicely; ST's markupparser
    /// is meant for this, but it seemingly cannot be invoked outside of itself anymore
    /// so we route this from our faux-logger implementation after first checking if debug
    /// mode was applied, in which case we call this render object on it.
    /// </summary>
    public class StringTemplateLogRenderer : IObjectRenderer
    {

        #region IObjectRenderer Members

        public void RenderObject(RendererMap rendererMap, object item, System.IO.TextWriter writer)
        {
            // Null writes nothing. Any other non-template object makes the cast throw.
            if (item == null) return;
            StringTemplate template = (StringTemplate) item;
            // The debug view comes first, then a separator line, then the rendered text, so both
            // appear in the same log entry.
            writer.WriteLine(template.ToDebugString());
            writer.WriteLine("= = = = = = = = = = = = = = = = = = = = = = = =");
            writer.WriteLine(template.ToString());
        }

        #endregion
    }
}
