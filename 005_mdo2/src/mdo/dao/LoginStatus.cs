/*
 * Holds a numeric login status code, with an optional exception or message passed at construction
 * and read through properties. Equality and hashing depend only on the code.
 */
using System;

namespace veldania.med.mdo.dao
{
	public class LoginStatus : DaoConstants, ILoginStatus
	{
		protected int statusInt;
		protected Exception _exception;
		protected string _message;
		private LoginStatus() {}
		public LoginStatus(int statusCode)
		{
			statusInt = statusCode;
		}
		public LoginStatus(int statusCode, Exception ex) 
			: this(statusCode)
		{
			_exception = ex;
		}
		public LoginStatus(int statusCode, string message)
			: this(statusCode)
		{
			_message = message;
		}
		
		/// <summary>
		/// Any ILoginStatus with the same Code is equal, even with a different message or
		/// exception. A null argument fails the is-test and returns false.
		/// </summary>
		public override bool Equals(Object other)
		{
			if (! (other is ILoginStatus))
				return false;
			ILoginStatus ls = (ILoginStatus) other;
			return this.Code == ls.Code;
		}
		
		public override int GetHashCode()
		{
			return statusInt;
		}

		// Properties
		public int Code
		{
			get { return statusInt; }
		}
        
		public Exception Exception
		{
			get { return _exception; }
		}
        	
		public string Message
		{
			get {return _message;}
		}
	}
}
