/*
 * Base for connection factories: it keeps the connection string and, in step with it, a copy with
 * the password masked, so subclasses can log the string without exposing it. Setting
 * ConnectionString refreshes both fields. Subclasses supply getConnection and read the two
 * protected fields directly.
 */
using log4net;

namespace veldania.med.vistaweb.data.meta
{
    using System;
    using System.Data;

    /// <summary>
    /// Abstract Class For IDbConnectionFactory Implementations
    /// </summary>
    public abstract class AbstractConnectionFactory : IDbConnectionFactory
    {
        protected string connectionString;
        protected string connStringSansPassword;
        protected ILog logger;

        public AbstractConnectionFactory()
        {			
			// The logger is keyed to the runtime type, so each subclass logs under its own name.
			this.logger = LogManager.GetLogger(this.GetType());
        }
        
		/// <summary>
		/// Finds the first 'password' with a case-insensitive search and replaces everything from
		/// that word up to the next semicolon (or the end) with eight x's. For example,
		/// 'Server=a;Password=pw;Db=b' gives 'Server=a;xxxxxxxx;Db=b'. Null, and strings without
		/// the word, are returned unchanged.
		/// </summary>
		public static string getConnectionStringSansPassword(string aString)
		{
			if (aString == null)
			{
				return aString;
			}
			string lower = aString.ToLower();
			int passIndex = lower.IndexOf("password");
			if (passIndex < 0)
			{
				return aString;
			}
			int semiIndex = lower.IndexOf(';', passIndex);
			if (semiIndex < 0)
			{
				semiIndex = lower.Length;
			}
			return aString.Substring(0, passIndex) + "xxxxxxxx" + aString.Substring(semiIndex);
		}

        #region Methods (IDbConnectionFactory Interface Implementations)

            //+
            /// <summary>
            /// Gets a connection based upon the connection string
            /// </summary>
            public abstract IDbConnection getConnection();
            
            //+
            /// <summary>
            /// Gets and sets the connection string
            /// </summary>
            public virtual string ConnectionString
            {
                get {return this.connectionString;}
                set {
					this.connectionString = value;
					this.connStringSansPassword = getConnectionStringSansPassword(value);
				}
            }

        #endregion Methods (IDbConnectionFactory Interface Implementations)


        #region Methods (Implementations Specific To This Class)

            #region Creation

            #endregion Creation

        #endregion Methods (Implementations Specific To This Class)

    }

}
