using System;

namespace veldania.med.mdo.text
{
    /// <summary> Base class backing "Like" field hierarchy. These extend  <code>Field</code> via <code>Comparable</code> and present
    /// no accomodation for <i>Input Size</i> as do those of <code>Field</code>.
    /// 
    /// E.G
    /// 
    /// <blockquote><pre>
    /// HDD_NAME hdName = . . . ;
    /// String hdNameDisplay = hdName.getDisplay();
    /// </pre></blockquote>
    /// 
    /// </summary>
    /// <version>  I1B - PRODUCTION version - 12-JUL-2001
    /// </version>
    public class MutableTextSource : AbstractTextField
    {
        // converted from I2B to I3B Strings to MVD
        public MutableTextSource()
            : base()
        {
        }

        /// <summary>Convenience constructor to set field contents from our stuff</summary>
        public MutableTextSource(System.String text)
        {
            // Assigns through the Text property, so whatever an override of Text does with the
            // value also runs here.
            Text = text;
        }
	}
}
