// Replacement for Spring.NET REST's Spring.Http (not served here): only the members the DAS DAO uses.
namespace Spring.Http
{
	/// <summary>An HTTP request method.</summary>
	public class HttpMethod
	{
		public static readonly HttpMethod GET = new HttpMethod("GET");

		private readonly string method;

		public HttpMethod(string method)
		{
			this.method = method;
		}

		public override string ToString()
		{
			return method;
		}
	}
}
