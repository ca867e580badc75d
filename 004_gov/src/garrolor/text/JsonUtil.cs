/*
 * Wraps a string as a quoted JSON-style literal with backslash escapes, and reverses those
 * escapes. A null input is written as a quoted underscore, and unescape maps a bare underscore
 * back to null. Because every real underscore is escaped, "\_" and "_" stay distinct.
 */
using System;
using System.Text;
using veldania.med.garrolor.util;

namespace veldania.med.garrolor.text 
{		
	/// <summary>
	/// Generic Json utilities, not specific to any one implementation.
	/// </summary>
	public class JsonUtil 
	{
		/// <summary>
		/// Escapes a string for Json by ensuring the following characters are escaped:
		/// \,"
		/// </summary>
		/// <param name="aString"></param>
		/// <returns></returns>
		public static string escape(string aString)
		{
			// Null is encoded as a quoted lone underscore, so null can be told apart from any real
			// string after escaping.
			if (aString == null)
			{
				return "\"_\"";
			}
			StringBuilder sb = new StringBuilder();
			sb.Append('\"');
			char[] cary = aString.ToCharArray();
			for (int i = 0; i < cary.Length; i++)
			{
				switch (cary[i])
				{
					case '"':
					case '/':
					case '\\':
					// An underscore is escaped along with quote, slash and backslash. This keeps a
					// real "_" from matching the null marker. Example: "a_b" becomes "a\_b" inside
					// quotes.
					case '_':
						sb.Append("\\");
						sb.Append(cary[i]);
						break;
					case '\n':
						sb.Append("\\n");
						break;
					case '\t':
						sb.Append("\\t");
						break;
					case '\r':
						sb.Append("\\r");
						break;
					case '\f':
						sb.Append("\\f");
						break;
					case '\b':
						sb.Append("\\b");
						break;
					default:
						sb.Append(cary[i]);
						break;
				}
			}
			sb.Append('\"');
			return sb.ToString();
		}
		
		/// <summary>
		/// Unescapes the string.
		/// </summary>
		/// <param name="aString"></param>
		/// <returns></returns>
		public static string unescape(string aString)
		{
			// Only the bare marker "_" means null. Any text that came from a real underscore reads
			// "\_" instead.
			if (aString == null || "_".Equals(aString))
			{
				return null;
			}
			if (aString.Length < 1)
			{
				return aString;
			}
			StringBuilder sb = new StringBuilder();
			char[] cary = aString.ToCharArray();
			bool foundEscape = false;
			for (int i=0; i<cary.Length; i++) 
			{
				// The character after a backslash is decoded here. Sequences n, t, f, r and b
				// become control characters, and any other character (such as " / \ _) is kept
				// literally. A backslash at the very end adds nothing.
				if (foundEscape) 
				{
					foundEscape = false;
					switch (cary[i])
					{
						case 'n':
							sb.Append('\n');
							break;
						case 't':
							sb.Append('\t');
							break;
						case 'f':
							sb.Append('\f');
							break;
						case 'r':
							sb.Append('\r');
							break;
						case 'b':
							sb.Append('\b');
							break;
						default:
							sb.Append(cary[i]);
							break;
					}
				}
				else if (cary[i] == '\\')
				{
					foundEscape = true;
				}
				else
				{
					sb.Append(cary[i]);
				}
			}
			return sb.ToString();
		}
	}
}
