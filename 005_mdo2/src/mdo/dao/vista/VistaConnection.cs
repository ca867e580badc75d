using System;
using System.Net;
using System.Net.Sockets;
using veldania.med.garrolor.util;

namespace veldania.med.mdo.dao.vista
{
	/// <summary>
	/// This class will handle all the work required to maintain a socket 
	/// connection with the VistA server including sending and receiving messages.  
	/// This class will implement the Vista Binary Protocol VBP.  First a socket 
	/// connection will be established.  The client will then ask the Vista 
	/// server to connect back to a local accept port.  The server reads the 
	/// client's request and replies with "accept" if it approves.  If the 
	/// connection is accepted, the server calls back on the accept port and 
	/// the conversation continues on that socket.  When the client hangs up, 
	/// the server does some cleanup and exits.
	/// </summary>
	/// <remarks>[[traceability]]REQ-DAO-008</remarks>
	public class VistaConnection : AbstractVistaConnection, IVistaConnection, IVistaMessageFactory
	{
		/// <summary>
		///	The {XWB} characters which are part of the header of all non-login 
		///	messages to the Vista Broker.
		/// </summary>
		protected const string BROKER_HEADER = "{XWB}";

		/// <summary>
		/// Linger time in seconds, applied with lingering enabled to both the first socket and the
		/// callback socket; a new value takes effect at the next connect.
		/// </summary>
		protected int _socketLinger;
		/// <summary>
		/// True only after the callback socket is accepted; connect throws if it is still false
		/// after the retry loop, and localDisconnect sends nothing while it is false.
		/// </summary>
		protected bool fReady = false;                                   // ready for business?
		/// <summary>
		/// During connect this first holds the socket to the listener port, then the socket the
		/// server calls back on; it is null between the two.
		/// </summary>
		protected Socket socket;                                         // connection to Vista
					
		/// <summary>
		/// Creates VistaConnection.  
		/// 
		/// DAO implementers should NEVER call this constructor.  The DAO 
		/// implementer should instead use the Spring framework (spring-dao.xml) to wire 
		/// up class instances so that the "new" keyword is NEVER used.
		/// </summary>
		public VistaConnection()
		{
			setupLoggers("");
		}

		/// <summary>
		/// Ignored; this connection does not support pinging.
		/// </summary>
		public override bool StartPingIfPossible
		{
			// Values are dropped so callers can set this on either connection type without
			// checking which one they hold.
			set 
			{
				// do nothing
			}
		}
			
		/// <summary>
		/// Sends a request to the connection and receives a response.
		/// </summary>
		/// <param name="request">
		/// The request.
		/// </param>
		/// <returns>
		/// The response.  A null response is possible.
		/// </returns>
		/// <exception cref="veldania.med.mdo.exceptions.DataSourceException">
		/// If the call could not be completed because a socket error or 
		/// an error related to the connection occurrs.
		/// </exception>
		/// <exception cref="veldania.med.mdo.dao.DaoTimeoutException">
		/// If the call timed out.
		/// </exception>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public override string callNoTrim(string request)
		{
			// Debug logging...
			if (callLogging)
			{
				debug("sending request");
			}
				
			// Send AND receive the request...
			send(socket, request);
			if (callLogging)
			{
				debug("receiving after send");
			}
			string response = receive(socket);
			int responseLength = 0;
			// A null response is passed through; the length stays 0 so the log line below never
			// dereferences it.
			if (response != null)
			{
				responseLength = response.Length;
			}

			// Debug logging...
			if (callLogging)
			{
				debug("received " + responseLength + " characters");
			}

			// Return the response...
			return response;
		}

		/// <summary>
		/// Closes the socket for the server.
		/// </summary>
		/// <param name="server">
		/// The server socket.
		/// </param>
		protected virtual void closeSocket(TcpListener server)
		{
			// Initialize a boolean for logging...
			bool isStartEndLoggingEnabled = startEndLogger.IsDebugEnabled;

			// Attempt to close socket...
			try
			{
				// Trying to close socket...
				if (isStartEndLoggingEnabled == true)
				{
					startEndLogger.Debug(getConnectionName(server) + ": trying to close socket");
				}

				// Stop socket...
				server.Stop();

				// Log success...
				if (isStartEndLoggingEnabled == true)
				{
					startEndLogger.Debug(getConnectionName(server) + ": socket closed");
				}
			}
			catch (Exception e)
			{
				// The flag tested is the debug flag, so close failures are logged as errors only
				// when debug logging is on; otherwise they are dropped.
				if (isStartEndLoggingEnabled == true)
				{
					// Log failure...
					startEndLogger.Error(getConnectionName(server) + " error closing socket", e);
				}
			}
		}

		/// <summary>
		/// Closes the socket for the client.
		/// </summary>
		/// <param name="socket">
		/// The client socket.
		/// </param>
		protected virtual void closeSocket(Socket socket)
		{
			// Initialize a boolean for logging...
			bool isStartEndLoggingEnabled = startEndLogger.IsDebugEnabled;

			// Attempt to close socket...
			try
			{
				// Trying to close socket...
				if (isStartEndLoggingEnabled == true)
				{
					startEndLogger.Debug(getConnectionName(socket) + ": trying to close socket");
				}

				// Close socket...
				socket.Close();

				// Log success...
				if (isStartEndLoggingEnabled == true)
				{
					startEndLogger.Debug(getConnectionName(socket) + ": socket closed");
				}
			}
			catch (Exception e)
			{
				// As in the listener overload, a failing close never propagates, and its error is
				// logged only when debug logging is on.
				if (isStartEndLoggingEnabled == true)
				{
					// Log failure...
					startEndLogger.Error(getConnectionName(socket) + " error closing socket", e);
				}
			}
		}

		/// <summary>
		///  Creates a connection to a Vista server.  First a TCP socket 
		///  is created and connected to the server.  A local accept port is 
		///  opened and the connect message naming it is sent.  The server 
		///  verifies the client and sends "accept" if it approves of the 
		///  connection.  The original socket is then closed and the client 
		///  waits for the server to call back on the accept port.  The socket 
		///  remains open until the disconnect message is sent by the client.
		/// </summary>
		/// <param name="parms">
		/// Object containing host name and port number to connect to.
		/// </param>
		/// <exception cref="veldania.med.mdo.exceptions.DataSourceException">
		/// If the call could not be completed because a socket error or 
		/// an error related to the connection occurrs.
		/// </exception>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public override void connect(IVistaConnectionParameters parms)
		{
			// Call to the overloaded method...
			base.connect(parms);

			// Not ready until connected...
			fReady = false;

			// Start a stopwatch if this functionality has been configured...
			if (startEndWatch != null)
			{
				assertWatchNotRunning();
				startEndWatch.start("connect: " + getHostDetails());
			}

			// Validate connection try limits...
			if (_connectionTryLimitMillis < 1000)
			{
				// Limits are clamped so the loop makes at least one try within at least a
				// one-second window; a configured 0 ms becomes 1000.
				_connectionTryLimitMillis = 1000;
			}
			if (_connectionTryLimit < 1)
			{
				_connectionTryLimit = 1;
			}

			// Initialize a stopwatch start time...
			DateTime connectStartTime = System.DateTime.Now;

			// Initialize remote accept server processing to null...
			TcpListener acceptServer = null; 

			// Track the number of times that we try to connect...
			int tryCount = 0;

			// Re-try until success or until the limits configured by 
			// connectionTryLimit and connectionTryLimitMillis are reached...
			do
			{
				// Attempt to connect...
				try
				{
					// Track number of tries...
					tryCount++;

					// Connect sockets...
					socket = getNewConnectedSocket();

					// Check for a lack of socket...
					if (socket == null)
					{
						// A null socket becomes an exception so it takes the same close-and-retry
						// path as any other failure.
						throw new Exception("could not reach " + getHostDetails() + " after trying " + tryCount + " time(s)");
					}

					// Setup linger option...
					socket.LingerState = new LingerOption(true, _socketLinger);

					// Set initial socket timeout...
					socket.ReceiveTimeout = _initTimeout;
					// The handshake runs on _initTimeout; _timeout replaces it only after the
					// callback. The listener below binds port 0 so the system picks a free port,
					// which the connect message names along with this socket's local address.
					socket.SendTimeout = _initTimeout;
					
					// Initialize an accept port listener...
					acceptServer = new TcpListener(System.Net.IPAddress.Any, 0);

					// Underlying socket setup...
					acceptServer.ExclusiveAddressUse = true;
				
					// Initialize time for connect...
					System.DateTime tryTime = DateTime.Now;

					// Calculate time used by connect + accept mechanism 
					// to trigger timeout...
					System.DateTime endTime = tryTime.AddMilliseconds(_initTimeout);

					// Start accepting...
					acceptServer.Start(1);

					// Assemble connect message...
					string request = string.Concat(
						"TCPconnect^", 
						((IPEndPoint) socket.LocalEndPoint).Address.ToString(), '^', 
						((IPEndPoint) acceptServer.LocalEndpoint).Port, '^');

					// Finishing creating connect message...
					request = string.Concat(BROKER_HEADER, AbstractVistaMessage.strLPack(request, 5));

					// Send connect request...
					string response = call(request);

					// Check connection acceptance...
					if (!("accept").Equals(response))
					{
						// Log problem with connection...
						if (startEndWatch != null)
						{
							assertWatchNotRunning();
							startEndLogger.Debug("connection not accepted:" + response);
							startEndLogger.Debug(startEndWatch);
						}

						// Throwing routes a refusal into the catch below, which closes the socket
						// and retries while both limits allow.
						throw new Exception("Connection not accepted by " + parms.Hostname);
					}

					// Close the original socket...
					closeSocket(socket);
					// Nulling lets the wait loop detect the callback, and keeps the catch block
					// from closing this socket again if no callback arrives.
					socket = null;

					// Wait for the server to call back on the accept port...
					while (socket == null && DateTime.Now.CompareTo(endTime) < 0)
					{
						// Pending is polled every 100 ms so the wait ends at endTime instead of
						// blocking in AcceptSocket. endTime counts from before the connect
						// request, so with _initTimeout 5000 and a 1200 ms round trip the callback
						// has about 3800 ms.
						if (acceptServer.Pending())
						{
							socket = acceptServer.AcceptSocket();
						}
						System.Threading.Thread.Sleep(100);
					}
					
					if (socket == null)						
					{
						// Handled like a refusal, so a missed callback is retried too.
						throw new Exception ("connection callback timeout:" + getHostDetails());
					}
	
					// Set socket timeout...
					socket.SendTimeout = _timeout;
					socket.ReceiveTimeout = _timeout;

					// Set up linger option...
					socket.LingerState = new LingerOption(true, _socketLinger);

					// Close accept socket...
					closeSocket(acceptServer);

					// Connection has been made...
					tryCount = _connectionTryLimit;
					// With tryCount at the limit, the check after the finally block leaves the
					// loop.
					fReady = true;
				}
				catch (Exception e)
				{
					// Exception was caught, the connct failed...
					if (startEndWatch != null)
					{
						// Log problem with connecting...
						assertWatchNotRunning();
						startEndLogger.Debug("broker error connecting", e);
						startEndLogger.Debug(startEndWatch);
					}

					// Close the connected socket...
					if (socket != null)
					{
						// This is the first socket when the failure came before acceptance, and
						// the callback socket when it came after.
						closeSocket(socket);
					}

					// Rethrow once the maximum number of tries is reached...
					if (tryCount >= _connectionTryLimit)
					{
						// Throw exception...
						throw e;
					}
				}
				finally
				{
					// Close the accept connection...
					closeSocket(acceptServer);
				}

				// Check for any remaining tries...
				if (tryCount >= _connectionTryLimit)
				{
					// Exceptions are rethrown only when the try count runs out; see the time check
					// below.
					break;
				}

				// Stop re-trying once the time limit is used up...
				if (DateTime.Now.Subtract(connectStartTime).TotalMilliseconds >= _connectionTryLimitMillis)
				{
					// Time is checked only between tries, so one slow try can run past the limit.
					// Example: 3 tries and 1000 ms, and the first try fails after 1200 ms: there
					// is no second try, and the generic error below is thrown instead of that
					// try's own.
					break;
				}							
			}while (true);

			// check for success...
			if (fReady == false)
			{
				throw new Exception("Connection error: could not get a connection" +
					" to " + getHostDetails());
			}

			// Start a stopwatch if this functionality has been configured...
			if (startEndWatch != null)
			{
				assertWatchNotRunning();
				startEndLogger.Debug(startEndWatch);
				startEndWatch.start("open time");
			}
		}

		/// <summary>
		/// Disconnects from the Vista server.
		/// </summary>
		public override void disconnect()
		{
			try
			{
				// Any failure during disconnect is logged, never thrown.
				localDisconnect();
			}
			catch (Exception e)
			{
				// Report the disconnect error ...
				if (startEndLogger.IsErrorEnabled == true)
				{
					startEndLogger.Error("Error executing a socket disconnect", e);
				}
			}
		}
					
		/// <summary>
		/// Gets a connection name based on TCP listener object.
		/// </summary>
		/// <param name="socket">
		/// The TCP listener.
		/// </param>
		/// <returns>
		/// The connection name.
		/// </returns>
		protected virtual string getConnectionName(TcpListener socket)
		{
			string connectionName;

			try
			{
				// Get the local endpoint...
				IPEndPoint endpoint = (IPEndPoint) socket.LocalEndpoint;

				connectionName = endpoint.Address.ToString() + " (" + endpoint.Port + ")";
			}
			catch
			{
				// Reading the endpoint can throw once the listener is stopped; the host details
				// then name the connection.
				connectionName = getHostDetails();
			}
			return connectionName;
		}

		/// <summary>
		/// Gets a connection name based on socket object.
		/// </summary>
		/// <param name="socket">
		/// The client socket.
		/// </param>
		/// <returns>
		/// The connection name.
		/// </returns>
		protected virtual string getConnectionName(Socket socket)
		{
			string connectionName;

			try
			{
				// Get the remote endpoint...
				IPEndPoint endpoint = (IPEndPoint) socket.RemoteEndPoint;

				connectionName = endpoint.Address.ToString() + " (" + endpoint.Port + ")";
			}
			catch
			{
				// Same fallback for a closed or unconnected socket.
				connectionName = getHostDetails();
			}
			return connectionName;
		}

		/// <summary>
		/// Attempts to send the disconnect message, and closes the socket.
		/// </summary>
		/// <exception cref="veldania.med.mdo.exceptions.DataSourceException">
		/// If the call could not be completed because a socket error or 
		/// an error related to the Vista Broker connection occurrs.
		/// </exception>
		/// <exception cref="veldania.med.mdo.dao.DaoTimeoutException">
		/// If the request to Vista timed out.
		/// </exception>
		/// <remarks>[[traceability]]REQ-DAO-060</remarks>
		protected virtual void localDisconnect()
		{
			// Start a stopwatch if this functionality has been configured...
			if (startEndWatch != null)
			{
				assertWatchNotRunning();
				startEndWatch.start("disconnect: " + getHostDetails());
			}
					
			// Validate connection...
			if (fReady == false)
			{
				// Log problem with connection...
				if (startEndWatch != null)
				{
					assertWatchNotRunning();
					startEndLogger.Debug("disconnect:connection not ready");
					startEndLogger.Debug(startEndWatch);
				}
				// Without a ready connection no BYE is sent and the socket field is left as it is.
				return;
			}			

			// Send disconnect message...
			fReady = false;
			// fReady is cleared before the BYE call so a second disconnect returns early even if
			// this one throws.
			string request = BROKER_HEADER + AbstractVistaMessage.strLPack(AbstractVistaMessage.strLPack("#BYE#", 5), 5);
			try
			{
				// The reply is discarded; a failed BYE is only logged, and the socket is still
				// closed in the finally block.
				request = call(request);
			}
			catch (Exception e)
			{
				if (socket != null && startEndWatch != null)
				{
					startEndLogger.Debug("disconnect level 1 error", e);
				}
			}
			finally
			{
				// Close the connection.
				if (socket != null)
				{
					// Attempt to hang up...
					try
					{
						// Runs whether or not the BYE call succeeded; the field is nulled even if
						// Close throws.
						socket.Close();
					}
					catch (Exception e)
					{
						if (startEndWatch != null)
						{
							startEndLogger.Debug("disconnect level 2 error", e);
						}
					}
					finally
					{
						// Make sure socket isn't re-used...
						socket = null;
					}
				}
			}

			// Log stopwatch debug logging...
			if (startEndWatch != null)
			{
				assertWatchNotRunning();
				startEndLogger.Debug(startEndWatch);
			}
		}

		/// <summary>
		/// Gets a new message instance.
		/// </summary>
		/// <returns>
		/// The new message instance.
		/// </returns>
		public override IVistaMessage newMessageInstance()
		{
			return new VistaMessage();
		}

		/// <summary>
		/// Gets a new message instance with a specific RPC name.
		/// </summary>
		/// <param name="rpcName">
		/// The RPC name.
		/// </param>
		/// <returns>
		/// The new message instance.
		/// </returns>
		public override IVistaMessage newMessageInstance(string rpcName)
		{
			return new VistaMessage(rpcName);
		}

		/// <summary>
		/// Sets the socket linger option value to be applied during socket 
		/// creation and use.  Prior to setting the linger value, the 
		/// linger option is enabled.
		/// </summary>
		/// <value>
		/// The linger option value, in seconds.
		/// </value>
		public virtual int SocketLinger
		{
			set
			{
				// Read only in connect, so a change applies to the next connection, not the
				// current one.
				_socketLinger = value;
			}
		}

		/// <summary>
		/// Gets the stopwatch name used if stopwatching is enabled.
		/// </summary>
		/// <returns>
		/// The stopwatch name.
		/// </returns>
		protected override string getStartEndStopwatchName()
		{
			return "vistaConnection";
		}
	}
}
