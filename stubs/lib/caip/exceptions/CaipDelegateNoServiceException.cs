// Replacement for the CAIP client library (veldania.med.caip.client, not served here): only the members part 002 calls.
using System;
using System.Runtime.Serialization;

namespace veldania.med.caip.client.exceptions
{
	/// <summary>
	/// A delegate found no location to fail over to.
	/// </summary>
	[Serializable]
	public class CaipDelegateNoServiceException : CaipException
	{
		public CaipDelegateNoServiceException(string message, Exception cause) : base(message, cause)
		{
		}

		protected CaipDelegateNoServiceException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
