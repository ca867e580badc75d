using System;
using veldania.med.mdo.text;

namespace veldania.med.mdo.parsing.format
{
    /// <summary>
	/// Title: BoolFormatter
	/// 
	/// Description: Parses data to be of type Boolean, and converts back.
	/// 
	/// @version 3.0
	/// </summary>
	public class BoolFormatter : AbstractBoolFormatter
	{
		/// <summary>
		/// Default constructor, results in <c>parse</c>
		/// method never returning null.
		/// </summary>
		public BoolFormatter()
            : base()
		{
		}
		
		
		/// <summary>
		/// Allows specification fo <c>default</c> to return if parse
		/// is requested to perform on insane data.
		/// </summary>
		public BoolFormatter(bool defaultBool)
		{
			Default = defaultBool;
		}
		
		/// <summary>
		/// Parses <c>data</c> into a <c>Boolean</c> object.
		/// </summary>
		/// <param> data - String to be parsed
		/// </param>
		/// <returns> Boolean - null if cannot be parsed, unless
		/// setDefault called with not null value.
		/// </returns>
		
		public override object parse(System.String data)
		{
			if (data == null)
			{
				if (_defaultSet)
				{
					return _defaultBool;
				}
				
				return null;
			}

            // Only the first character decides after lower-casing and trimming. "  TRUE ", "t" and
            // "tx" all give true, and "F" gives false.
            data = data.ToLower().Trim();

            if (data.Length > 0)
			{
				if ("t".Equals(data.Substring(0, (1) - (0))))
				{
					return true;
				}
				
				if ("f".Equals(data.Substring(0, (1) - (0))))
				{
					return false;
				}
			}
			
			// Empty, blank or unrecognised text, such as "yes" or "1", falls back to the default
			// if one was set, and to null otherwise.
			if (_defaultSet)
			{
				return _defaultBool;
			}
			
			return null;
		}
		
		
		/// <summary>
		/// Parses a <c>Boolean</c> object into <code>String</code>
		/// </summary>
		/// <param> item - Object to be converted into String
		/// </param>
		/// <returns> string value that device uses for defining Boolean.toString()
		/// </returns>
		
		public override System.String formatText(System.Object item)
		{
			// A null or non-Boolean argument makes the unboxing cast throw. The catch turns that
			// into a null result. A Boolean gives "True" or "False".
			try
			{
				return ((System.Boolean) item).ToString();
			}
			catch
			{
				// catch exception and return null as it should.
			}
			
			return null;
		}
	}
}
