// Replacement for Spring.NET REST's Spring.Rest.Client (not served here): a REST client over HttpWebRequest.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Spring.Http;

namespace Spring.Rest.Client
{
	/// <summary>
	/// Sends the request with the entity's headers and reads the response of any status: a string body in the
	/// response's character set (UTF-8 when it names none), or the bytes.
	/// </summary>
	public class RestTemplate : IRestOperations
	{
		public virtual HttpResponseMessage<T> Exchange<T>(string url, HttpMethod method, HttpEntity requestEntity, IDictionary<string, object> uriVariables)
		{
			string expanded = Regex.Replace(url, "\\{(\\w+)\\}", delegate(Match m) {
				object value;
				if (!uriVariables.TryGetValue(m.Groups[1].Value, out value))
				{
					throw new ArgumentException("no value for URI variable '" + m.Groups[1].Value + "' of " + url);
				}
				return Uri.EscapeDataString(Convert.ToString(value));
			});
			return Exchange<T>(new Uri(expanded), method, requestEntity);
		}

		public virtual HttpResponseMessage<T> Exchange<T>(Uri url, HttpMethod method, HttpEntity requestEntity)
		{
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
			request.Method = method.ToString();
			if (requestEntity != null)
			{
				foreach (string name in requestEntity.Headers.AllKeys)
				{
					if (name.Equals("Accept", StringComparison.OrdinalIgnoreCase))
					{
						request.Accept = requestEntity.Headers[name];
					}
					else
					{
						request.Headers[name] = requestEntity.Headers[name];
					}
				}
			}
			HttpWebResponse response;
			// Any status comes back as a response in this stub; Spring.NET's RestTemplate throws
			// HttpClientErrorException or HttpServerErrorException on 4xx or 5xx.
			try
			{
				response = (HttpWebResponse)request.GetResponse();
			}
			catch (WebException ex)
			{
				if (ex.Response == null)
				{
					throw;
				}
				response = (HttpWebResponse)ex.Response;
			}
			using (response)
			{
				MemoryStream bytes = new MemoryStream();
				response.GetResponseStream().CopyTo(bytes);
				object body = bytes.ToArray();
				if (typeof(T) == typeof(string))
				{
					Encoding encoding = string.IsNullOrEmpty(response.CharacterSet) ? Encoding.UTF8 : Encoding.GetEncoding(response.CharacterSet);
					body = encoding.GetString(bytes.ToArray());
				}
				return new HttpResponseMessage<T>((T)body, response.StatusCode, response.StatusDescription);
			}
		}
	}
}
