/*
 * Base for date attribute renderers that holds a format pattern, defaulting to month/day/year with
 * 24-hour time. The two-argument ToString ignores the format name and calls the one-argument
 * version.
 */
using Antlr.StringTemplate;

namespace veldania.med.garrolor.templates
{
	public abstract class AbstractDateRenderer
	{
		#region member vars
		protected string patternText = "MM/dd/yyyy HH:mm:ss";
		#endregion
		#region implementation
		public virtual string Pattern
		{
			get { return this.patternText; }
			set { this.patternText = value; }
		}
        public abstract string ToString(object item);
        public virtual string ToString(object item, string formatName)
        {
            return this.ToString(item);
        }
		#endregion
	} 
}
