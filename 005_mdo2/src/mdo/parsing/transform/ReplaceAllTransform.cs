using System;

/// <summary>	
/// ReplaceAllTransform is a transformer to change an object's value.
/// </summary>
namespace veldania.med.mdo.parsing.transform
{
	public class ReplaceAllTransform:ITransformable
	{
		virtual public System.String SearchString
		{
			set
			{
				searchString = value;
			}
			
		}
		virtual public System.String NewString
		{
			set
			{
				newString = value;
			}
			
		}
		
		protected System.String searchString;
		protected System.String newString;
		
		/// <summary> replaces every occurrence of the search string in the current value with the new string</summary>
		public System.Object transform(System.Object item)
		{
			if (item == null)
				return item;
			
			// Non-string values come back as their ToString text, and null passes through.
			// SearchString must be set and non-empty, or String.Replace throws.
			return item.ToString().Replace(searchString, newString);
		}
	}
}
