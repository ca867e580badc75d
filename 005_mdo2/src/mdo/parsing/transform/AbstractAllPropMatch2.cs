using System;
using System.Collections;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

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
	/// Matches objects of TargetType against name/value criteria. memberGetters, regexes and values
	/// are parallel arrays with one slot per criterion, all filled by setPropsToMatch.
	/// </summary>
	public abstract class AbstractAllPropMatch2
	{
        virtual public System.Type TargetType
        {
            get
            {
                return targetType;
            }

            set
            {
                this.targetType = value;
            }
        }

        /// <summary>
        /// Public properties are tried before public methods, both by case-insensitive name, and
        /// the first match wins. An unknown name ends in an ArgumentException.
        /// </summary>
        protected virtual IMemberGetter getGetter(string propName)
        {
            PropertyInfo property = GetProperty(propName);
            if (property != null)
                return new PropertyInfoGetter(property);

            MethodInfo method = GetMethod(propName);
            if (method != null)
                return new MethodInfoGetter(method);

            throw new ArgumentException("property '" + propName + "' not found");

        }

        protected virtual PropertyInfo GetProperty(string propName)
        {
            PropertyInfo[] properties = targetType.GetProperties();

            // Both sides are lower-cased, so "facility" finds a property named Facility.
            String propName2 = propName.ToLower();

            if (properties != null)
            {
                for (int i = 0; i < properties.Length; i++)
                {
                    if (propName2.Equals(properties[i].Name.ToLower()))
                        return properties[i];
                }
            }

            return null;
        }

        protected virtual MethodInfo GetMethod(string propName)
        {
            String propName2 = propName.ToLower();

            MethodInfo[] methods = this.targetType.GetMethods();
            for (int i = 0; i < methods.Length; i++)
            {
                if (propName2.Equals(methods[i].Name.ToLower()))
                    return methods[i];
            }
            // Throws rather than returning null when no public method has the name.
            throw new ArgumentException("property '" + propName + "' not valid");
        }

        protected static readonly object[] EMPTY_PARAMS = new object[] { };

        protected virtual string getValueString(object valueObject)
        {
            if (valueObject != null)
            {
                // Array elements are joined with no separator: {"ab", "c"} gives "abc".
                if (valueObject.GetType().IsArray)
                {
                    Array objs = (Array)valueObject;
                    StringBuilder buf = new StringBuilder();
                    for (int i = 0; i < objs.Length; i++)
                    {
                        buf.Append(objs.GetValue(i).ToString());
                    }
                    return buf.ToString();
                }
                else
                {
                    return valueObject.ToString();
                }
            }
            // A null value compares as an empty string.
            return "";
        }

		/// <summary>Checks an Object to see if the attributes are a match with the
		/// properties set by setPropsToMatch.
		/// </summary>
		/// <param name="item">the object we are testing for a match</param>
		/// <returns>true if there is some kind of match</returns>
		protected virtual bool isMatch(Object item)
		{

            // A null item counts as a match. Every criterion must match, and the first mismatch
            // ends the loop. setPropsToMatch must have run first.
            if (item != null)
            {
                for (int i = 0; i < memberGetters.Length; i++)
                {
                    if (!isPropertyMatch(memberGetters[i].getData(item), regexes[i], values[i]))
                        return false;
                }
            }

			return true;
		}

		/// <summary> checks if the given property value matches the given value.
		///
		/// </summary>
		/// <param name="property">the property value to test
		/// </param>
		/// <param name="regex">the expression to match against, or null
		/// </param>
		/// <param name="matchValue">the value the property should have
		/// </param>
		/// <returns> true if the property value equals or matches matchValue
		/// </returns>
        protected virtual bool isPropertyMatch(Object property, Regex regex, string matchValue)
        {
            // A null expected value matches only a null property value.
            if (matchValue == null)
            {
                return property == null;
            }

            if (property == null)
            {
                return false;
            }

            // A regex, when present, replaces the equality test. matchValue then only guards the
            // null case above.
            if (regex != null)
            {
                return regex.IsMatch(getValueString(property));
            }

            if (!veldania.med.garrolor.text.StringUtils.equivalentNullSafeIgnoreCase(getValueString(property), matchValue))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Each call replaces all earlier criteria. Slot order follows the dictionary's enumeration
        /// order.
        /// </summary>
        protected virtual void setPropsToMatch(IDictionary dic)
        {
            if (dic == null || dic.Count < 1)
                throw new ArgumentException("property map is null or empty");

            // TargetType must be set first, because names are resolved against it here.
            if (this.targetType == null)
                throw new System.ArgumentException("the target class property is null");

            memberGetters = new IMemberGetter[dic.Count];

            regexes = new Regex[dic.Count];

            this.values = new string[dic.Count];
            IDictionaryEnumerator en = dic.GetEnumerator();
            int i = 0;
            while (en.MoveNext())
            {
                string propName = en.Key.ToString();
                // A key that starts with "@" marks its value as a regular expression, and the "@"
                // is stripped before the name lookup. A null or empty value leaves no regex, so
                // that slot falls back to equality or null matching.
                if (propName.StartsWith("@"))
                {
                    if (en.Value != null
                        && en.Value.ToString().Length > 0)
                    {

                        // ECMAScript may be combined only with IgnoreCase and Multiline. Adding
                        // any other option makes this constructor throw.
                        regexes[i] = new Regex(en.Value.ToString(),
                                ( RegexOptions.IgnoreCase
                                | RegexOptions.ECMAScript));
                    }


                    propName = propName.Substring(1);
                }

                memberGetters[i] = getGetter(propName);

                // A null value stays null in values, so that criterion matches only null
                // properties.
                if (en.Value != null)
                {
                    values[i] = en.Value.ToString();
                }

                i++;
            }
        }

        protected System.Text.RegularExpressions.Regex[] regexes;
        protected IMemberGetter[] memberGetters;
        protected String[] values;

        protected System.Type targetType = null;
	}
}
