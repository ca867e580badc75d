using System;
using veldania.med.garrolor.util;
using veldania.med.mdo.text;

/// <summary> formats RxNumberText objects
/// 
/// </summary>
namespace veldania.med.mdo.parsing.format
{
	
	public class RxNumberTextFormat:IFormat
	{
		/// <summary> returns Text from RxNumberText object</summary>
		/// <param name="item">the object to format
		/// </param>
		/// <returns> the formatted object
		/// </returns>
		/// <exception cref="InvalidCastException">if the Obj is not a RxNumberText
		/// </exception>
		public System.String formatText(System.Object item)
		{
			if (item == null)
			{
				return "";
			}
			
			// Any non-null item that is not an RxNumberText throws InvalidCastException.
			RxNumberText fval = (RxNumberText) item;
			
			return fval.Text;
		}
		
		/// <summary>Convert the data into a MDO domain object, or into
		/// something wrapped around the text data.
		/// </summary>
		/// <param name="data">Text data to be converted into a DomainObject
		/// </param>
		/// <returns> a Formatted text-wrapped Object
		/// </returns>
		public System.Object parse(System.String data)
		{
			// Null stays null rather than being wrapped, so formatText(parse(null)) gives "".
			if (data == null)
			{
				return null;
			}
			
			return new RxNumberText(data);
		}
	}
}
