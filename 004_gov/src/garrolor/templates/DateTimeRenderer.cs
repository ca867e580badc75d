/*
 * Renders DateTime template attributes with the stored pattern, or with a pattern given to the
 * constructor.
 */
using System;
using Antlr.StringTemplate;

namespace veldania.med.garrolor.templates
{
    public class DateTimeRenderer : AbstractDateRenderer, IAttributeRenderer
    {
        public DateTimeRenderer() : base() { }
        public DateTimeRenderer(string aPattern) : this() { 
            this.patternText = aPattern; 
        }

		public override string ToString(object item)
		{
            // A null pattern is reset to the default before use. A null item gives an empty
            // string, and a non-DateTime item throws InvalidCastException.
            if (this.patternText == null)
            {
                this.patternText = "MM/dd/yyyy HH:mm:ss";
            }
            if (item == null) { return ""; }
            return ((DateTime)item).ToString(patternText); 
		}
	} 
}
