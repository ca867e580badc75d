// Replacement for the CAIP client library (veldania.med.caip.client, not served here): only the members part 002 calls.
using System;
using System.Runtime.Serialization;

namespace veldania.med.caip.client.exceptions
{
	/// <summary>
	/// CAIP is configured again without a flush of its configuration.
	/// </summary>
	[Serializable]
	public class CaipAlreadyConfiguredException : CaipException
	{
		public CaipAlreadyConfiguredException(string message) : base(message)
		{
		}

		protected CaipAlreadyConfiguredException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
