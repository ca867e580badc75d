/*
 * Tests the PostgreSQL-backed session-user store and the connection factories under it, each test
 * on its own new schema from Postgres.newStore. The first test stores VistA principals per session
 * through SQL templates, with the national id encrypted by AES and Base64-encoded. It reads them
 * back, checks the stored table and removes one session. The second test kills a connection's
 * server process to show the retry wrapper reruns a command. It also shows the cached factory
 * hands back one open connection.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using Antlr.StringTemplate;
using Backend.Tests.Support;
using Npgsql;
using StandIns;
using veldania.med.garrolor.security;
using veldania.med.garrolor.templates;
using veldania.med.vistaweb.data.meta;
using veldania.med.vistaweb.data.vista;
using Xunit;

namespace Backend.Tests.Services
{
	public class SessionStoreTests
	{
		/// <summary>
		/// Loads the SQL templates from vistaweb/sql with a string renderer and a DateTime
		/// renderer.
		/// </summary>
		static StringTemplateGroup sqlTemplates()
		{
			StringTemplateFactory factory = new StringTemplateFactory();
			factory.GroupName = "vistaweb";
			factory.TemplatePath = Path.Combine("vistaweb", "sql");
			factory.Renderers = new Hashtable { { typeof(string), new SqlStringRenderer() }, { typeof(DateTime), new DateTimeRenderer() } };
			return (StringTemplateGroup)factory.GetObject();
		}

		[Fact]
		public void VistaUserIsStoredReadBackAndRemovedPerSession()
		{
			// Each test gets its own schema, so rows from other tests never show up in the counts
			// below.
			PostgreSqlConnectionFactory database = new PostgreSqlConnectionFactory(Postgres.newStore());
			AesCryptoProvider aes = new AesCryptoProvider();
			aes.KeyString = "0123456789abcdef";
			aes.IvString = "abcdefghijklmnop";
			DbConnectionUserSecurityManager store = new DbConnectionUserSecurityManager(sqlTemplates(), new ConnectionRetyWrapperFactory(database));
			store.CryptoProvider = new Base64CryptoProviderWrapper(aes);

			// The caret pieces are national id, name, site name, an empty piece, then the DUZ, as
			// the assertions below read them back. The apostrophe in the name must survive the SQL
			// templates.
			VistaPrincipal user = new VistaPrincipal("506", "666001234^O'BRIEN,JOHN^ANN ARBOR^^10958");
			Assert.True(store.setUserPrincipal("session-1", new IPrincipal[] { new EntryPrincipal("cprs"), user }));
			Assert.True(store.setUserPrincipal("session-2", new IPrincipal[] { user }));
			// A set holding no VistaPrincipal stores nothing and returns false.
			Assert.False(store.setUserPrincipal("session-3", new IPrincipal[] { new EntryPrincipal("cprs") }));

			VistaPrincipal back = (VistaPrincipal)store.getUserPrincipal("session-1");
			Assert.Equal("vista:506", back.Name);
			Assert.Equal("506", back.SiteId);
			Assert.Equal("666001234", back.UserNationalId);
			Assert.Equal("O'BRIEN,JOHN", back.UserName);
			Assert.Equal("ANN ARBOR", back.SiteName);
			Assert.Equal("10958", back.UserDuz);
			Assert.Equal("10958", ((VistaPrincipal)store.getUserPrincipal("session-2")).UserDuz);

			using (IDbConnection connection = database.getConnection())
			{
				IDbCommand count = connection.CreateCommand();
				// Count and smallest national id come back together in one scalar.
				count.CommandText = "select count(*) || ':' || min(user_national_id) from cprs_users";
				// Two sessions stored the same user, yet there is one row, and its national id is
				// the Base64 ciphertext. The equality also requires that encrypting with the fixed
				// key and IV gives the same text each time.
				Assert.Equal("1:" + store.CryptoProvider.encryptToBase64("666001234"), count.ExecuteScalar());
			}
			// Removal is per session: session-1 is gone while session-2 still resolves the shared
			// user.
			Assert.True(store.removeUserPrincipal("session-1"));
			Assert.Null(store.getUserPrincipal("session-1"));
			Assert.NotNull(store.getUserPrincipal("session-2"));
		}

		[Fact]
		public void FailedCommandIsRetriedOnAFreshConnectionAndTheCacheKeepsItsConnection()
		{
			PostgreSqlConnectionFactory database = new PostgreSqlConnectionFactory(Postgres.newStore());
			IDbConnection wrapped = new ConnectionRetyWrapperFactory(database).getConnection();
			IDbCommand pid = wrapped.CreateCommand();
			pid.CommandText = "select pg_backend_pid()";
			// The backend process id shows which server connection runs the command.
			int firstBackend = (int)pid.ExecuteScalar();
			using (IDbConnection other = database.getConnection())
			{
				IDbCommand kill = other.CreateCommand();
				// Terminating the backend from a second connection breaks the wrapped connection's
				// next command.
				kill.CommandText = "select pg_terminate_backend(" + firstBackend + ")";
				kill.ExecuteScalar();
			}
			// The same command object succeeds again on a different backend, so the wrapper reran
			// it on a new connection.
			Assert.NotEqual(firstBackend, (int)pid.ExecuteScalar());
			wrapped.Close();

			CachedDbConnectionFactory cached = new CachedDbConnectionFactory(database);
			IDbConnection first = cached.getConnection();
			first.Close();
			// Close does not release the cached connection: the next getConnection returns the
			// same object, still open.
			Assert.Same(first, cached.getConnection());
			Assert.Equal(ConnectionState.Open, first.State);
			cached.Dispose();
		}
	}
}
