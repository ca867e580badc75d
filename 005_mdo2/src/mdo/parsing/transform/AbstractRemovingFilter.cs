using System;
using System.Reflection;
using veldania.med.garrolor.text;

/// <summary>	
/// There is a need to remove and transform objects based upon attributes of
/// those objects.  This is the base class for all IFilter and ITransform
/// classes that perform that function.
///   
/// AbstractRemovingFilter is a base class for all Chart Biz Objects
/// </summary>
namespace veldania.med.mdo.parsing.transform
{
	
	public abstract class AbstractRemovingFilter
	{
		virtual public System.String[] PropertiesToMatch
		{
			set
			{
				// Each entry is "name" or "name@N". N caps the compared value at N characters, and
				// -1 means no cap, e.g. "Site@3" gives name "Site" and length 3. Both arrays are
				// rebuilt together so indexes stay aligned.
				_lengths = new int[value.Length];
				_propsToMatch = new System.String[value.Length];
				for (int i = 0; i < value.Length; i++)
				{
					_propsToMatch[i] = value[i];
					int k = value[i].IndexOf((System.Char) '@');
					
					if (k < 0)
					{
						_lengths[i] = - 1;
					}
					else
					{
						// Throws FormatException if the text after "@" is not an integer.
						_lengths[i] = System.Int32.Parse(value[i].Substring(k + 1));
						_propsToMatch[i] = value[i].Substring(0, (k) - (0));
					}
				}
			}
			
		}
		/// <param name="">true if will be doing site matching too
		/// </param>
		/// <returns>true if will be doing site matching too
		/// </returns>
		virtual public bool IsSiteMatching
		{
			get
			{
				return _siteMatching;
			}
			
			set
			{
				_siteMatching = value;
			}
			
		}
		protected int[] _lengths;
		protected System.String[] _propsToMatch;
		protected bool _siteMatching = true;

		protected static readonly object[] EMPTY_PARAMS = new object[0];
		
		
		protected virtual System.Reflection.PropertyInfo getPropertyMethod(System.String propName, System.Reflection.PropertyInfo[] methods)
		{
			// Property names are matched case-insensitively. An unknown name throws.
			System.String propName2 = propName.ToLower();
			for (int i = 0; i < methods.Length; i++)
			{
				if (propName2.Equals(methods[i].Name.ToLower()))
				{
					return methods[i];
				}
			}
			throw new System.Exception("method '" + propName2 + "' not found in object");
		}
		
		protected virtual System.Reflection.PropertyInfo[] getPropertyMethods(System.Object baseObject)
		{
			// The result lines up with _propsToMatch, so entry i pairs with _lengths[i].
			System.Reflection.PropertyInfo[] retMethods = new System.Reflection.PropertyInfo[_propsToMatch.Length];
			System.Reflection.PropertyInfo[] boMethods = baseObject.GetType().GetProperties();
			for (int i = 0; i < _propsToMatch.Length; i++)
			{
				retMethods[i] = getPropertyMethod(_propsToMatch[i], boMethods);
			}
			return retMethods;
		}
		
		protected virtual System.String getValueOrBlank(System.Object anObject, System.Reflection.PropertyInfo method, int length)
		{
			System.Object in_Renamed = method.GetValue(anObject, null);
			
			if (in_Renamed == null)
			{
				return "";
			}
			
			// Trimming happens before truncation, e.g. "  ABCD " with length 3 gives "ABC". A
			// length of 0 or -1 leaves the value whole.
			System.String val = in_Renamed.ToString().Trim();
			if (length > 0 && val.Length > length)
			{
				return val.Substring(0, (length) - (0));
			}
			
			return val;
		}
	}
}
