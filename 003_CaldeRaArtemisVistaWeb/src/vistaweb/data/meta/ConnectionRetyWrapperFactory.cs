/*
 * Decorates another factory so that each connection it produces is wrapped in a
 * DbConnectionRetryWrapper. The wrapper keeps the parent factory so it can get replacement
 * connections when a command fails. Every call gets a fresh connection from the parent; nothing is
 * cached here.
 */
using log4net;

namespace veldania.med.vistaweb.data.meta
{
    using System.Data;

    /// <summary>
    /// Class that wraps connect methods with retry
    /// </summary>
    public class ConnectionRetyWrapperFactory : IDbConnectionFactory
    {
        #region Fields

        protected bool                  _closeDispose;
        protected IDbConnectionFactory  _factory;
        protected ILog                  _logger;
        protected int                   _tryCount;

        #endregion Fields


        #region Constructors

        /// <summary>
        /// Defaults are two tries and close-disposes on. The public constructors chain through here
        /// and override only the values they are given.
        /// </summary>
        private ConnectionRetyWrapperFactory()
        {
			_logger		= LogManager.GetLogger(this.GetType());
            _tryCount	= 2;
			_closeDispose = true;
        }
        
        public ConnectionRetyWrapperFactory(IDbConnectionFactory parentFactory) : this()
        {
            _factory = parentFactory;
        }
        
        public ConnectionRetyWrapperFactory(IDbConnectionFactory parentFactory, int tryCount) : this(parentFactory)
        {
            _tryCount = tryCount;
        }
        
        public ConnectionRetyWrapperFactory(IDbConnectionFactory parentFactory, int tryCount, bool closeDispose) : this(parentFactory, tryCount)
        {
            _closeDispose = closeDispose;
        }

        #endregion Constructors


        #region Methods
        
        public virtual IDbConnection getConnection()
        {
            // The parent's connection is obtained before wrapping, so the wrapper starts with a
            // live connection and asks the factory again only on retry.
            IDbConnection ret = new DbConnectionRetryWrapper(_factory.getConnection(), _factory, _tryCount, _closeDispose);
            if (_logger != null && _logger.IsDebugEnabled)
            {
                _logger.Debug(this.GetHashCode() +	" returning wrapped connection " + ret + 
					" with tryCount=" + _tryCount + " factory=" + _factory + " closeDispose=" + _closeDispose);
            }
            return ret;
        }
        
        #endregion Methods
        
    }
}
