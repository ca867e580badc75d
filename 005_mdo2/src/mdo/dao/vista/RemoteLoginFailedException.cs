using System;

namespace veldania.med.mdo.dao.vista
{
	/// <summary>
	/// Thrown when the Vista system remote login has failed.
	/// </summary>
	public class RemoteLoginFailedException : System.Exception
	{
		/// <summary>
		/// Creates a RemoteLoginFailedException
		/// </summary>
		public RemoteLoginFailedException() : base()
		{
		}

		/// <summary>
		/// Creates a RemoteLoginFailedException with a specific message.
		/// </summary>
		/// <param name="message">
		/// The exception message.
		/// </param>
		public RemoteLoginFailedException(string message) : base(message)
		{
		}

		/// <summary>
		/// Creates a RemoteLoginFailedException with a specific message and 
		/// embedded exception.
		/// </summary>
		/// <param name="message">
		/// The exception message.
		/// </param>
		/// <param name="innerEx">
		/// An inner exception that was the cause of this exception.
		/// </param>
		public RemoteLoginFailedException(string message, Exception innerEx) : base(message, innerEx)
		{
		}
	}
}
