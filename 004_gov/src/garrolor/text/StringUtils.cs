using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Web;
using veldania.med.garrolor.util;
using System.Text.RegularExpressions;

namespace veldania.med.garrolor.text 
{	
	/// <summary>
	/// Utility class for performing String Operations 
	/// </summary>
	public class StringUtils 
	{
		/// <summary>
		/// Every part is optional: whitespace, a leading minus, digits and a fraction, so "12.50",
		/// "-.5" and even "." match.
		/// </summary>
		private static readonly Regex numPattern = new Regex("^\\s*-??\\d*(\\.\\d*)??\\s*$",RegexOptions.Singleline);
		
		public const string AMPERSAND = "&";
		public const string ATSIGN = "@";
		public const string CARET = "^";
		public const string CARROT = CARET;
		public const string COLON = ":";
		public const string COMMA = ",";
		public const string CRLF = "\r\n";
		public const string EQUALS = "=";
		public const string HYPHEN = "-";
		public const string PERIOD = ".";
		public const string SEMICOLON = ";";
		public const string SLASH = "/";
		public const string SPACE = " ";
		public const string STICK = "|";
		
		/// <summary>
		/// Pieces-compares two strings until the smallest size of both strings is hit
		/// </summary>
		/// <param name="s1">Non-null, String.Empty not allowed.</param>
		/// <param name="s2">Non-null, String.Empty not allowed.</param>
		/// <returns>A negative value if s1 is less than s2, zero if s1 equals s2, and a positive value if
		/// s1 is greater than s2.  If either s1 or s2 is null or empty 0 is returned.</returns>
		public static int compareLengthPortions(string s1, string s2)
		{
			// Null or empty input returns 0, the same value as a match, so callers cannot tell the
			// two apart.
			if (s1 == null || s2 == null || s1.Length < 1 || s2.Length < 1)
			{
				return 0;
			}
			// Only the common prefix is compared, e.g. "abc" and "ab" give 0. The comparison is
			// culture-sensitive.
			int max = Math.Min(s1.Length, s2.Length);
			return s1.Substring(0, max).CompareTo(s2.Substring(0, max));
		}
		
		/// <summary>
		/// Convienence method that determines if the passed in strings
		/// are equal (ignoring case) when either or both are null.
		/// </summary>
		/// <returns>
		/// Evaluates both as null safe strings, converts to upper
		/// case, then true if s1 equals s2
		/// </returns>
		public static bool equalsNullSafeIgnoreCase(string s1, string s2)
		{
			// ToUpper uses the current culture.
			string str1 = (s1 == null) ? null : s1.ToUpper();
			string str2 = (s2 == null) ? null : s2.ToUpper();
			return BeanUtil.equalsNullSafe(str1, str2);
		}
		
		/// <summary>
		/// Convienence method that determines if the passed in strings
		/// are equal (ignoring case) when either or both are null
		/// A non strict math is used here where null == String.Empty
		/// For example equalsNullSafe(null, String.Empty) returns true.
		/// </summary>
		/// <param name="s1"></param>
		/// <param name="s2"></param>
		/// <returns>
		/// Evaluates both as null safe strings, converts to upper
		/// case, then true if s1 equals s2
		/// </returns>
		public static bool equivalentNullSafeIgnoreCase(string s1, string s2)
		{
			// Nulls become "" first, so null and "" count as equal here.
			if (s1 == null)
			{
				s1 = "";
			}
			if (s2 == null)
			{
				s2 = "";
			}
			return StringUtils.equalsNullSafeIgnoreCase(s1, s2);
		}
		
		/// <summary>
		/// Creates a copy of the passed in string, except it removes any null characters found
		/// in the string.  If the input string is null, null is returned.
		/// </summary>
		/// <param name="aString">The string to parse and strip any null characters from</param>
		/// <returns>A non-null free copy of the input string.</returns>
		public static string getNullFree(string aString)
		{
			if (aString == null)
			{
				return null;
			}
			else
			{
				char[] sAry = aString.ToCharArray();
				StringBuilder sb = new StringBuilder();
				for (int i=0; i<sAry.Length; i++)
				{
					// Drops every U+0000 char; all other characters keep their order.
					if (sAry[i] != (char)0)
					{
						sb.Append(sAry[i]);
					}
				}
				return sb.ToString();
			}
		}
		
		/// <summary>
		/// Utility method that returns an empty string
		/// if data represented by the variable aString is null or
		/// returns the string representation that aString represents otherwise. 
		/// </summary>
		/// <param name="data">
		/// The data to derive the String reprentation from
		/// </param>
		/// <returns>
		/// By calling data.ToString() or an empty string if data is null.
		/// </returns>
		public static string getStringOrBlank(object data) 
		{
			if (data == null) 
			{
				return "";
			}
			else 
			{
				return data.ToString();
			}
		}
		
		/// <summary>
		/// Convenience method to determine if the string passed in is all numeric.  If s is null,
		/// false is returned.
		/// </summary>
		/// <param name="s">the string to check if it represents a number.</param>
		/// <returns>True of the string s is all numeric, false otherwise</returns>
		public static bool isNumeric(string s)
		{
			if (s == null)
			{
				return false;
			}
			// An empty string passes because the loop never runs; signs, decimal points and
			// non-ASCII digits fail.
			char[] cAry = s.ToCharArray();
			for (int i=0; i<cAry.Length; i++)
			{
				if (cAry[i] < '0' || cAry[i] > '9')
				{
					return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// Parses out a delimited piece from the input string.  If the piece is out of
		/// range an empty string is returned.
		/// </summary>
		/// <param name="s">The string to parse (actual string used, a defensive copy is NOT maded)</param>
		/// <param name="delimiter">The delimiter string to use</param>
		/// <param name="pieceNum">The piece to return</param>
		/// <returns>
		/// The specified piece, or an empty string if the piece is out of range or if the
		/// piece number is less than or equal to zero
		/// </returns>
		public static string piece(string s, string delimiter, int pieceNum)
		{
			if (s == null)
			{
				throw new ArgumentException("Target string cannot be null");
			}
			// pieceNum is 1-based, e.g. piece("a,b,c", ",", 2) gives "b".
			if (pieceNum < 1)
			{
				return "";
			}
			// split throws ArgumentException on a null or empty delimiter.
			string[] tokens = StringUtils.split(s, delimiter);
			if (pieceNum > tokens.Length)
			{
				return "";
			}
			else
			{
				return tokens[pieceNum-1];
			}
		}
		
		/// <summary>
		/// Removes blank lines from a given string
		/// </summary>
		/// <param name="s">The input string to remove the blank liens from</param>
		/// <returns>The removed blank lines from the input s</returns>
		public static string removeBlankLines(string s)
		{
			// Only CRLF ends a line here; a lone LF stays inside a line. Runs of blank lines
			// shrink to one and every line gains a trailing CRLF, e.g. "a\r\n\r\n\r\nb" gives
			// "a\r\n\r\nb\r\n".
			string[] lines = StringUtils.split(s, StringUtils.CRLF);
			bool lastLineBlank = false;
			string result = "";
			for (int i=0; i<lines.Length; i++)
			{
				if (!"".Equals(lines[i]))
				{
					result = result + lines[i] + StringUtils.CRLF;
					lastLineBlank = false;
				}
				else
				{
					if (!lastLineBlank)
					{
						result = result + StringUtils.CRLF;
					}
					lastLineBlank = true;
				}
			}
			return result;
		}
		
		/// <summary>
		/// Removes trailing zeros from input data
		/// </summary>
		/// <param name="data">The input to remove the trailing zeros from</param>
		/// <returns>
		/// The result after removing the trailing zeros or the null variable if data is null
		/// </returns>
		public static string removeTrailingZeros(string data)
		{
			if (data == null)
			{
				return data;
			}
			string dataToCheck = data.Trim();
			// Only text holding a period and shaped like a number is changed; "1200" and "abc.0"
			// come back unchanged.
			if (dataToCheck.IndexOf(PERIOD) < 0 || !numPattern.IsMatch(dataToCheck))
			{
				return data;
			}  
			try
			{
				StringBuilder sb = new StringBuilder();
				char[] eaCharAry = data.ToCharArray();
				int indexOfPeriod = data.IndexOf(PERIOD);
				bool nonZeroFound = false;
				// Walks the fraction from the right, skipping zeros until the first non-zero
				// digit; sb holds the result reversed.
				for (int eaIndex=eaCharAry.Length-1; eaIndex > indexOfPeriod; eaIndex--)
				{
					if (eaCharAry[eaIndex] != '0' || nonZeroFound)
					{
						sb.Append(eaCharAry[eaIndex]);
						nonZeroFound = true;
					}  
				}
				// The period is kept only if a fractional digit survived, so "12.000" becomes "12"
				// and "12.500" becomes "12.5".
				if (sb.Length > 0) 
				{
					indexOfPeriod++;
				}
				for (int i=indexOfPeriod-1; i>-1; i--) 
				{
					sb.Append(eaCharAry[i]);
				}
				return StringUtils.reverse(sb.ToString());
			}
			catch 
			{
				return data;
			}
		}
		
		/// <summary>
		/// Null free method that reverses the input string
		/// </summary>
		/// <param name="aString">The string to reverse</param>
		/// <returns>
		/// The reversed string or the null variable if aString is null
		/// </returns>
		public static string reverse(string aString)
		{
			if (aString == null)
			{
				return null;
			}
			// Reverses UTF-16 chars one at a time, so a surrogate pair ends up in reverse order.
			StringBuilder sb = new StringBuilder(aString.Length + 1);
			char[] eaCharAry = aString.ToCharArray();
			for (int i=aString.Length-1; i>-1;i--)
			{
				sb.Append(eaCharAry[i]);  
			}
			return sb.ToString();
		}
		
		/// <summary>
		/// Parses the character delimited string into a string array
		/// </summary>
		/// <param name="aString">The string to parse</param>
		/// <param name="delimiter">The delimiter to use</param>
		/// <returns>The tokens found between the delimiters</returns>
		public static string[] split(string aString, char delimiter)
		{
			return StringUtils.split(aString, ""+delimiter);
		} 
		
		/// <summary>
		/// Parses the delimited string without returning delimiters in the resulting string array.  This differs
		/// from the StringTokenizer Java class in that any consecutive delimters are represented as an empty string
		/// ""
		/// </summary>
		/// <param name="s">The string to parse</param>
		/// <param name="delimiter">The delimiter to use for parsing out the tokens</param>
		/// <returns></returns>
		public static string[] split(string s, string delimiter)
		{
			//verify the caller passed in a non null, non empty delimiter
			if (delimiter == null || delimiter.Length < 1)
			{
				throw new ArgumentException("Delimiter cannot be null or empty");
			}
			ArrayList tokenColl = new ArrayList();
			//keeps track of where to start looking for next token
			int curIndex = 0;
			//keeps track of where I found the delimiter
			int delimIndex = 0;
			//keeps track of the previous delimiter so we can test for consecutive delirmiters.
			string prevDelim = delimiter;
			// Each token is the text between consecutive delimiters and empty tokens are kept,
			// e.g. "a,,b" gives "a", "", "b".
			while ((delimIndex = s.IndexOf(delimiter, curIndex)) != -1)
			{
				string token = s.Substring(curIndex, delimIndex - curIndex);
				//if the token is the same as the delimiter, that means we hit two delimiters
				//in a row, empty string to result
				if (token.Equals(delimiter) && prevDelim.Equals(delimiter))
				{
					tokenColl.Add("");
				}
				//throw away the delimiters that are found
				else if (!token.Equals(delimiter))
				{
					tokenColl.Add(token);
				}
				prevDelim = token; //record the previous token (either same as last one or delimiter)
				curIndex = delimIndex + delimiter.Length;
			}
			//if the string didn't end with a delimiter
			if (curIndex != s.Length)
			{
				tokenColl.Add(s.Substring(curIndex));
			}
			else if (s.Length > 0)
			{
				tokenColl.Add("");
			}
			
			//now transfer the collection to the String array
			return StringUtils.toStringArray(tokenColl.ToArray());
		}
		
		/// <summary>
		/// Null safe method that given an object array returns a string array.
		/// </summary>
		/// <param name="ary">Object array to convert to a String array</param>
		/// <returns>
		/// A reference to a new String[] array based off the passed in
		/// object array
		/// </returns>
		protected static string[] toStringArray(object[] ary)
		{
			if (ary == null)
			{
				return null;
			}
			else if (ary.Length < 1)
			{
				return new String[0];
			}
			else
			{
				string[] result = new string[ary.Length];
				for (int i=0; i<ary.Length; i++)
				{
					// Null entries stay null in the result.
					if (ary[i] != null)
					{
						result[i] = ary[i].ToString();
					}
				}
				return result;
			}
		}
		
		/// <summary>
		/// Null safe method that splits the data into its lines.
		/// </summary>
		/// <param name="data">The text to split into lines</param>
		/// <returns>
		/// The lines of data, or an empty array if data is null
		/// </returns>
		public static string[] splitLines(string data)
		{
			if (data == null)
			{
				return new string[0];
			}
			// An empty string yields one empty line, while ReadLine would yield none. ReadLine
			// splits on CR, LF or CRLF and adds no entry for a trailing line break.
			if ("".Equals(data))
			{
				return new string[]{""};
			}
			StringReader sr = new StringReader(data);
			ArrayList lineColl = new ArrayList();
			string line = null;
			while ((line = sr.ReadLine()) != null)
			{
				lineColl.Add(line);
			}
			return StringUtils.toStringArray(lineColl.ToArray());
		}
		
		/// <summary>
		/// Encodes the string for URL
		/// </summary>
		/// <param name="stringToEncode">The string to encode for URL</param>
		/// <returns> The encoded URL</returns>
		public static string urlEncode(string stringToEncode)
		{
			// UrlEncode leaves apostrophes as they are and encodes spaces as '+'; apostrophes are
			// then replaced with %27.
			char[] cary = HttpUtility.UrlEncode(stringToEncode).ToCharArray();
			StringBuilder sb = new StringBuilder();
			for (int i=0; i<cary.Length; i++)
			{
				if (cary[i] != '\'')
				{
					sb.Append(cary[i]);
				}
				else
				{
					sb.Append("%27");
				}
			}
			return sb.ToString();
		}
		
		/// <summary>
		/// A null-safe compare string method
		/// </summary>
		/// <param name="str1">the string to coparetoTo</param>
		/// <param name="str2">the comparroTo str1 string </param>
		/// <returns>
		/// 		0 if they are equals ignoring case
		/// 		1 if str1 greater than str2
		/// 	   -1 if str1 less than str2
		/// </returns>
		public static int compareToIgnoreCase(string str1, string str2)
		{			
			// Null sorts before any non-null string.
			if (str1 == null && str2 == null)
				return 0;
			if (str1 != null && str2 == null)
				return 1;
			if (str1 == null && str2 != null)
				return -1;

			return str1.ToLower().CompareTo(str2.ToLower());
		}
		
		/// <summary>
		/// Convenience method to check if string array contains the given string
		/// </summary>
		/// <param name="stringAry">the string array to check if it contains the given string </param>
		/// <param name="aString">the string to look for</param>
		/// <returns>
		/// true if the string array contains the given string
		/// </returns>
		public static bool contains(string[] stringAry, string aString)
		{
			// A null or empty target returns false even when the array holds "". Matching is
			// ordinal and case-sensitive.
			if (stringAry == null || stringAry.Length < 1 || aString == null || aString.Length < 1)
			{
				return false;
			}

			foreach(string s in stringAry)
			{
				if (s != null && s.Equals(aString))
				{
					return true;
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// Convenience method to return count of the given character in the string
		/// </summary>
		/// <param name="aString">the string to look in</param>
		/// <param name="charToCount">char to look for</param>
		/// <returns>
		/// count of the given character in the string
		/// </returns>
		public static int CharCount(string aString, char charToCount)
		{
			// Null input counts as zero occurrences.
			if (aString != null)
			{
				char[] cary = aString.ToCharArray();
				int count = 0;
				for (int i=0; i<cary.Length; i++)
				{
					if (cary[i] == charToCount)
					{
						count++;
					}
				}
			
				return count;
			}
			return 0;
		}
	}
}
