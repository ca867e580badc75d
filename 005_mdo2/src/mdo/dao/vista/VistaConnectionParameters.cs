namespace veldania.med.mdo.dao.vista
{
	/// <summary>
	/// Parameters passed to a <code>IVistaConnection</code> upon construction.
	/// </summary>
	public class VistaConnectionParameters : IVistaConnectionParameters
	{
		/// <summary>
		/// These initial values are always overwritten, because the only usable constructor assigns
		/// all three fields.
		/// </summary>
		protected string _hostname = null;
		protected int _port = 0;
		protected string _loggingId = "";

		/// <summary>
		/// Create the vista connection parameters object (not allowed).
		/// </summary>
		private VistaConnectionParameters() : base() {}

		/// <summary>
		/// Create the vista connection parameters object.
		/// </summary>
		/// <param name="hostname">
		/// Hostname to connect to.
		/// </param>
		/// <param name="port">
		/// Port on host to connect to.
		/// </param>
		/// <param name="loggingId">
		/// Logging ID optional context (like a room number).
		/// </param>
		public VistaConnectionParameters(string hostname, int port, string loggingId) : base()
		{
			// Values are stored as given with no checks. A null hostname, port 0 or null loggingId
			// is kept unchanged.
			this._hostname = hostname;
			this._port = port;
			this._loggingId = loggingId;
		}

		/// <summary>
		/// Gets the hostname to connect to.
		/// </summary>
		public string Hostname
		{
			get 
			{
				return this._hostname;
			}
		}

		/// <summary>
		/// Gets port on host to connect to.
		/// </summary>
		public int Port
		{
			get 
			{
				return this._port;
			}
		}

		/// <summary>
		/// Gets the logging ID optional context (like a room number).
		/// </summary>
		public string LoggingId
		{
			get 
			{
				return this._loggingId;
			}
		}

		/// <summary>
		/// Describes the parameters in a useful manner.
		/// </summary>
		/// <returns>
		/// The hostname, port and logging ID.
		/// </returns>
		public override string ToString() 
		{
			// The logging ID is quoted so an empty value stays visible, e.g. "hostname=h port=9200
			// loggingId=''".
			return "hostname=" + this._hostname + " port=" + this._port + " loggingId='" + this._loggingId + "'";
		}
	}
}
