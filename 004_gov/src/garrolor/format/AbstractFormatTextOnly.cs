/*
 * Base for formats that only turn objects into text: subclasses supply formatText, and parse
 * always throws a plain Exception.
 */
using System;

using veldania.med.garrolor.util;
namespace veldania.med.garrolor.format {
	/// <summary>
	/// Summary description for AbstractFormatTextOnly;
	/// </summary>
	public abstract class AbstractFormatTextOnly : IFormat {
		#region IFormat Members

		public abstract string formatText(object anObject);
		public object parse(string data) {
			throw new Exception("The method or operation is not implemented.");
		}

		#endregion
	}
}
