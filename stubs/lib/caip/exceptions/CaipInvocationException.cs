// Replacement for the CAIP client library (veldania.med.caip.client, not served here): only the members part 002 calls.
using System;
using System.Runtime.Serialization;

namespace veldania.med.caip.client.exceptions
{
	/// <summary>
	/// A delegate could not reach its service; the proxy rebinds and fails over.
	/// </summary>
	[Serializable]
	public class CaipInvocationException : CaipException
	{
		public CaipInvocationException(string message, Exception cause) : base(message, cause)
		{
		}

		protected CaipInvocationException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
