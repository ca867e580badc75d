// Replacement for Spring.NET REST's Spring.Rest.Client (not served here): only the members the DAS DAO uses.
using System;
using System.Collections.Generic;
using Spring.Http;

namespace Spring.Rest.Client
{
	/// <summary>Sends a request with the entity's headers and gives the response, its body as string or byte[].</summary>
	public interface IRestOperations
	{
		/// <summary>The url's {name} variables are filled from uriVariables.</summary>
		HttpResponseMessage<T> Exchange<T>(string url, HttpMethod method, HttpEntity requestEntity, IDictionary<string, object> uriVariables);

		HttpResponseMessage<T> Exchange<T>(Uri url, HttpMethod method, HttpEntity requestEntity);
	}
}
