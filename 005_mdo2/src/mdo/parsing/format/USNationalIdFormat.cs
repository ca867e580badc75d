using System;
using System.Text;
using System.Text.RegularExpressions;
using veldania.med.garrolor.text;
using veldania.med.garrolor.util;

/// <summary> Formats national ids in US standard ways.  Will parse sensitive ids such as "*SENSITIVE*"
/// with the appropriate setters.
/// 
/// </summary>
namespace veldania.med.mdo.parsing.format
{
	
	/// <summary>
	/// Formats and parses US national ids. parse strips the dashes from ddd-dd-dddd text.
	/// formatText puts them back and can mask all but the last four characters.
	/// </summary>
	public class USNationalIdFormat:IFormat, INationalIdValidator
	{
		/// <summary> Publically test if a string is a properly formatted US SSN</summary>
		/// <param name="text">text to test
		/// </param>
		/// <returns> true if there is an SSN format match
		/// </returns>
		protected static System.Boolean isFormattableNumber(System.String text)
		{
			// Null text, text shorter than 9 characters, and text StringUtils.isNumeric rejects
			// are not formattable. Longer numbers pass, and formatText then shows only the first
			// nine characters.
			if (text == null)
				return false;
			if (text.Length < 9)
				return false;
			return StringUtils.isNumeric(text);
		}

        protected static System.Text.RegularExpressions.Regex getSsnRegex() {
            // Anchored, so the whole text must be exactly ddd-dd-dddd. parse trims first, so
            // surrounding whitespace does not stop a match. A new Regex is built on each call.
            return (new System.Text.RegularExpressions.Regex("^\\d{3}-\\d{2}-\\d{4}$",
                        System.Text.RegularExpressions.RegexOptions.Singleline));
        }

        protected static System.Text.RegularExpressions.Regex getSensitiveRegex() {
            // Matches any text that contains "sensitive" in any case, such as "*SENSITIVE*".
            // Singleline lets the dots span line breaks.
            return ( new System.Text.RegularExpressions.Regex(".*sensitive.*",
                        (System.Text.RegularExpressions.RegexOptions.Singleline | System.Text.RegularExpressions.RegexOptions.IgnoreCase)));
        }
		
		/// <summary> to tell the formatter to display only the last four characters of the SSN</summary>
		/// <param name="">onlyLast4th true to only format the last four
		/// </param>
		public bool OnlyLast4
		{
			// Write-only; formatText reads the field directly.
			set
			{
				this._onlyLast4 = value;
			}
			
		}
		/// <summary>to set the text to use when formatting a sensitive id</summary>
		/// <param name="">message
		/// </param>
		public System.String SensitiveMessage
		{
			set
			{
				// A null message makes formatText return null for sensitive ids.
				this._sensitiveMessage = value;
			}

		}

		protected bool _onlyLast4 = false;
		protected System.String _sensitiveMessage = "*SENSITIVE*";
		
		/// <summary> default constructor
		/// 
		/// </summary>
		public USNationalIdFormat()
		{
		}
		
		/// <summary>constructor </summary>
		/// <param name="onlyLastFour">to tell the formatter to display only the last four characters of the SSN
		/// </param>
		public USNationalIdFormat(bool onlyLastFour):this()
		{
			OnlyLast4 = onlyLastFour;
		}
		
		/// <summary> constructor
		/// 
		/// </summary>
		/// <param name="message">set the text to use when formatting a sensitive id
		/// </param>
		public USNationalIdFormat(System.String message):this()
		{
			SensitiveMessage = message;
		}
		
		/// <summary> constructor</summary>
		/// <param name="message">set the text to use when formatting a sensitive id
		/// </param>
		/// <param name="onlyLastFour">to tell the formatter to display only the last four characters of the SSN
		/// </param>
		public USNationalIdFormat(System.String message, bool onlyLastFour):this(message)
		{
			OnlyLast4 = onlyLastFour;
		}
		
		/// <summary> parses the given string for an SSN and returns the domain object corresponding
		/// with the string.  If the string is a properly formatted SSN and US national id is
		/// returned. The dashes are discarded.
		/// 
		/// The form for the string is XXX-XX-XXXX.
		/// 
		/// </summary>
		/// <param name="text">the text to parse
		/// </param>
		/// <returns> this minimal implementation returns a DefaultNationalId object.
		/// </returns>
		/// <seealso cref="DefaultNationalId">
		/// </seealso>
		public virtual System.Object parse(System.String text)
		{
			// Null input gives an id with empty raw text rather than null.
			if (text == null)
			{
				return new DefaultNationalId("");
			}

            string formattedText = text.Trim();
            if (getSsnRegex().IsMatch(formattedText))
            {
				StringBuilder buf = new StringBuilder();
                // The offsets skip the dashes at indexes 3 and 6, so "123-45-6789" becomes
                // "123456789".
                buf.Append(formattedText.Substring(0, 3));
                buf.Append(formattedText.Substring(4, 2));
                buf.Append(formattedText.Substring(7, 4));
				
				// is a "standard" SSN
				return new DefaultNationalId(buf.ToString());
			}
            else
            {
                DefaultNationalId item = new DefaultNationalId(formattedText);
                // Text that is not an SSN keeps its trimmed form and can only be flagged sensitive
                // here. A matching SSN never gets the flag.
                if (getSensitiveRegex().IsMatch(formattedText))
                {
                    item.IsSensitive = true;
                }
				return item;
			}
		}
		
		/// <summary> Returns the "formatted" form of the national id.  For US standard IDs (SSNs) that
		/// means the ddd-dd-dddd form.  Sensitive ids (e.g. index entries with the *SENSITIVE*
		/// value) will be formatted with the text specified by _sensitiveMessage.
		/// 
		/// </summary>
		/// <param name="item">the object to format
		/// </param>
		/// <returns> the formatted object
		/// </returns>
		public virtual System.String formatText(System.Object item)
		{
			// Null items and items that are not an INationalId both give an empty string.
			if (!(item is INationalId))
			{
				return "";
			}
			
			INationalId id = (INationalId) item;
			
			// This check comes before the sensitive flag, so an id with no raw text shows "(no
			// SSN)" even when it is flagged sensitive.
			if (id.RawNationalId == null)
			{
				return "(no SSN)";
			}
			
			// handle site sensitive patients
			if (id.IsSensitive)
			{
				// This returns before any digits are read, so a sensitive id never shows its
				// number, masked or not.
				return _sensitiveMessage;
			}
			
			System.String nid = id.RawNationalId.Trim();
			
			StringBuilder buf = new StringBuilder();
			
			// Example: "123456789" gives "123-45-6789", or "***-**-6789" when OnlyLast4 is set.
			if (isFormattableNumber(nid))
			{
				// handle first three digits
				if (_onlyLast4)
				{
					buf.Append("***");
				}
				else
				{
					buf.Append(nid.Substring(0, (3) - (0)));
				}
				
				buf.Append('-');
				
				// now the two middle digits
				if (_onlyLast4)
				{
					buf.Append("**");
				}
				else
				{
					buf.Append(nid.Substring(3, (5) - (3)));
				}
				
				buf.Append('-');
				
				// finally the last 4
				buf.Append(nid.Substring(5, 4));
			}
			else
			{
				// handle non-SSN "national ids"
				if (_onlyLast4)
				{
					// Short ids are left-padded with spaces to four characters before the last
					// four are taken, so "AB" gives "***-**-  AB".
					while (nid.Length < 4)
					{
						nid = " " + nid;
					}
					buf.Append("***-**-");
					buf.Append(nid.Substring(nid.Length - 4));
				}
				else
				{
					buf.Append(nid);
				}
			}
			
			return (buf.ToString());
		}

		/// <summary> A national id is valid when its raw id is a formattable number: at least 9 digits.</summary>
		public virtual bool isValid(INationalId nationalId)
		{
			// A null id is invalid. Validity ignores the sensitive flag.
			return nationalId != null && isFormattableNumber(nationalId.RawNationalId);
		}
	}
}
