/*
 * Stands in for a real connection so that commands can be retried on a fresh connection. It holds
 * the current inner connection, the factory that made it and at most one inner command.
 * CreateCommand returns a RetryCommandWrapper, which reads and replaces these through
 * CurrentCommand and getNewConnection. Most members pass through to the inner connection after
 * checking it is still present. Close or Dispose clears the connection and the factory, after
 * which those members throw.
 */
using log4net;

namespace veldania.med.vistaweb.data.meta
{
    using System;
    using System.Data;

    /// <summary>
    /// wraps an IDbConnection with retry
    /// </summary>
    public class DbConnectionRetryWrapper : IDbConnection
    {
        #region Fields

        protected bool              closeDisposes;
        /// <summary>
        /// Only one inner command is tracked; each CreateCommand replaces it. Every
        /// RetryCommandWrapper created here reads this field, so they all act on the latest
        /// command.
        /// </summary>
        protected IDbCommand        command;
        protected IDbConnection     connection;
        /// <summary>
        /// Kept only so getNewConnection can replace a failed connection; it is cleared on Close.
        /// </summary>
        protected IDbConnectionFactory	factory;
        /// <summary>
        /// When true (the default), a command's Connection property returns this wrapper and
        /// ignores assignments; when false, both the getter and the setter throw.
        /// </summary>
        protected bool              ignoreCommandConnectionMethods;
        protected ILog              logger;
        /// <summary>
        /// This is the number of attempts RetryCommandWrapper makes per execute call, not the
        /// number of extra retries: 2 means one try plus one retry.
        /// </summary>
        protected int               retrySize;

        #endregion Fields

        #region Constructors

        private DbConnectionRetryWrapper() 
        {
            retrySize       = 2;
			logger			= LogManager.GetLogger(this.GetType());
            closeDisposes   = true;
			ignoreCommandConnectionMethods = true;
        }
        
        public DbConnectionRetryWrapper(IDbConnection conn, IDbConnectionFactory connectionFactory, int retryCount) : this()
        {
            connection	= conn;
			factory		= connectionFactory;
            retrySize   = retryCount;
        }
        
        public DbConnectionRetryWrapper(IDbConnection connection, IDbConnectionFactory connectionFactory, int retryCount, bool closeDispose) : this(connection, connectionFactory, retryCount)
        {
            this.CloseDisposes = closeDispose;
        }

        public DbConnectionRetryWrapper(IDbConnection connection, IDbConnectionFactory connectionFactory, int retryCount, bool closeDispose, bool ignoreCommandConnectionMethods) : this(connection, connectionFactory, retryCount, closeDispose)
        {
            this.IgnoreCommandConnectionMethods = ignoreCommandConnectionMethods;
        }

        #endregion Constructors

        #region Properties
        public IDbCommand CurrentCommand
        {
            get { return this.command; }
            set { this.command = value; }
        }

        public IDbConnection CurrentConnection
        {
            get { return this.connection; }
        }
        
        public int RetrySize
        {
            get {return this.retrySize;}
            set {this.retrySize = value;}
        }
        #endregion Properties

        #region Methods (Support)
        /// <summary>
        /// The connection is null only after Close or Dispose, so this check is what makes the
        /// wrapper unusable once closed.
        /// </summary>
        protected virtual void assertNotDisposed()
        {
            if( this.connection == null )
            {
                throw new Exception("cannot perform operation on a connection that has been disposed");
            }
        }
        #endregion Methods (Support)

        #region IDbConnection implementations

        public virtual IDbTransaction BeginTransaction()
        {
            this.assertNotDisposed();
            return this.connection.BeginTransaction();
        }

        public virtual IDbTransaction BeginTransaction(IsolationLevel isoLevel)
        {
            this.assertNotDisposed();
            return this.connection.BeginTransaction(isoLevel);
        }

        public virtual void ChangeDatabase(string database)
        {
            this.assertNotDisposed();
            this.connection.ChangeDatabase(database);
        }

		/// <summary>
		/// Tears down in order: it cancels and disposes the command, logging and swallowing their
		/// errors so the connection still gets closed, then closes and optionally disposes the
		/// inner connection. Clearing connection and factory afterwards makes every member that
		/// calls assertNotDisposed throw, and stops retries from fetching new connections.
		/// </summary>
		public virtual void Close()
		{
			bool debug		= (this.logger != null && this.logger.IsDebugEnabled);
			//  must be done in the connection class since there is no command at this point
			if(this.command != null)
			{
				if( debug)
				{
					this.logger.Debug(this.GetHashCode() + " trying to cancel/dispose command");
				}
                try
                {
                    this.command.Cancel();
                }
                catch(Exception ex)
                {
					if( debug)
					{
                        this.logger.Debug(this.GetHashCode() + ":error canceling command " + this.command, ex);
					}
                }
                try
                {
                    this.command.Dispose();
                }
                catch(Exception ex)
                {
					if( debug)
					{
                        this.logger.Debug(this.GetHashCode() + ":error disposing command " + this.command, ex);
					}
                }
				this.command=null;
			}
			if(connection != null)
			{
				connection.Close();
				// With closeDisposes false, the inner connection is closed but not disposed; the
				// reference is still dropped below.
				if(this.closeDisposes)
				{
					try
					{
						this.connection.Dispose();
					}
					catch(Exception ex)
					{
						if( debug)
						{
							this.logger.Debug(this.GetHashCode() + "error trying to dispose a base connection", ex);
						}
					}
				}
			}
			this.connection=null;
			this.factory=null;

            if (debug)
            {
                this.logger.Debug(this.GetHashCode() + " closed");
            }
		}

        public virtual IDbCommand CreateCommand()
        {
            this.assertNotDisposed();
			// The inner command is created on the current inner connection and stored. The
			// returned wrapper does not hold it directly but looks it up through CurrentCommand on
			// each use.
			this.command = this.connection.CreateCommand();
            if (this.logger != null && this.logger.IsDebugEnabled)
            {
				this.logger.Debug(this.GetHashCode()+ " returning wrapped command " + this.command);
            }
            return new RetryCommandWrapper(this, this.logger);
        }
        
        public virtual void Dispose()
        {
			bool debug		= (this.logger != null && this.logger.IsDebugEnabled);
			if( debug)
			{
				this.logger.Debug(this.GetHashCode() + " disposing");
			}
            // Forcing closeDisposes means Dispose always disposes the inner connection, whatever
            // the constructor chose.
            this.closeDisposes = true;
            this.Close();
			if( debug)
			{
				this.logger.Debug(this.GetHashCode() + " disposed");
			}
        }

        // Properties
        public virtual string ConnectionString
        {
            get 
            {
                this.assertNotDisposed();
                return this.connection.ConnectionString;
            }
            set 
            {
                this.assertNotDisposed();
                this.connection.ConnectionString = value;
            }
        }

        public virtual int ConnectionTimeout
        {
            get 
            {
                this.assertNotDisposed();
                return this.connection.ConnectionTimeout;
            }
        }

        public virtual string Database
        {
            get 
            {
                this.assertNotDisposed();
                return this.connection.Database;
            }
        }

        /// <summary>
        /// After Close this throws rather than reporting Closed, because the inner connection
        /// reference is gone.
        /// </summary>
        public virtual ConnectionState State
        {
            get 
            {
                this.assertNotDisposed();
                return this.connection.State;
            }
        }
        #endregion IDbConnection implementations

		/// <summary>
		/// Called by RetryCommandWrapper after a failed try. If the old connection will not close,
		/// the error is logged and ignored so that a replacement is still fetched. The new
		/// connection from the factory becomes the current one and is returned as the factory gave
		/// it.
		/// </summary>
		public virtual IDbConnection getNewConnection(IDbConnection oldConnection)
		{
			this.assertNotDisposed();
			bool debug		= this.logger.IsDebugEnabled;
			if(debug)
			{
				this.logger.Debug("replacing old connection " + oldConnection + " with a new one");
			}

			//  get rid of the old connection
			try
			{
				oldConnection.Close();
				if(debug)
				{
					this.logger.Debug("closed old connection " + oldConnection);
				}
			}
			catch(Exception ex)
			{
				if(debug)
				{
					this.logger.Debug("old connection would not close " + oldConnection, ex);
				}
			}
			//  create a new one
			this.connection = this.factory.getConnection();
			if(debug)
			{
				this.logger.Debug("returning new connection " + connection);
			}
			return connection;
		}

		/// <summary>
		/// Opens the inner connection once; retries happen only during command execution, not here.
		/// </summary>
		public virtual void Open()
		{
            bool debug		= (this.logger != null && this.logger.IsDebugEnabled);
			if( debug)
			{
				this.logger.Debug(this.GetHashCode() + " openning");
			}
			this.assertNotDisposed();
			this.connection.Open();
			if( debug)
			{
				this.logger.Debug(this.GetHashCode() + " opened");
			}
		}
        
        // properties
        public virtual bool CloseDisposes
        {
            get { return this.closeDisposes;}
            set { this.closeDisposes = value;}
        }
        
        public virtual bool IgnoreCommandConnectionMethods
        {
            get { return this.ignoreCommandConnectionMethods;}
            set { this.ignoreCommandConnectionMethods = value;}
        }
    }
}
