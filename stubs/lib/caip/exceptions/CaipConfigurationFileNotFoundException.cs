// Replacement for the CAIP client library (veldania.med.caip.client, not served here): only the members part 002 calls.
using System;
using System.Runtime.Serialization;

namespace veldania.med.caip.client.exceptions
{
	/// <summary>
	/// The CAIP configuration file is missing.
	/// </summary>
	[Serializable]
	public class CaipConfigurationFileNotFoundException : CaipException
	{
		public CaipConfigurationFileNotFoundException(string message) : base(message)
		{
		}

		protected CaipConfigurationFileNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
