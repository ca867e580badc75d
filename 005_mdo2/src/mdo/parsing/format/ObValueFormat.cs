using System;
using veldania.med.garrolor.util;
using veldania.med.mdo.text;

/// <summary>	
/// ObValueFormat is an IFormat for handling veldania.med.mdo.text.ObValue objects.
/// </summary>
namespace veldania.med.mdo.parsing.format
{
	
	public class ObValueFormat:IFormat
	{
		/// <summary>
		/// The type of the value that is parsed to BY parse(String text).
		/// </summary>
		/// <returns>gets the valueType we are formatting.
		/// </returns>
		/// <param name="">set the valueType we are formatting to.
		/// </param>
		virtual public System.String ValueType
		{
			get
			{
				return this._valueType;
			}
			
			set
			{
				this._valueType = value;
			}
			
		}
		/// <summary>
		/// The default ValueType is "str".</summary>
		protected System.String _valueType = "str";
		/// <summary>
		/// The format to use if the valueType is "double".</summary>
		/// <returns>gets the DoubleFormat object.
		/// </returns>
		/// <param name="">set the DoubleFormat object.
		/// </param>
		virtual public IFormat DoubleFormat
		{
			get
			{
				return this._doubleFormat;
			}
			
			set
			{
				this._doubleFormat = value;
			}
			
		}
		protected IFormat _doubleFormat;
		
		
		/// <summary> method that takes a bounding client string and converts it to a
		/// domain object.
		/// 
		/// </summary>
		/// <param name="data">
		/// gets passed to the Obs
		/// </param>
		/// <returns> Object
		/// </returns>
		public virtual System.Object parse(System.String data)
		{
			// ValueType is read at each call, so changing it affects only later parses. Data is
			// passed through unchanged, including null.
			return new ObValue(ValueType, data);
		}
		
		/// <summary> Takes a domain object and returns a String for
		/// display
		/// 
		/// </summary>
		/// <param name="anObject">is an Obs
		/// </param>
		/// <returns> a String to display
		/// </returns>
		public virtual System.String formatText(System.Object anObject)
		{
			System.String retStr = null;
			
			if (anObject != null)
			{
				if (anObject is ObValue)
				{
					ObValue obv = (ObValue) anObject;
					
					// Only valid values typed exactly "double" (case-sensitive) are reformatted,
					// and only when DoubleFormat is set. They go through DoubleFormat parse and
					// then format so the display is normalized. All others show their raw Text.
					if (obv.IsValid && ("double".Equals(obv.ValueType)) && DoubleFormat != null)
					{
						retStr = DoubleFormat.formatText(DoubleFormat.parse(obv.Text));
					}
					else
					{
						retStr = ((ObValue) anObject).Text;
					}
				}
				else
				{
					retStr = anObject.ToString();
				}
			}
			// Null input or null Text yields "", so callers never receive null.
			if (retStr == null)
				retStr = "";
			
			return retStr;
		}
	}
}
