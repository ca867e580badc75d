/*
 * A command facade returned by DbConnectionRetryWrapper.CreateCommand. It keeps no command of its
 * own: every member reads the wrapper's CurrentCommand, so a Dispose, or a newer CreateCommand on
 * the same wrapper, changes what it acts on. The four execute methods pass an executor to
 * executeGeneric. That method tries the inner command up to RetrySize times and, after each
 * failure, points the inner command at a new connection from the wrapper before trying again.
 */
using log4net;

namespace veldania.med.vistaweb.data.meta
{
    using System;
    using System.Data;

	public class RetryCommandWrapper : IDbCommand, IDbCommandWrapper
	{
        protected DbConnectionRetryWrapper _wrapper;
        protected ILog _logger;

		/// <summary>
		/// The logger is shared with the wrapper that created this object; a null logger disables
		/// logging, because every log call checks it first.
		/// </summary>
		public RetryCommandWrapper(DbConnectionRetryWrapper wrapper, ILog logger)
		{
			this._wrapper = wrapper;
			this._logger = logger;
		}

		/// <summary>
		/// Throws only when the wrapper exists and its current command has been cleared, as Dispose
		/// here or the wrapper's Close does.
		/// </summary>
		protected virtual void assertCommandNotDisposed()
		{
            if (this._wrapper != null && _wrapper.CurrentCommand == null)
            {
				throw new Exception("cannot perform operation on a command that has been disposed");
			}
		}

		// simple delegates
		public virtual void Cancel()
		{
            this.assertCommandNotDisposed();

			bool debug		= (this._logger != null && this._logger.IsDebugEnabled);
            if (debug)
            {
                this._logger.Debug(this.GetHashCode() +
                    " command cancelling");
            }
			_wrapper.CurrentCommand.Cancel();
            if (debug)
            {
                this._logger.Debug(this.GetHashCode() +
                    " command cancelled");
            }
		}

		public virtual IDbDataParameter CreateParameter()
		{
            this.assertCommandNotDisposed();

			return _wrapper.CurrentCommand.CreateParameter();
		}

        public virtual void Dispose()
        {
            this.assertCommandNotDisposed();

            bool debug = (this._logger != null && this._logger.IsDebugEnabled);
            if (_wrapper.CurrentCommand != null)
            {
				if( debug)
				{
					this._logger.Debug(this.GetHashCode() + " command disposing");
				}
                _wrapper.CurrentCommand.Dispose();
            }
            // Clearing the shared field makes every later use of this object, and of any other
            // command from the same wrapper, fail the not-disposed check.
            _wrapper.CurrentCommand = null;
			if( debug)
			{
				this._logger.Debug(this.GetHashCode() + " command disposed");
			}
        }

		/// <summary>
		/// Trace with RetrySize 2: try 1 throws, so the inner command's connection is replaced and
		/// try 2 runs. If try 2 succeeds, the method returns and the executor holds the result. If
		/// it throws, the connection is replaced once more and an exception is raised. The command
		/// text, parameters and other settings stay on the same inner command across tries.
		/// </summary>
		protected virtual void executeGeneric(ICommandExecutor executor)
		{
            this.assertCommandNotDisposed();

			bool debug		= (this._logger != null && this._logger.IsDebugEnabled);
			Exception lastCatch	= null;
			for (int i = 0; i < _wrapper.RetrySize; ++i)
			{
				if( debug)
				{
					this._logger.Debug(this.GetHashCode() + ":trying " + executor.getMethodName() + " " + (i+1) + " of " + _wrapper.RetrySize);
				}
                this.assertCommandNotDisposed();
				try
				{
					executor.executeMethod(_wrapper.CurrentCommand);
					if( debug)
					{
						this._logger.Debug(this.GetHashCode() + ":" + executor.getMethodName() + " method completed");
					}
					return;
				}
				catch (Exception ex)
				{
					lastCatch = ex;
					if( debug)
					{
						this._logger.Debug(this.GetHashCode() + ":" + executor.getMethodName() + " failed on try " +
							(i+1) + " of " + _wrapper.RetrySize, ex);
					}
				}
				//  it would only reach this point after an error
				_wrapper.CurrentCommand.Connection = 
                    _wrapper.getNewConnection(_wrapper.CurrentCommand.Connection);
			}
			// Reached only when every try has failed. The last failure has already swapped in a
			// new connection, and only the last exception's message is carried into the new
			// Exception.
			throw new Exception(lastCatch.Message);
		}

		public virtual int ExecuteNonQuery()
		{
			ICommandExecutor exec = new ExecuteNonQuery();
			this.executeGeneric(exec);
			// The boxed int from ExecuteNonQuery is unboxed here; getResult also clears the
			// executor.
			return (Int32)exec.getResult();
		}

		public virtual IDataReader ExecuteReader()
		{
            ICommandExecutor exec = new ExecuteReader();
			this.executeGeneric(exec);
            return (IDataReader)exec.getResult();
		}

		public virtual IDataReader ExecuteReader(CommandBehavior behavior)
		{
			ICommandExecutor exec = 
				new ExecuteReaderWithBehavior(behavior);
			this.executeGeneric(exec);
			return (IDataReader)exec.getResult();
		}

		public virtual Object ExecuteScalar()
		{
			ICommandExecutor exec = new ExecuteScalar();
			this.executeGeneric(exec);
			return exec.getResult();
		}

        // properties
		public virtual string CommandText
		{
			get 
            {
                this.assertCommandNotDisposed();
				return _wrapper.CurrentCommand.CommandText;
			}
			set 
            {
                this.assertCommandNotDisposed();
				_wrapper.CurrentCommand.CommandText = value;
			}
		}

		public virtual int CommandTimeout
		{
			get 
            {
                this.assertCommandNotDisposed();
				return _wrapper.CurrentCommand.CommandTimeout;
			}
			set 
            {
                this.assertCommandNotDisposed();
				_wrapper.CurrentCommand.CommandTimeout = value;
			}
		}

		public virtual CommandType CommandType
		{
			get 
            {
                this.assertCommandNotDisposed();
				return _wrapper.CurrentCommand.CommandType;
			}
			set 
            {
                this.assertCommandNotDisposed();
				_wrapper.CurrentCommand.CommandType = value;
			}
		}

		public virtual IDbConnection Connection
		{
			get 
            {
				// Returns the connection wrapper, not the inner connection. The setter discards
				// any assigned connection, because reconnection goes through the wrapper's
				// getNewConnection.
				if (!_wrapper.IgnoreCommandConnectionMethods)
                {
					throw new Exception("unsupported operation");
				}
				return _wrapper;
			}
			set 
            {
				if (!_wrapper.IgnoreCommandConnectionMethods)
                {
					throw new Exception("unsupported operation");
				}
			}
		}

		public virtual IDataParameterCollection Parameters
		{
			get 
            {
                this.assertCommandNotDisposed();
				return _wrapper.CurrentCommand.Parameters;
			}
		}

		public virtual IDbTransaction Transaction
		{
			get 
            {
                this.assertCommandNotDisposed();
				return _wrapper.CurrentCommand.Transaction;
			}
			set 
            {
                this.assertCommandNotDisposed();
				_wrapper.CurrentCommand.Transaction = value;
			}
		}

		public virtual UpdateRowSource UpdatedRowSource
		{
			get 
            {
                this.assertCommandNotDisposed();
				return _wrapper.CurrentCommand.UpdatedRowSource;
			}
			set 
            {
                this.assertCommandNotDisposed();
				_wrapper.CurrentCommand.UpdatedRowSource = value;
			}
		}
        
        /// <summary>
        /// Unlike the other members, this skips the disposed check and returns null once the
        /// command has been cleared.
        /// </summary>
        public virtual IDbCommand DbCommand
        {
            get 
            {
                return this._wrapper.CurrentCommand;
            }
        }

        public virtual void Prepare()
        {
            this.assertCommandNotDisposed();
			_wrapper.CurrentCommand.Prepare();
        }
	}
}
