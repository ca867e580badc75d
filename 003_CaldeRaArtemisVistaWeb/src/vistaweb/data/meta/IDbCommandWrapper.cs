using System.Data;

namespace veldania.med.vistaweb.data.meta 
{
	/// <summary>
	/// Access the database from a client
	/// </summary>
	public interface IDbCommandWrapper
	{
		/// <value>
		/// get an IDbCommand object ready to execute a command
		/// </value>
		IDbCommand DbCommand
		{
			// Read-only: the wrapper supplies the command; callers cannot replace it.
			get;
		}
	}
}
