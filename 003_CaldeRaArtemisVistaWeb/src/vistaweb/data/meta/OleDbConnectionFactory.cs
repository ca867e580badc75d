/*
 * Creates a new OLE DB connection on every call and opens it with the stored connection string,
 * logging only the masked form of that string. If opening fails, the error is logged and the
 * method returns null rather than throwing, so callers must check the result.
 */
using System;
using System.Data;
using System.Data.OleDb;
using veldania.med.vistaweb.data;

namespace veldania.med.vistaweb.data.meta
{
    /// <summary>
    /// Implementation of IDbConnectionFactory interface for OLE DB connections
    /// </summary>
    public class OleDbConnectionFactory : AbstractConnectionFactory
    {
        #region Constructors
        
        /// <summary>
        /// Leaves the connection string null; it must be set through ConnectionString before
        /// getConnection is called.
        /// </summary>
        public OleDbConnectionFactory() : base()
        {
        }
        
        public OleDbConnectionFactory(string connectionString) : this()
        {
            this.ConnectionString = connectionString;
        }

        #endregion Constructors

        #region Methods (IDbConnectionFactory Interface)

			public override IDbConnection getConnection()
			{
				bool debug	= this.logger.IsDebugEnabled;
				if(debug)
				{
					logger.Debug("creating OleDbConnection");
				}
				OleDbConnection conn = new OleDbConnection();
				if(debug)
				{
					logger.Debug("setting connection string '" + connStringSansPassword + "'");
				}
				conn.ConnectionString = connectionString;
				if(debug)
				{
					logger.Debug("opening connection with connection string '" + connStringSansPassword + "'");
				}
				try
				{
					conn.Open();
				}
				catch(System.Exception ex)
				{
					if(this.logger.IsErrorEnabled)
					{
						this.logger.Error("error opening connection with connection string '" + this.connStringSansPassword + "'; null connection being returned", ex);
					}
					// The unopened connection object is dropped here, and the caller sees only
					// null.
					return null;
				}
				return conn;
			}
        #endregion Methods (IDbConnectionFactory Interface)

    }
}
