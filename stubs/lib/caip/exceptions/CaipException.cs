// Replacement for the CAIP client library (veldania.med.caip.client, not served here): only the members part 002 calls.
using System;
using System.Runtime.Serialization;

namespace veldania.med.caip.client.exceptions
{
	/// <summary>
	/// Base of the CAIP exceptions. Serializable: under Mono an exception that leaves the delegate proxy is serialized.
	/// </summary>
	[Serializable]
	public class CaipException : Exception
	{
		public CaipException(string message) : base(message)
		{
		}

		public CaipException(string message, Exception cause) : base(message, cause)
		{
		}

		protected CaipException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
