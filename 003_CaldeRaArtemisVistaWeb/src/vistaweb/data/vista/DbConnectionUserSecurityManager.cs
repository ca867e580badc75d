using System;
using System.Data;
using Antlr.StringTemplate;
using log4net;

using veldania.med.garrolor.security;

using veldania.med.vistaweb.data.meta;

namespace veldania.med.vistaweb.data.vista {
	/// <summary>
	/// Handles user security on the server using a database connection
	/// for persistence.
	/// </summary>
	public class DbConnectionUserSecurityManager : IUserSecurityManager
	{
		protected IBase64CryptoProvider _cryptoProvider;
		protected IDbConnectionFactory connectionFactory;
		protected ILog logger;
		protected StringTemplateGroup templateGroup;

		/// <summary>
		/// Default constructor
		/// </summary>
		public DbConnectionUserSecurityManager() 
		{
			// Uses the runtime type, so subclasses log under their own name.
			logger = LogManager.GetLogger(GetType());
		}

		/// <summary>
		/// Use this constructor to set up the initial data (template group)
		/// and database connection factory needed for the
		/// other method calls.
		/// </summary>
		/// <param name="templateGroup">source of the templates this class uses for
		/// persisting session data.
		/// </param>
		/// <param name="connectionFactory">provides connection objects to
		/// the database
		/// </param>
		public DbConnectionUserSecurityManager(StringTemplateGroup templateGroup, IDbConnectionFactory connectionFactory) : this()
		{
			// Both must be set before other calls. The default constructor leaves them null.
			TemplateGroup = templateGroup;
			DbConnectionFactory = connectionFactory;
		}

		/// <summary>
		/// Get the user ID for the given VISTA principal
		/// </summary>
		/// <param name="connection">the DB connection to use</param>
		/// <param name="vPrincipal">the VISTA principal to analyse</param>
		/// <returns>
		/// A user ID (always > -1) if the user already exists in the database
		/// from a previous login.  Otherwise a user ID is generated and
		/// returned.
		/// </returns>
		protected virtual int getOrMakeUserId(IDbConnection connection, veldania.med.garrolor.security.IPrincipal vPrincipal)
		{
			bool debug = logger.IsDebugEnabled;
			if (debug)
			{
				logger.Debug("getOrMakeUserId: trying to get existing user ID");
			}
			// getUserId returns -1 when no row matches. After insertUser the id is read back, and
			// it is -1 again if still no row matches.
			int userId = getUserId(connection, vPrincipal);
			if (userId > -1)
			{
				if (debug)
				{
					logger.Debug("getOrMakeUserId: found existing user ID");
				}
				return userId;
			}
			if (debug) 
			{
				logger.Debug("getOrMakeUserId: setting up new user");
			}
			insertUser(connection, vPrincipal);
			
			if (debug)
			{
				logger.Debug("getOrMakeUserId: trying to get existing user ID");
			}
			return getUserId(connection, vPrincipal);
		}
		
		/// <value>
		/// returns a string for use in logging expections caught in
		/// removeUserPrincipal, given the session ID
		/// </value>
		public static String getRemoveException(String sessionId)
		{
			return "error removing user principal with sessionId=" + sessionId;
		}

		/// <value>
		/// returns a string for use in logging expections caught in
		/// setUserPrincipal, given the session ID
		/// </value>
		public static String getSetPrincipalErrorMessage(String sessionId)
		{
			return "error setting user principals with sessionId=" + sessionId;
		}

		/// <summary>
		/// Get the user ID using the given connection and using the
		/// given VISTA principal to look for the user in the VISTA
		/// data in the database.
		/// </summary>
		/// <param name="connection">The database connection to use</param>
		/// <param name="prin">The VISTA principal to analyse</param>
		/// <returns>user ID if the user exists already in the database,
		/// otherwise a user ID equal to -1.
		/// </returns>
		protected virtual int getUserId(IDbConnection connection, veldania.med.garrolor.security.IPrincipal prin)
		{
			bool debug = logger.IsDebugEnabled;
			if (debug)
			{
				logger.Debug("getUserId: setting up template");
			}
			// The query is expected to give USER_ID in column 0 and the stored national ID in
			// column 1.
			StringTemplate template = templateGroup.GetInstanceOf("selectCprsUsers");
			// The principal must be a VistaPrincipal, otherwise the cast throws.
			VistaPrincipal vPrin = (VistaPrincipal)prin;
			template.SetAttribute("siteId", vPrin.SiteId);
			template.SetAttribute("userDuz", vPrin.UserDuz);
			if (debug)
			{
				logger.Debug(template.ToDebugString());
				logger.Debug("getUserId: running query");
			}
			IDbCommand command = connection.CreateCommand();
			command.CommandText = template.ToString();
			int userId = -1;
			IDataReader rdr = null;
			try 
			{
				rdr = command.ExecuteReader();
				if (debug)
				{
					logger.Debug("getUserId: processing results");
				}
				String nationalId = null;
				int rid = -1;
				// Several rows may share site and DUZ. The first row whose national ID matches
				// supplies the id.
				while (rdr.Read())
				{
					// Rows with a null USER_ID are skipped.
					if (rdr.IsDBNull(0)==false)
					{
						// get the USER_ID
						Object o = rdr[0];
						try 
						{
							rid = int.Parse(o.ToString());
						}
						catch (Exception ex)
						{
							logger.Error(ex);
							throw ex;
						}
						
						// get the VISTA NATIONAL ID
						o = rdr[1];
						if (o == null) 
						{
							throw new Exception("missing national ID from the query");
						}
						nationalId = o.ToString();
						if (_cryptoProvider != null) 
						{
							try 
							{
								// A decryption failure is swallowed, and the stored form is
								// compared as it is.
								nationalId = _cryptoProvider.decryptFromBase64(nationalId);
							}
							catch (Exception ex)
							{
								if (debug)
								{
									logger.Debug("error decrypting "+nationalId, ex);
								}
							}
						}
						if (nationalId.Equals(vPrin.UserNationalId))
						{
							// Returning here still runs the finally block, which closes the reader
							// and disposes the command.
							return rid;
						}
					}
				}
			}
			finally
			{
				if (rdr!=null) 
				{
					rdr.Close();
					rdr.Dispose();
				}
				command.Dispose();
				if (debug)
				{
					logger.Debug("getUserId: returning value="+userId);
				}
			}
			return userId;
		}
			
		/// <summary>
		/// Get the user principal associated with the session ID
		/// </summary>
		/// <param name="sessionId">HTTP session ID</param>
		/// <returns>A user principal or null if one cannot be found</returns>
		public virtual IPrincipal getUserPrincipal(String sessionId) 
		{

			bool debug = logger.IsDebugEnabled;
			if (debug)
			{
				logger.Debug("getUserPrincipal: setting up template");
			}
			StringTemplate template = templateGroup.GetInstanceOf("vistaUserDataGet");

			// we want to return results who's effective parameters are
			// on or before these date and time values
			template.SetAttribute("date", DateTime.Now);
			template.SetAttribute("sessionId", sessionId);

			IDbConnection connection = null;
			IDataReader reader       = null;
			IPrincipal principal     = null;
			
			try 
			{
				connection = connectionFactory.getConnection();
				IDbCommand command = connection.CreateCommand();
				command.CommandText = template.ToString();
				if (debug)
				{
					logger.Debug(template.ToDebugString());
					logger.Debug("getUserPrincipal: executing query");
				}
				reader = command.ExecuteReader();
				if (debug) 
				{
					logger.Debug("getUserPrincipal: user data call returned");
				}
				while (reader.Read())
				{
					// Column order of vistaUserDataGet is: session type, national ID, DUZ, user
					// name, site ID, site name, principal ID. GetString throws on a database null.
					string sessionType = reader.GetString(0);
					string nationalId  = reader.GetString(1);
					if (_cryptoProvider != null) 
					{
						nationalId = _cryptoProvider.decryptFromBase64(nationalId);
					}
					string userDuz     = reader.GetString(2);
					string userName    = reader.GetString(3);
					string siteId      = reader.GetString(4);
					string siteName    = reader.GetString(5);
					string principalId = reader.GetString(6);
					// The caret order differs from the column order, for example
					// "N^Name^SiteName^S^D^P^" with a trailing caret.
					String value       = nationalId + "^" + userName + "^" + siteName + "^" + siteId + "^" + userDuz + "^" + principalId + "^";
					// Only the first row is turned into a principal. Without rows, null is
					// returned.
					if (sessionType != null && value != null)
					{
						if (debug)
						{
							logger.Debug("getUserPrincipal: user principal created");
						}
						principal = new VistaPrincipal(siteId, value);
						break;
					}
				}
			}
			finally 
			{
				// The connection is closed even when the query throws. A failure to close is only
				// logged.
				if (reader != null && !reader.IsClosed)
				{
					reader.Close();
				}
				if (connection != null)
				{
					if (debug)
					{
						logger.Debug("getUserPrincipal: closing connection");
					}
					try 
					{
						connection.Close();
					}
					catch (Exception ex)
					{
						logger.Error("error closing connection",ex);
					}
				}
				if (debug)
				{
					logger.Debug("getUserPrincipal: returning a "+(principal==null? "null" : "principal object"));
				}
			}
			return principal;
		}

		/// <summary>
		/// Insert the user into the database table that keep track of
		/// database generated user IDs corrolated to VISTA IENs.
		/// </summary>
		/// <param name="connection">the database connection</param>
		/// <param name="principal">the VISTA user</param>
		protected virtual void insertUser(IDbConnection connection, IPrincipal principal)
		{
			bool debug = logger.IsDebugEnabled;

			if (debug)
			{
				logger.Debug("insertUser:setting up template");
			}
			StringTemplate template = templateGroup.GetInstanceOf("insertCprsUsers");
			VistaPrincipal vPrin = (VistaPrincipal)principal;
			template.SetAttribute("siteId", vPrin.SiteId);
			template.SetAttribute("siteName", vPrin.SiteName);
			template.SetAttribute("userDuz", vPrin.UserDuz);
			template.SetAttribute("userName", vPrin.UserName);
			string secureNationalId = null;
			// With no provider the national ID is stored as given. Reads decrypt only when a
			// provider is set, so writers and readers need the same setting.
			if (_cryptoProvider == null) 
			{
				secureNationalId = vPrin.UserNationalId;
			} 
			else
			{
				if (debug)
				{
					logger.Debug("encrypting the users national ID");
				}
				secureNationalId = _cryptoProvider.encryptToBase64(vPrin.UserNationalId);
			}
			template.SetAttribute("userNationalId", secureNationalId);

			if (debug)
			{
				logger.Debug(template);
				logger.Debug("insertUser: running query");
			}
			IDbCommand command = connection.CreateCommand();
			command.CommandText = template.ToString();
			int result = -1;
			try 
			{ 
				result = command.ExecuteNonQuery();
			}
			finally
			{
				command.Dispose();
				if (debug)
				{
					logger.Debug("insertUser: done, result="+result);
				}
			}
		}

		/// <summary>
		/// Remove the user principal from the database asscociated with
		/// the session ID.
		/// </summary>
		/// <param name="sessionId">HTTP session ID</param>
		/// <returns>true if successful</returns>
		public virtual bool removeUserPrincipal(String sessionId)
		{
			// A null or empty session id returns false without opening a connection.
			if (sessionId == null || sessionId.Length < 1)
			{
				return false;
			}
			bool debug = logger.IsDebugEnabled;
			
			if (debug)
			{
				logger.Debug("removeUserPrincipal:getting DB connection");
			}
			IDbConnection connection = null;
			try
			{
				connection = connectionFactory.getConnection();

				if (debug)
				{
					logger.Debug("removeUserPrincipal:trying to remove user principal");
				}
				removeUserPrincipal(connection,sessionId);
			}
			catch (Exception ex)
			{
				logger.Error(getRemoveException(sessionId), ex);
				// Logged and rethrown, so database errors reach the caller instead of a false
				// result.
				throw ex;
			}
			finally
			{
				if (debug)
				{
					logger.Debug("removeUserPrincipal:closing DB connection");
				}
				if (connection!=null)
				{
					try
					{
						connection.Close();
					}
					catch (Exception ex)
					{
						logger.Error("error closing a connection", ex);
					}
				}
			}
			if (debug)
			{
				logger.Debug("removeUserPrincipal: done");
			}
			return true;
		}
		
		/// <summary>
		/// Remove the user principal from the database using the given
		/// database connection.
		/// </summary>
		/// <param name="connection">database connection</param>
		/// <param name="sessionId">the HTTP session ID</param>
		protected virtual void removeUserPrincipal(IDbConnection connection, String sessionId)
		{
			bool debug = logger.IsDebugEnabled;
			if (debug)
			{
				logger.Debug("removeUserPrincipal: setting up template");
			}
			StringTemplate template = templateGroup.GetInstanceOf("vistaUserDataRemove");
			template.SetAttribute("date", DateTime.Now);
			template.SetAttribute("sessionId", sessionId);
			
			IDbCommand command = connection.CreateCommand();
			command.CommandText = template.ToString();
			if (debug)
			{
				logger.Debug(template.ToDebugString());
				logger.Debug("removeUserPrincipal: executing query");
			}
			int result = -1;
			try 
			{
				result = command.ExecuteNonQuery();
			}
			finally
			{
				command.Dispose();
				if (debug)
				{
					logger.Debug("removeUserPrincipal: query result="+result);
				}
			}
		}
		
		/// <summary>
		/// Make the VISTA principal in the given array of principals
		/// the user principal for the session associated with the
		/// session ID provided.
		/// </summary>
		/// <param name="sessionId">uniquely identifies the http session</param>
		/// <param name="principals">the user principals</param>
		/// <returns>true if successful</returns>
		public virtual bool setUserPrincipal(String sessionId, veldania.med.garrolor.security.IPrincipal[] principals) 
		{
			// Empty principals or an empty session id return false without touching the database.
			if (principals != null && principals.Length>=1 && sessionId != null && sessionId.Length>=1)
			{
				VistaPrincipal vistaPrin = null;
				IPrincipal entryPrin     = null;
			
				bool debug = logger.IsDebugEnabled;
				if (debug)
				{
					logger.Debug("setUserPrincipal: getting connection");
				}
				IDbConnection connection = null;
				try
				{
					// The session's existing row is removed before the search. If no
					// VistaPrincipal is found, the session is left without one and false is
					// returned.
					connection = connectionFactory.getConnection();

					if (debug)
					{
						logger.Debug("setUserPrincipal: setting up principals");
					}
					
					/* Get rid of the current setting before
					 * we make another.
					 */
					removeUserPrincipal(connection, sessionId);

					// extract the principals from the collection provided.
					for (int i=0; i<principals.Length; ++i)
					{
						// The scan stops once both kinds are seen. [V1, V2, E] stores V2, while
						// [V1, E, V2] stores V1.
						if (VistaPrincipal.isVistaPrincipal(principals[i]))
						{
							vistaPrin = (VistaPrincipal)principals[i];
							if (entryPrin != null) 
							{
								break;
							}
						} 
						else if ("vistaweb.entry".Equals(principals[i].Name))
						{
							// A principal named "vistaweb.entry" supplies the session type.
							entryPrin = principals[i]; 
							if (vistaPrin != null)
							{
								break;
							}
						}
					}					
					if (vistaPrin != null)
					{
						if (debug)
						{
							logger.Debug("setUserPrincipal: setting principal(s)");
						}
						setUserPrincipal(connection, sessionId, vistaPrin, entryPrin);
						if (debug)
						{
							logger.Debug("setUserPrincipal: principal(s) set");
						}
						return true;
					}
				}
				finally
				{
					if (connection!=null)
					{
						if (debug)
						{
							logger.Debug("setUserPrincipal: closing connection");
						}
						try
						{
							connection.Close();
						} 
						catch (Exception ex)
						{
							logger.Error("error closing a database connection", ex);
						}
					}
				}
				if (debug)
				{
					logger.Debug("setUserPrincipal: no principal set");
				}
			}
			return false;
		}

		/// <summary>
		/// Make the VISTA principal in the given array of principals
		/// the user principal for the session associated with the
		/// session ID provided.  Use the supplied connection when
		/// inserting the data into a database.
		/// </summary>
		/// <param name="connection">database connection</param>
		/// <param name="sessionId">uniquely identifies the http session</param>
		/// <param name="vistaPrinc">the VISTA principal to store</param>
		/// <param name="entryPrinc">the entry point principal to store</param>
		protected virtual void setUserPrincipal(IDbConnection connection, String sessionId, VistaPrincipal vistaPrinc, IPrincipal entryPrinc)
		{
			bool debug = logger.IsDebugEnabled;

			if (debug)
			{
				logger.Debug("setUserPrincipal(internal): getOrMakeUserId");
			}
			// The user row is created on first use for this site, DUZ and national ID.
			int userId = getOrMakeUserId(connection,vistaPrinc);

			if (debug)
			{
				logger.Debug("setUserPrincipal(internal): setting up template");
			}
			StringTemplate template = templateGroup.GetInstanceOf("vistaUserDataInsert");

			// Without an entry principal the sessionType attribute stays unset in the template.
			if (entryPrinc != null) 
			{
				template.SetAttribute("sessionType", entryPrinc.Value);
			}
			
			// these are effective dates for the session data
			template.SetAttribute("effectiveDate", DateTime.Now);

			// these are keys to the session data
			template.SetAttribute("sessionId", sessionId);
			
			// these are the actual data to store
			template.SetAttribute("name", vistaPrinc.Name);
			// This can be -1 when the insert produced no matching row.
			template.SetAttribute("userId", userId);
			
			IDbCommand command = connection.CreateCommand();
			if (debug)
			{
				logger.Debug(template.ToDebugString());
				logger.Debug("setUserPrincipal(internal): running query");
			}
			command.CommandText = template.ToString();

			int result = -1;
			try
			{
				result = command.ExecuteNonQuery();
			} 
			finally
			{
				command.Dispose();
				if (debug)
				{
					logger.Debug("setUserPrincipal(internal): principal data set for sessionId="+sessionId+" result="+result);
				}
			}
		}

		/// <value>
		/// provides a reference to the BASE64 crypto provider used
		/// to encrypt the national identity of the user before writing
		/// their user data to the database.
		/// 
		/// No encryption takes place if this is left set to null.
		/// 
		/// If not null, the crypto provider is expected to decrypt
		/// when the session data is obtained from the database.
		/// </value>
		public virtual IBase64CryptoProvider CryptoProvider
		{
			get { return _cryptoProvider; }
			set { _cryptoProvider = value; }
		}

		/// <value>
		/// the connectionFactory to get a database connection with to use
		/// in all calls.
		/// </value>
		public virtual IDbConnectionFactory DbConnectionFactory
		{
			get { return connectionFactory; }
			set { connectionFactory = value; }
		}

		/// <value>
		/// the template group to get templates from to use in all calls.
		/// </value>
		public virtual StringTemplateGroup TemplateGroup
		{
			get { return templateGroup; }
			set { templateGroup = value; }
		}
		
	}

}
