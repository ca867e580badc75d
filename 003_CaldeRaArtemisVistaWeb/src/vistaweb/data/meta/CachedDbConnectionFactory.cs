/*
 * Turns another factory into a one-connection source. The first getConnection asks the base
 * factory once, caches the result and drops the base factory. Every later call returns that same
 * connection, reopening it if it was closed. A lock object serializes these calls, so concurrent
 * callers share one connection rather than each creating one. Dispose closes the cached connection
 * and clears every field, so the instance hands out nothing afterwards.
 */
using log4net;

namespace veldania.med.vistaweb.data.meta
{
    using System;
    using System.Data;

    /// <summary>
    /// A holder of a single cached connection for given single use
    /// </summary>
    public class CachedDbConnectionFactory : IDbConnectionFactory, IDisposable
    {
        protected IDbConnectionFactory  baseFactory;
        protected IDbConnection         connection;
        protected Object                lockObject;
        protected ILog      logger;

        /// <summary>
        /// Private, so the logger and lock object are always set up through the chained call from
        /// the public constructor.
        /// </summary>
        private CachedDbConnectionFactory() 
        {
			this.logger = LogManager.GetLogger(this.GetType());

			this.lockObject = new Object();
        }
        
        public CachedDbConnectionFactory(IDbConnectionFactory mainFactory) : this()
        {
            this.baseFactory = mainFactory;
        }
        
        public virtual void Dispose()
        {
            this.baseFactory = null;
            if(this.connection != null)
            {
                this.connection.Close();
            }
            this.connection = null;
            this.lockObject = null;

            if (this.logger != null && this.logger.IsDebugEnabled)
            {
                this.logger.Debug(this + " has been disposed");
            }
            this.logger = null;
        }
        
        #region Methods (IDbConnection Implementations)

            public virtual IDbConnection getConnection()
            {
                // Dispose sets lockObject to null, and lock on a null reference throws, so this
                // must not be called after Dispose.
                lock(this.lockObject)
                {
					bool isDebugEnabled = this.logger.IsDebugEnabled;
					if (this.connection == null)
					{
						if (isDebugEnabled)
						{
							this.logger.Debug(this.GetHashCode() + ":connection null; attempting to create a new connection from the base factory");
						}
						this.connection = this.baseFactory.getConnection();
						if (isDebugEnabled)
						{
							this.logger.Debug(this.GetHashCode() + ":connection " + this.connection + " created: will be cached and base factory " + baseFactory + " discarded");
						}
						// Once the base factory is dropped, this instance can never make a new
						// connection; it can only reopen the cached one.
						this.baseFactory = null;
					}
					// Only the Closed state triggers Open; any other state, such as Broken, is
					// returned as is.
					if (this.connection.State.Equals(ConnectionState.Closed))
					{
						if (isDebugEnabled)
						{
							this.logger.Debug(this.GetHashCode() + ":cached connection " + this.connection + " is closed: openning...");
						}
						this.connection.Open();
						if (isDebugEnabled)
						{
							this.logger.Debug(this.GetHashCode() + ":cached connection " + this.connection + " is now open");
						}
					}
					if (isDebugEnabled)
					{
						this.logger.Debug(this.GetHashCode() + ":returning cached connection " + this.connection);
					}
					return this.connection;
                }
            }

        #endregion Methods (IDbConnection Implementations)

    }
}
