using System;

namespace veldania.med.mdo.dao.vista
{
	/// <summary>
	/// The broker answered with an error in its security segment, or with nothing.
	/// </summary>
	public class VistaSegmentException : Exception
	{
		/// <summary>
		/// Host and port are folded into the message, e.g. "hostname:h port:9 response:x".
		/// </summary>
		public VistaSegmentException(string host, int port, string message)
			: base("hostname:" + host + " port:" + port + " response:" + message)
		{
		}
	}
}
