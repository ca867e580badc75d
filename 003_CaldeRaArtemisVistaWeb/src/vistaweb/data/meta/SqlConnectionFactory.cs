/*
 * Creates and opens a new SQL Server connection on each call. If opening with the primary
 * connection string fails, it falls back to an optional alternate string. Both strings are stored
 * with masked copies for logging. A failure with no alternate, or a failure of the alternate, is
 * logged as an error and returned as null instead of an exception.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using veldania.med.vistaweb.data;

namespace veldania.med.vistaweb.data.meta
{
    public class SqlConnectionFactory : AbstractConnectionFactory
    {
        #region Constructors
        
        public SqlConnectionFactory(): base()
        {
        }

        public SqlConnectionFactory(string connectionString) : this()
        {
            this.ConnectionString = connectionString;
        }

        /// <summary>
        /// The primary string is set first, through the chained constructor, and then the
        /// alternate.
        /// </summary>
        public SqlConnectionFactory(string connectionString, string altConnectionString) : this(connectionString)
        {
            //  set the alternate string
            this.AltConnectionString = altConnectionString;
        }
        #endregion Constructors

		/// <summary>
		/// Null by default, which turns the fallback off; set it through AltConnectionString so the
		/// masked copy stays in step.
		/// </summary>
		protected string altConnectionString;
		protected string altConnectionStringSansPassword;

        #region Methods (IDbConnectionFactory Interface)
        
            public override IDbConnection getConnection()
            {
                SqlConnection conn = new SqlConnection();
                bool debug	= this.logger.IsDebugEnabled;
                // The try covers both setting the string and opening, so a malformed primary
                // string also leads to the fallback.
                try
                {
                    if (debug)
                    {
                        this.logger.Debug("setting connection using '" + this.connStringSansPassword + "'");
                    }
                    conn.ConnectionString = this.connectionString;
                    if (debug)
                    {
                        this.logger.Debug("opening connection using '" + this.connStringSansPassword + "'");
                    }
                    conn.Open();
                }
                catch (System.Exception ex)
                {
                    if (this.logger.IsWarnEnabled)
                    {
                        this.logger.Warn("could not open a database connection using the primary string '" + this.connStringSansPassword + "'", ex);
                    }
                    // On the fallback path the same SqlConnection object is reused: it is closed
                    // unless already closed, given the alternate string and opened again. ADO.NET
                    // does not allow changing ConnectionString on an open connection, hence the
                    // close.
                    if (this.altConnectionString != null)
                    {
                        if (this.logger.IsWarnEnabled)
                        {
                            this.logger.Warn("attempting connection using the alternate connection string '" + this.altConnectionStringSansPassword + "'");
                        }

                        //  blow away first connection

                        if (!conn.State.Equals(ConnectionState.Closed))
                        {
							if(debug)
							{
								this.logger.Debug("closing open connection to attempt alt string open");
							}
                            conn.Close();
                        }
                        
                        //  try second string
                        try
                        {
                            if (debug)
                            {
                                this.logger.Debug("setting alternate connection string as '" + this.altConnectionStringSansPassword + "'");
                            }
                            conn.ConnectionString = this.altConnectionString;
                            if (debug)
                            {
                                this.logger.Debug("opening connection using alternate string '" + this.altConnectionStringSansPassword + "'");
                            }
                            conn.Open();
                            // Success through the alternate is logged at warn level, so the
                            // fallback stays visible in the logs.
                            if (this.logger.IsWarnEnabled)
                            {
                                this.logger.Warn("connection provided from alternate connection string '" + this.altConnectionStringSansPassword + "'");
                            }
                        }
                        catch (System.Exception exInner)
                        {
                            if (this.logger.IsErrorEnabled)
                            {
                                this.logger.Error("could not establish connection with alternate connection string '" + this.altConnectionStringSansPassword + "'; returning a null connection", exInner);
                            }
                            // Close is attempted and its errors ignored, so the null return below
                            // is not replaced by a second exception.
                            try
                            {
                                conn.Close();
                            }
                            catch (Exception)
                            {
                                // ignore this.
                            }
							return null;
						}
						return conn;
					}         
					if (this.logger.IsErrorEnabled)
					{
						this.logger.Error("returning a null DB connection since no alternate DB string was provided", ex);
					}
					// Without an alternate string, a failure of the primary string ends here with
					// null.
					return null;
				}
				return conn;
			}

		/// <summary>
		/// Setting null clears both the string and its masked copy, since the mask helper returns
		/// null unchanged.
		/// </summary>
		public virtual string AltConnectionString
		{
			get {return this.altConnectionString;}
			set 
			{
				this.altConnectionString = value;
				this.altConnectionStringSansPassword = 
					AbstractConnectionFactory.getConnectionStringSansPassword(value);
			}
		}

		#endregion Methods (IDbConnectionFactory Interface)

    }
}
