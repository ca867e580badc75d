using System;

namespace veldania.med.mdo.dao
{
	/// <summary>
	/// Reports a login outcome as a numeric code, an exception and a message.
	/// </summary>
	public interface ILoginStatus
	{
	    int Code { get; }
	    Exception Exception { get; }
	    string Message { get; }
	}
}
