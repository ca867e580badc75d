using log4net;

namespace veldania.med.mdo.dao.vista
{
	/// <summary> 
	/// <br><b style='color:blue;' >Description: </b>
	/// Provides basic functionality that does not necessarily
	/// depend on the connection strategy used.
	/// </summary>
	public abstract class AbstractBasicVistaConnection : IVistaConnection, IVistaMessageFactory 
	{
		protected AbstractBasicVistaConnection()
		{
		}

		/// <summary>
		/// If desired, call a Vista RPC, passing in the message data
		/// and finally returning the results of the RPC call
		/// as String.  There could be complex formatting or cleanup for
		/// result data from Vista, so it is up to any callers to do any
		/// necessary formatting of the response data in any case.
		///
		/// Clears the buffer after reading all lines.
		///
		/// Trims the resultant data before returning it
		/// </summary>
		/// <param name="requestData">the arguments used to build the RPC call</param>
		public abstract string call( string requestData );

		/// <summary>
		/// Call a remote procedure with the request from the client and
		/// return the callResult from the socket
		/// Clears the buffer after reading all lines.
		/// </summary>
		/// <param name="requestData">the request data</param>
		/// <returns>the callresult</returns>
		public abstract string callNoTrim( string requestData );

		/// <summary>
		/// Only records the parameters. The derived getHostDetails reads _connectionParams and
		/// prints a placeholder host while it is null, so an override should still store them.
		/// </summary>
		public virtual void connect( IVistaConnectionParameters parms )
		{   _connectionParams = parms;
		}

		/// <summary>
		/// Only records the parameters; user and context are not used here. The derived cprsSetup
		/// calls this before anything else.
		/// </summary>
		public virtual void cprsSetup( IVistaConnectionParameters parms, veldania.med.mdo.person.IUser user, string context )
		{   _connectionParams = parms;
		}

		/// <summary>
		/// Close out the connection in whatever way is necessary.
		/// </summary>
		public abstract void disconnect();

		public abstract string authorize( string context );

		/// <summary>
		/// If desired, create an VistaMessage to use
		/// for calls to the SocketConnection.
		/// </summary>
		public abstract IVistaMessage newMessageInstance();

		public abstract IVistaMessage newMessageInstance( string rpcName );

		/// <summary>Timeout (in millis) specification</summary>
		public int InitialTimeout 
		{
			get { return _initTimeout; }
			set { _initTimeout = value; }
		}

		/// <summary>
		/// Specify a timeout, use 0 to force block
		/// </summary>
		public int Timeout
		{
			get { return _timeout; }
			set { _timeout = value; }
		}

		/// <summary>
		/// Set to <code>True</code> if we are talking to a SocketConnectionVistaWeb
		/// and we would like to start the ping thread continual polling
		/// </summary>
		public abstract bool StartPingIfPossible
		{
			set;
		}

		/// <summary>
		/// The defaults are 180000 ms (3 minutes) for Timeout and 20000 ms (20 s) for
		/// InitialTimeout. The derived connection uses Timeout as the socket timeout whenever its
		/// own send or receive timeout is negative.
		/// </summary>
		protected int _timeout = DEFAULT_TIMEOUT;
		protected int _initTimeout = DEFAULT_INIT_TIMEOUT;
		/// <summary>
		/// Port shown by getHostDetails when no connection parameters have been set yet.
		/// </summary>
		protected const int DEFAULT_PORT = 9200;
		protected const int DEFAULT_TIMEOUT = 180000;
		protected const int DEFAULT_INIT_TIMEOUT = 20000;
		protected IVistaConnectionParameters _connectionParams;

	} // end class
} // end namespace
