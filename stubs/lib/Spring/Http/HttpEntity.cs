// Replacement for Spring.NET REST's Spring.Http (not served here): only the members the DAS DAO uses.
namespace Spring.Http
{
	/// <summary>The headers (and no body here) of a request.</summary>
	public class HttpEntity
	{
		private readonly HttpHeaders headers = new HttpHeaders();

		public HttpHeaders Headers
		{
			get { return headers; }
		}
	}
}
