using System;

namespace veldania.med.mdo.dao.vista
{
	/// <summary>
	/// A VistaApplicationException is an exception that is related to an 
	/// error message returned from a call to the Vista system.  If you fail to 
	/// login, this is the type of exception you will see.
	/// </summary>
	public class VistaApplicationException : Exception
	{
		/// <summary>
		/// Creates a VistaApplicationException.
		/// </summary>
		/// <param name="hostname">The hostname of the Vista server.</param>
		/// <param name="port">The port number on the Vista server to which you were
		/// connected.</param>
		/// <param name="response">The response from the Vista server containing an error</param> 
		public VistaApplicationException(string hostname, int port, string response) : base("hostname:" + hostname + " port:" + port + " response:" + response) { }
	}
}
