/*
 * Converts person names to and from a comma-separated text form: last name, then first name
 * followed by space-separated middle names, then each suffix after its own comma. formatText
 * writes that layout from an IPersonName, and parse reads it back into a PersonName. Formatting a
 * name and parsing the result gives the same parts as long as no part contains a comma and no
 * middle name contains a space.
 */
using System;
using System.Text;
using veldania.med.garrolor.text;
using veldania.med.mdo.person;
using veldania.med.garrolor.util;

namespace veldania.med.mdo.parsing.format
{
    public class DefaultPersonNameFormat : IFormat
    {
        public virtual string formatText(object anObject)
        {
            // Any object that is not an IPersonName, including null, formats as null rather than
            // as empty text.
            if (!(anObject is IPersonName))
            {
                return null;
            }
            IPersonName name = (IPersonName)anObject;
            StringBuilder buff = new StringBuilder();
            // A null last or first name appends nothing; for example, a name with only the first
            // name John formats as ,John.
            buff.Append(trimNullSafe(name.LastName));
            buff.Append(',');
            buff.Append(trimNullSafe(name.FirstName));
            // Middle names and suffixes are trimmed and blank ones skipped; for example, last
            // Smith, first John, middles {Q, empty} and suffix Jr give Smith,John Q,Jr.
            if (name.MiddleNames != null)
            {
                for (int idx = 0; idx < name.MiddleNames.Length; ++idx)
                {
                    if (name.MiddleNames[idx] != null)
                    {
                        string mnam = name.MiddleNames[idx].Trim();
                        if (mnam.Length >= 1)
                        {
                            buff.Append(' ');
                            buff.Append(mnam);
                        }
                    }
                }
            }
            if (name.Suffixes != null)
            {
                for (int idx = 0; idx < name.Suffixes.Length; ++idx)
                {
                    if (name.Suffixes[idx] != null)
                    {
                        string snam = name.Suffixes[idx].Trim();
                        if (snam.Length >= 1)
                        {
                            buff.Append(',');
                            buff.Append(snam);
                        }
                    }
                }
            }
            return buff.ToString();
        }

        public virtual object parse(string data)
        {
            if (data == null)
            {
                return null;
            }

            // Every comma-separated part is trimmed before use; for example, the input " Smith ,
            // John Q , Jr" gives the parts Smith, John Q and Jr.
            string[] props = StringUtils.split(data, ',');
            int idx;
            for (idx = 0; idx < props.Length; idx++)
            {
                props[idx] = props[idx].Trim();
            }

            PersonName result = new PersonName();
            if (props.Length > 0)
            {
                //liberal last name parsing will result in this if branch, but no errors
                result.LastName = props[0];
            }
            else
            {
                result.LastName = "";
            }
            if (props.Length > 1)
            {
                //If "liberal name parsing" I won't return null in names with last names only!!!!

                string[] resultFirstAndMiddleNames = StringUtils.split(props[1], ' ');
                // The second part is split on spaces: the first word becomes the first name and
                // any further words become middle names, so John Q R gives first name John and
                // middles {Q, R}.
                if (resultFirstAndMiddleNames.Length < 1)
                {
                    result.FirstName = props[1];
                }
                else
                {
                    result.FirstName = resultFirstAndMiddleNames[0].Trim();
                    if (resultFirstAndMiddleNames.Length > 1)
                    {
                        result.MiddleNames = new string[resultFirstAndMiddleNames.Length - 1];
                        for (int middleIdx = 0; middleIdx < resultFirstAndMiddleNames.Length - 1; ++middleIdx)
                        {
                            result.MiddleNames[middleIdx] = resultFirstAndMiddleNames[middleIdx + 1].Trim();
                        }
                    }
                }
            }
            else
            {
                // A name with no comma gets an empty first name rather than null.
                result.FirstName = "";
            }
            if (props.Length > 2)
            {
                // Every part after the second is a suffix, kept in the order given.
                result.Suffixes = new string[props.Length - 2];
                for (int suffixIdx = 0; suffixIdx < props.Length - 2; ++suffixIdx)
                {
                    result.Suffixes[suffixIdx] = props[suffixIdx + 2];
                }
            }

            return result;
        }

        /// <summary>
        /// Returns null for null, so the caller's Append adds nothing.
        /// </summary>
        protected static string trimNullSafe(string aString)
        {
            if (aString == null)
            {
                return aString;
            }
            return aString.Trim();
        }
    }
}
