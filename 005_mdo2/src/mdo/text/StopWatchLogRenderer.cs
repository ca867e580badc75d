/*
 * Lets log4net render a logged StopWatch as its prettyPrint text, written as one line.
 */
using log4net.ObjectRenderer;
using System.IO;
using veldania.med.garrolor.util.metrics;

namespace veldania.med.mdo.text
{
    /// <summary>
    /// Pretty-prints a stop watch to the log.
    /// </summary>
    public class StopWatchLogRenderer : IObjectRenderer
    {
        #region IObjectRenderer Members

        public void RenderObject(RendererMap rendererMap, object obj, System.IO.TextWriter writer)
        {            
            // The cast has no type check, so an object of another type throws
            // InvalidCastException.
            writer.WriteLine(((StopWatch)obj).prettyPrint());
        }

        #endregion
    }
}
