using System;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;
using veldania.med.garrolor.text;
using veldania.med.garrolor.util;

/// <summary>	
/// There is a need to remove and transform objects based upon attributes of
/// those objects.  This is the base class for all IFilter and ITransform
/// classes that perform that function.
///   
/// AbstractAllPropMatch is a base class for all Chart Biz Objects
/// </summary>
namespace veldania.med.mdo.parsing.transform
{
	
	/// <summary>
	/// Keys of PropertiesToMatch are property names and values are expected values. A key prefixed
	/// with "@" treats its value as a regular expression. Every pair must match.
	/// </summary>
	public abstract class AbstractAllPropMatch
	{
		/// <summary>property name/expected value pairs </summary>
		/// <returns>the property name/expected value pairs
		/// </returns>
		/// <param name="">set the property name/expected value pairs
		/// </param>
		virtual public System.Collections.IDictionary PropertiesToMatch
		{
			get
			{
				return this.propsToMatch;
			}
			
			set
			{
				this.propsToMatch = value;
			}
			
		}
		protected System.Collections.IDictionary propsToMatch;
		
		/// <summary>
		/// Array elements are joined with no separator, e.g. {"A","B"} gives "AB". Null gives "".
		/// </summary>
		protected virtual System.String getValueString(System.Object valueObject)
		{
			if (valueObject != null)
			{
				if (!(valueObject is System.Object[]))
				{
					return valueObject.ToString();
				}
				else
				{
					System.Object[] objs = (System.Object[]) valueObject;
					System.Text.StringBuilder buf = new System.Text.StringBuilder();
					for (int i = 0; i < objs.Length; i++)
					{
						buf.Append(objs[i].ToString());
					}
					return buf.ToString();
				}
			}
			return "";
		}
		
		/// <summary>Checks an Object to see if the attributes are a match with the
		/// propsToMatch instance variable.
		/// 
		/// The param is a wrapper for an object that will
		/// make it easier to retrieve what we are looking for.
		/// </summary>
		/// <seealso cref="BeanWrapper">
		/// </seealso>
		/// <param name="wrapper">a BeanWrapper object that wraps an object we are testing for a match</param>
		/// <returns>true if there is some kind of match</returns>
		public virtual bool isMatch(veldania.med.garrolor.util.IBeanWrapper wrapper)
		{
			
			// Null or empty criteria, or a null wrapper, count as a match. Keys and values must be
			// strings or the casts throw.
			if (propsToMatch != null && propsToMatch.Count >= 1 && wrapper != null)
			{
				System.Collections.IDictionaryEnumerator keys = propsToMatch.GetEnumerator();
				while (keys.MoveNext())
				{
					if (!isPropertyMatch(wrapper, (System.String) keys.Key, (System.String) keys.Value))
						return false;
				}
			}
			return true;
		}

		/// <summary> checks if the given attribute of an object matches the given value.
		/// 
		/// </summary>
		/// <param name="wrapper">the BeanWrapper object to test
		/// </param>
		/// <param name="propName">the property name to test
		/// </param>
		/// <param name="matchValue">the value the property should have
		/// </param>
		/// <returns> true if the wrapper's bean has a property that equals matchValue
		/// </returns>
		protected virtual bool isPropertyMatch(veldania.med.garrolor.util.IBeanWrapper wrapper, System.String propName, System.String matchValue)
		{
			// A null expected value means the property itself must be null. The "@" is stripped,
			// but no regex is built.
			if (matchValue == null)
			{
				if (isRegexProperty(propName))
					propName = propName.Substring(1);
				return wrapper.getProperty(propName) == null;
			}

            Regex regex = null;
			if (isRegexProperty(propName))
			{
				propName = propName.Substring(1);
                // A new regex is built on each call, case-insensitive with ECMAScript rules.
                // IsMatch succeeds on a match anywhere unless the pattern is anchored.
                regex = new Regex(matchValue, (RegexOptions.IgnoreCase | RegexOptions.ECMAScript));
			}
			
			System.Object val = wrapper.getProperty(propName);
			
			if (regex != null)
			{
				return regex.IsMatch(getValueString(val));
			}
			else
			{
				// Plain values compare case-insensitively as strings, with a null property read as
				// "".
				if (!StringUtils.equivalentNullSafeIgnoreCase(getValueString(val), matchValue))
				{
					return false;
				}
			}
			return true;
		}
		
		protected virtual bool isRegexProperty(System.String prop)
		{
			return prop != null && prop.StartsWith("@");
		}
	}
}
