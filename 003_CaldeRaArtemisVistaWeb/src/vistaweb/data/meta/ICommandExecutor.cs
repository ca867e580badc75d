using System;
using System.Data;

namespace veldania.med.vistaweb.data.meta
{
	/// <summary>
	/// Interface contract for objects that execute a database command.
	/// </summary>
	public interface ICommandExecutor 
	{
	
		/// <summary>
		/// Execute the given database command.
		/// </summary>
		/// <param name="command">the database command object to execute</param>
		void executeMethod(IDbCommand command);

		/// <value>
		/// the name used to identify this class instance
		/// </value>
		String getMethodName();
		
		/// <value>
		/// the result of the command executed
		/// </value>
		Object getResult();
	
	}
}
