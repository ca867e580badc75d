// Replacement for Spring.NET REST's Spring.Http (not served here): only the members the DAS DAO uses.
using System.Net;

namespace Spring.Http
{
	/// <summary>An HTTP response: its status and its body read as T.</summary>
	public class HttpResponseMessage<T>
	{
		public HttpResponseMessage(T body, HttpStatusCode statusCode, string statusDescription)
		{
			Body = body;
			StatusCode = statusCode;
			StatusDescription = statusDescription;
		}

		public T Body { get; private set; }

		public HttpStatusCode StatusCode { get; private set; }

		public string StatusDescription { get; private set; }
	}
}
