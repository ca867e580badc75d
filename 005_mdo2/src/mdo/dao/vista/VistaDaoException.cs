using System;
using System.Runtime.Serialization;

namespace veldania.med.mdo.dao.vista
{
	/// <summary>
	/// Thrown when a Vista business object DAO encounters an exception.
	/// </summary>
	public class VistaDaoException : Exception
	{
		/// <summary>
		/// Creates a VistaDaoException
		/// </summary>
		public VistaDaoException() : base()
		{
		}

		/// <summary>
		/// Creates a VistaDaoException with a specific message.
		/// </summary>
		/// <param name="message">
		/// The exception message.
		/// </param>
		public VistaDaoException(string message) : base(message)
		{
		}

		/// <summary>
		/// Creates a VistaDaoException with a specific message and 
		/// embedded exception.
		/// </summary>
		/// <param name="message">
		/// The exception message.
		/// </param>
		/// <param name="innerEx">
		/// An inner exception that was the cause of this exception.
		/// </param>
		public VistaDaoException(string message, Exception innerEx) : base(message, innerEx)
		{
		}

		/// <summary>
		/// Creates a VistaDaoException object for serialized data; the 
		/// serialized data itself is not restored.
		/// </summary>
		/// <param name="info">
		/// The serialization info.
		/// </param>
		/// <param name="context">
		/// The streaming context.
		/// </param>
		protected VistaDaoException(SerializationInfo info, StreamingContext context) : base()
		{}
	}
}
