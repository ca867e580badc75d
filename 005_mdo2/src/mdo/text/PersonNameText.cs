using System;
using veldania.med.garrolor.text;
using veldania.med.mdo.person;
using veldania.med.garrolor.util;
using veldania.med.garrolor.util.collections;

namespace veldania.med.mdo.text
{
    /// <summary> Model a person name by representing:
    /// 1) last name
    /// 2) first name
    /// 3) middle name(s) or initials
    /// </summary>
    /// <version>  I1B - PRODUCTION version - 12-JUL-2001
    /// </version>
    public class PersonNameText : PersonName, IPersonNameText
    {
        protected string _text;
        /// <summary>
        /// Starts true, so a name from the default constructor counts as parsed even though no
        /// fields are set.
        /// </summary>
        protected bool valid = true;

        /// <summary>
        /// Default constructor
        /// </summary>
        public PersonNameText()
            : base()
        {
        }

        /// <summary>
        /// 2004/12/10 - hook to introduce requirement that data
        /// does not have to be perfect.  in effect, you can
        /// merely send in whatever string you got back from vista
        /// and if we can require space in our hardware then we
        /// will do our best to derive something useful from it.
        /// </summary>
        public PersonNameText(string fullNameString)
            : this()
        {
            // Goes through the Text setter. An unparseable string is kept as-is, and the name is
            // marked invalid.
            this.Text = fullNameString;
        }

        /// <summary> Constructor with just <code>lastName</code> and
        /// <code>firstName</code>.</summary>
        public PersonNameText(String lastName, String firstName)
            : base(lastName, firstName)
        {
            this.valid = true;
        }

        /// <summary> Constructor with arrays of prefixes, middle names, and suffixes.</summary>
        public PersonNameText(System.String[] prefixes, System.String firstName, System.String[] middleNames, System.String lastName, System.String[] suffixes)
            : base(prefixes, firstName, middleNames, lastName, suffixes)
        {
            this.valid = true;
        }

        /// <summary> Compares according to the fields as were set by parsing dataModel or all fields that may
        /// have been set when this object invoked in a "normal" black box manner.
        /// 
        /// * Factor 0 -- Valid state, if both parsed and non-parsed objects are being compared,
        /// then the parsed object "wins"
        /// * Factor 1 -- Last Name
        /// * Factor 2 -- Suffixes, in order right to left
        /// * Factor 3 -- First Name
        /// * Factor 4 -- Middle Names, in order left to right
        /// * Factor 5 -- Prefixes, in order right to left
        /// * Factor 6 -- "Text" field
        /// 
        /// </summary>
        public virtual int CompareTo(Object other)
        {
            // Anything that is not an IPersonNameText, null included, makes this name compare
            // lower.
            if (!(other is IPersonNameText))
            {
                return - 1;
            }

            IPersonNameText otherName = (IPersonNameText) other;

            // A parsed name sorts after an unparsed one, whichever side it is on.
            if (IsValid != otherName.IsValid)
            {
                return (valid) ? 1 : - 1;
            }
            // Two unparsed names compare by raw text, with null read as blank.
            if (!valid)
            {
                return StringUtils.getStringOrBlank(_text).CompareTo(StringUtils.getStringOrBlank(otherName.Text));
            }

            // Parsed names compare by last name, then suffixes, first name, middle names and
            // prefixes. The raw text is not consulted.
            int compareValue = BeanUtil.compareNullSafe(this.LastName, otherName.LastName);
            if (compareValue != 0)
            {
                return compareValue;
            }
            compareValue = ArrayUtils.compareArrays(this.Suffixes, otherName.Suffixes);
            if (compareValue != 0)
            {
                return compareValue;
            }
            compareValue = BeanUtil.compareNullSafe(this.FirstName, otherName.FirstName);
            if (compareValue != 0)
            {
                return compareValue;
            }
            compareValue = ArrayUtils.compareArrays(this.MiddleNames, otherName.MiddleNames);
            if (compareValue != 0)
            {
                return compareValue;
            }
            return ArrayUtils.compareArrays(this.Prefixes, otherName.Prefixes);
        }

        /// <summary> Return true if <code>other</code> is an <code>I2B_PersonName</code> and
        /// all fields are exactly equal.</summary>
        public  override bool Equals(System.Object other)
        {
            if (!(other is IPersonNameText))
            {
                return false;
            }
            
            IPersonNameText otherName = (IPersonNameText) other;

            // A parsed and an unparsed name are never equal, even if their text matches.
            if (IsValid != otherName.IsValid)
            {
                return false;
            }
            if (valid)
            {
                return base.Equals(other);
            }
            
            return StringUtils.getStringOrBlank(_text).Equals(StringUtils.getStringOrBlank(otherName.Text));
        }

        public override int GetHashCode()
        {
            // Follows the same split as Equals: base fields when parsed, raw text otherwise, so
            // equal names hash equal.
            if (valid)
            {
                return base.GetHashCode();
            } 
            else{
                return BeanUtil.hashCodeNullSafe(_text);
            }
        }

        /// <summary>
        /// Indicates to caller whether object has been populated
        /// from a name string in the correct format.
        /// </summary>
        public virtual bool IsValid
        {
            get
            {
                return valid;
            }
        }

        /// <summary> Reads a 'Last,First' name string.
        /// </summary>
        protected virtual bool parseNameString(String aName)
        {
            // Needs a comma and a split into exactly two parts. "Doe, John" gives last "Doe" and
            // first "John". Prefixes, middle names and suffixes are left as they were.
            if (aName == null || aName.Length < 1)
            {
                return false;
            }
            aName = aName.Trim();
            if (aName.IndexOf((char) ',') < 0)
            {
                return false;
            }
            String [] pair = StringUtils.split(aName, ',');
            if (pair.Length != 2)
            {
                return false;
            }
            lastName = pair[0].Trim();
            firstName = ((String) pair[1]).Trim();
            return true;
        }

        override public String ToString()
        {
            // Mirrors the Text getter, except that null raw text is rendered as "".
            if (valid)
            {
                return base.ToString();
            }
            else if (_text != null)
            {
                return _text;
            } 
            else
            {
                return "";
            }
        }
        
        /// <summary>
        /// Returns the given name in 'Last, First' format or 'Text' 'as is'
        /// if there are problems parsing.
        /// </summary>
        public virtual string Text
        {
            get
            {
                // A parsed name is rebuilt from its fields through base ToString, so the original
                // spacing of the input is not kept.
                if (valid)
                {
                    return base.ToString();
                }
                else
                {
                    return _text;
                }
            }
            set
            {
                // On success, _text is not updated, and the parsed fields replace only last and
                // first name.
                if(parseNameString(value))
                {
                    valid = true;
                    return;
                }
                // On failure, the input is kept verbatim, null included, and fields from any
                // earlier successful parse remain.
                valid = false;
                _text = value;
            }
        }
    }
}
