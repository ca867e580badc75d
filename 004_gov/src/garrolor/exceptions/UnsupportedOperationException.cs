using System;

namespace veldania.med.garrolor.exceptions {
	/// <summary>
	/// Summary description for UnsupportedOperationException.
	/// </summary>
	public class UnsupportedOperationException : System.Exception {
		/// <summary>
		/// There is only a parameterless constructor, so no message can be given.
		/// </summary>
		public UnsupportedOperationException() 
			:base() {
		}
		
	}
}
