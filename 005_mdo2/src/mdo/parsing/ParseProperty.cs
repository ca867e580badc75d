using System;
using veldania.med.garrolor.util;

/// <summary>	
/// ParseProperty is a property by which an Object will be parsed.
/// </summary>
namespace veldania.med.mdo.parsing
{
	
	/// <summary>
	/// Pairs a property name with the IFormat used for its text. Both stay null until set.
	/// </summary>
	public class ParseProperty : IParseProperty
	{
		public IFormat Format
		{
			get
			{
				return this.format;
			}
			
			set
			{
				this.format = value;
			}
			
		}
		public System.String PropertyName
		{
			get
			{
				return propName;
			}
			
			set
			{
				propName = value;
			}
			
		}
		protected System.String propName;
		protected IFormat format;
	}
}
