/*
 * Command objects that each make one execute call on a given IDbCommand and keep its return value,
 * so that RetryCommandWrapper can repeat the same call against a command until it succeeds. The
 * result is stored only when the call returns, and getResult hands it over once.
 */
using System;
using System.Data;

namespace veldania.med.vistaweb.data.meta
{
    /// <summary>
    /// Base class for executors that run a single command method
    /// </summary>
    public abstract class AbstractExecutor : ICommandExecutor
    {
		protected object result;

        #region IDbCommandExecutor Interface Implementations

		public abstract void executeMethod(IDbCommand command);
        
        /// <summary>
        /// Returns the runtime type name, such as 'ExecuteScalar', which RetryCommandWrapper puts
        /// in its log messages.
        /// </summary>
        public string getMethodName()
        {
            return this.GetType().Name;
        }
        
		/// <summary>
		/// Clears the stored result on read, so a second call returns null until executeMethod
		/// succeeds again.
		/// </summary>
		public object getResult()
		{
			Object ret = this.result;
			this.result = null;
			return ret;
		}
        #endregion IDbCommandExecutor Interface Implementations
        
    }

	public class ExecuteNonQuery : AbstractExecutor
	{
		public ExecuteNonQuery()
		{
		}

		public override void executeMethod(IDbCommand command)
        {
			this.result = command.ExecuteNonQuery();
        }
	}

	public class ExecuteReader : AbstractExecutor
	{
		public ExecuteReader()
		{
		}

		public override void executeMethod(IDbCommand command)
        {
			this.result = command.ExecuteReader();
        }
	}

	public class ExecuteReaderWithBehavior : AbstractExecutor
	{
		protected CommandBehavior   behav;

		public ExecuteReaderWithBehavior(CommandBehavior behavior)
		{
			this.behav = behavior;
		}

		public override void executeMethod(IDbCommand command)
        {
			this.result = command.ExecuteReader(this.behav);
        }
	}

	public class ExecuteScalar : AbstractExecutor
	{
		public ExecuteScalar()
		{
		}

		public override void executeMethod(IDbCommand command)
        {
			this.result = command.ExecuteScalar();
        }
	}
}
