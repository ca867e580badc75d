using System.Data;

namespace veldania.med.vistaweb.data.meta 
{
	/// <summary>
	/// Used to obtain a database connection
	/// </summary>
	public interface IDbConnectionFactory
	{
		/// <summary>
		/// Get a connect to the database
		/// </summary>
		/// <returns>a database connection object</returns>
		IDbConnection getConnection();
	}
}
