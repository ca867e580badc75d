// Replacement for Spring.NET REST's Spring.Http (not served here): only the members the DAS DAO uses.
using System.Collections.Specialized;

namespace Spring.Http
{
	/// <summary>The headers of an HTTP message, by name; Add appends a value.</summary>
	public class HttpHeaders : NameValueCollection
	{
	}
}
