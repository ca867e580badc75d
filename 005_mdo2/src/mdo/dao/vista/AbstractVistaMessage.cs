using System.Text;

namespace veldania.med.mdo.dao.vista
{
	/// <summary>
	/// Base of the broker messages, with the broker's field packing and the sign-on cipher.
	/// </summary>
	public abstract class AbstractVistaMessage : IVistaMessage
	{
		/// <summary>
		/// Concrete messages decide how a typed parameter is packed into their frame.
		/// </summary>
		public abstract void addParameter(int type, string value);

		public abstract string buildMessage();

		public virtual void addEncryptedParameter(int type, string value)
		{
			// The value is ciphered before it is handed to addParameter, so packing sees only the
			// ciphered text.
			addParameter(type, encrypt(value));
		}

		/// <summary>The length of s as n zero-padded digits, then s.</summary>
		public static string strLPack(string s, int n)
		{
			// Example: ("ab", 3) gives "002ab". A length with more digits than n is not cut, so
			// the prefix then grows past n characters.
			return s.Length.ToString().PadLeft(n, '0') + s;
		}

		/// <summary>One character holding the length of s, then s.</summary>
		public static string strSPack(string s)
		{
			// The length is the character's code. Example: "abc" gives the character with code 3,
			// then "abc".
			return (char)s.Length + s;
		}

		/// <summary>
		/// The sign-on cipher: the printable characters are shifted by a pad number that the first and last
		/// characters carry. Reversible; the broker's own pad table is not part of this project.
		/// </summary>
		public static string encrypt(string s)
		{
			// The pad is always 1 to 19. Example: "abc" gives pad 3 % 19 + 1 = 4, so the marker is
			// char 35 and the whole result is "#efg#".
			int pad = s.Length % 19 + 1;
			StringBuilder sb = new StringBuilder();
			sb.Append((char)(pad + 31));
			foreach (char c in s)
			{
				// Only space through '~' are shifted, wrapping within those 95 characters.
				// Example: '~' with pad 4 gives (94 + 4) % 95 = 3, which is '#'. Other characters
				// pass through unchanged.
				sb.Append(c < ' ' || c > '~' ? c : (char)(' ' + (c - ' ' + pad) % 95));
			}
			// The same marker closes the string, so a reader can take the pad from either end.
			return sb.Append((char)(pad + 31)).ToString();
		}
	}
}
