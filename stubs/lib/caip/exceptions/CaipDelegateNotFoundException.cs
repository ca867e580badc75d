// Replacement for the CAIP client library (veldania.med.caip.client, not served here): only the members part 002 calls.
using System;
using System.Runtime.Serialization;

namespace veldania.med.caip.client.exceptions
{
	/// <summary>
	/// No delegate is configured under an id, or it could not be made.
	/// </summary>
	[Serializable]
	public class CaipDelegateNotFoundException : CaipException
	{
		public CaipDelegateNotFoundException(string message) : base(message)
		{
		}

		public CaipDelegateNotFoundException(string message, Exception cause) : base(message, cause)
		{
		}

		protected CaipDelegateNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
