using System;
using System.Diagnostics;
using System.IO;
using Npgsql;
using StandIns;

namespace Backend.Tests.Support
{
	/// <summary>
	/// The PostgreSQL server the database tests use: the one BACKEND_PG names (a connection string, as .ci/run sets
	/// it), else the one of the temp folder backend-tests-pg, started there when it is not running (initdb and
	/// pg_ctl start on 127.0.0.1, as the postgres user when the tests run as root) and left running for the next run.
	/// </summary>
	public static class Postgres
	{
		/// <summary>
		/// Lazy makes the lookup or start happen once per process, on the first newStore call.
		/// </summary>
		private static readonly Lazy<string> server = new Lazy<string>(start);

		private static string start()
		{
			string given = Environment.GetEnvironmentVariable("BACKEND_PG");
			if (!String.IsNullOrEmpty(given))
			{
				return given;
			}
			string dir = Path.Combine(Path.GetTempPath(), "backend-tests-pg");
			bool root = Environment.UserName == "root";
			string portFile = Path.Combine(dir, "port");
			// A server is reused only when the port file exists and pg_ctl reports it running.
			// Otherwise the folder is rebuilt from scratch.
			if (File.Exists(portFile) && tryRun("pg_ctl", "-D " + dir + "/data status", root))
			{
				return "Host=127.0.0.1;Port=" + File.ReadAllText(portFile).Trim() + ";Username=postgres;Database=postgres";
			}
			if (Directory.Exists(dir))
			{
				// initdb refuses a non-empty data directory, so leftovers of a broken run are
				// removed.
				Directory.Delete(dir, true);
			}
			Directory.CreateDirectory(dir);
			int port = StandInServer.freePort();
			if (root)
			{
				// The folder is handed to postgres before initdb, which runs as that user when
				// root.
				run("chown", "postgres " + dir, false);
			}
			run("initdb", "-D " + dir + "/data -A trust -U postgres", root);
			// -w waits until the server accepts connections. -k puts the socket in the folder, and
			// listening is limited to 127.0.0.1.
			run("pg_ctl", "-D " + dir + "/data -w -l " + dir + "/log -o \"-p " + port + " -k " + dir + " -c listen_addresses=127.0.0.1\" start", root);
			// The port is written only after a successful start, so a failed start leads the next
			// run to rebuild.
			File.WriteAllText(portFile, port.ToString());
			return "Host=127.0.0.1;Port=" + port + ";Username=postgres;Database=postgres";
		}

		private static void run(string command, string arguments, bool asPostgres)
		{
			if (!tryRun(command, arguments, asPostgres))
			{
				throw new InvalidOperationException(command + " " + arguments + " failed");
			}
		}

		private static bool tryRun(string command, string arguments, bool asPostgres)
		{
			ProcessStartInfo info = asPostgres
				? new ProcessStartInfo("runuser", "-u postgres -- " + command + " " + arguments)
				: new ProcessStartInfo(command, arguments);
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			using (Process process = Process.Start(info))
			{
				// Stdout is drained before WaitForExit so a full pipe can't block the child and
				// hang the wait.
				process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				return process.ExitCode == 0;
			}
		}

		/// <summary>A connection string to a new, empty schema of its own with the session-user store's tables.</summary>
		public static string newStore()
		{
			// The "N" form is 32 hex digits without hyphens, which keeps the name a plain
			// identifier.
			string schema = "store_" + Guid.NewGuid().ToString("N");
			using (NpgsqlConnection connection = new NpgsqlConnection(server.Value))
			{
				connection.Open();
				new NpgsqlCommand("create schema " + schema, connection).ExecuteNonQuery();
				// search_path is set in the same command so the schema.sql tables are created in
				// the new schema.
				new NpgsqlCommand("set search_path to " + schema + "; "
					+ File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "vistaweb", "sql", "schema.sql")), connection).ExecuteNonQuery();
			}
			// Search Path makes every later connection from this string use the same schema.
			return server.Value + ";Search Path=" + schema;
		}
	}
}
