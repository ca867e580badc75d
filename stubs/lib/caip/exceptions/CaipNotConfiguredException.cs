// Replacement for the CAIP client library (veldania.med.caip.client, not served here): only the members part 002 calls.
using System;
using System.Runtime.Serialization;

namespace veldania.med.caip.client.exceptions
{
	/// <summary>
	/// CAIP is used before it was configured.
	/// </summary>
	[Serializable]
	public class CaipNotConfiguredException : CaipException
	{
		public CaipNotConfiguredException(string message) : base(message)
		{
		}

		protected CaipNotConfiguredException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
