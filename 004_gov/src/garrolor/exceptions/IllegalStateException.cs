using System;

namespace veldania.med.garrolor.exceptions {
	/// <summary>
	/// Summary description for IllegalStateException.
	/// </summary>
	public class IllegalStateException : System.Exception {
		/// <summary>
		/// Creates the exception with no message; use the string overload to carry one.
		/// </summary>
		public IllegalStateException() : base() {
		}

		public IllegalStateException(string message) : base(message) {
			// specify message and no inner exception
		}
	}
}
