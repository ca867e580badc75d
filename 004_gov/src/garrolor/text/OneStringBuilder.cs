using System;
using System.Text;
using veldania.med.garrolor.util;

namespace veldania.med.garrolor.text 
{
	/// <summary>
	/// Generic String Builder that is loaded with a preset string.
	/// </summary>
	public class OneStringBuilder : IStringBuilder
	{
		/// <summary>
		/// Both buildString overloads append this value. Assigning null appends nothing rather than
		/// failing.
		/// </summary>
		protected string aString = "";

		public OneStringBuilder () 
		{
		}
		
		public OneStringBuilder(string str)
		{
			this.BaseString = str;
		}
		
		public virtual void buildString(StringBuilder str)
		{
			str.Append(this.aString);
		}  

		/// <summary>
		/// Convienence method not used in this implementation
		/// </summary>
		/// <param name="str"></param>
		/// <param name="parms"></param>
		public virtual void buildString(StringBuilder str, object[] parms)
		{
			// The parameters are ignored, so the output matches the one-argument overload.
			str.Append(this.aString);
		} 
		
		public virtual string BaseString
		{
			get
			{ 
				return aString; 
			}
			set
			{
				aString = value;
			}
		}
	}
}
