/*
 * Base for formats that only read text: subclasses supply parse, and formatText always throws a
 * plain Exception that names the method.
 */
using System;
using veldania.med.garrolor.util;
namespace veldania.med.garrolor.format {
	/// <summary>
	/// Summary description for AbstractParseOnly;
	/// </summary>
	public abstract class AbstractParseOnly : IFormat{
		public abstract object parse(string data);
		public string formatText(object anObject) {
			throw new Exception("The 'formatText' method is not implemented.");
		}
	}
}
