/*
 * Formats a DateTime with a pattern, month/day/year by default. It parses text back with
 * DateTime.Parse, which uses the current culture and does not use the pattern.
 */
using System;

using veldania.med.garrolor.util;
namespace veldania.med.garrolor.text {
	/// <summary>
	/// Summary description for DateTimeFormat.
	/// </summary>
	public class DateTimeFormat : IFormat {
		public DateTimeFormat() {
		}
		public DateTimeFormat(string pattern) {
			this.Pattern=pattern;
		}
		#region accessors
		public string Pattern {
			set {_pattern = value; }
		}
		#endregion
		#region implementation
		public virtual string formatText(object item) {
			if (item == null) return "";
			// Null formats as empty text; a non-DateTime item throws InvalidCastException.
			return ((DateTime)item).ToString(_pattern);
		}
		public virtual object parse(string text)  {
			if (text==null) return null;
			return DateTime.Parse(text);
		}
		protected string _pattern="MM/dd/yyyy";
		#endregion
	}
}
