// Stand-in for SQL Server, the production database of part 003's session-user store: a connection factory that
// opens PostgreSQL connections with the served Npgsql package. The project's own manager, retry wrappers and cached
// factory run unchanged on top of it.
using System.Data;
using Npgsql;
using veldania.med.vistaweb.data.meta;

namespace StandIns
{
	public class PostgreSqlConnectionFactory : AbstractConnectionFactory
	{
		public PostgreSqlConnectionFactory(string connectionString)
		{
			ConnectionString = connectionString;
		}

		public override IDbConnection getConnection()
		{
			if (logger.IsDebugEnabled)
			{
				logger.Debug("opening connection using '" + connStringSansPassword + "'");
			}
			NpgsqlConnection connection = new NpgsqlConnection(connectionString);
			connection.Open();
			return connection;
		}
	}
}
