// Replacement for the CAIP client library (veldania.med.caip.client, not served here): only the members part 002 calls.
using System;
using System.Runtime.Serialization;

namespace veldania.med.caip.client.exceptions
{
	/// <summary>
	/// No location of a delegate's service is available.
	/// </summary>
	[Serializable]
	public class CaipNoServiceException : CaipException
	{
		public CaipNoServiceException(string message) : base(message)
		{
		}

		protected CaipNoServiceException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
