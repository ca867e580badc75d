using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using veldania.med.garrolor.text;
using veldania.med.garrolor.util.metrics;
using veldania.med.mdo.person;
using log4net;


namespace veldania.med.mdo.dao.vista
{

	/// <summary>Base class for Vista connection implementations.
	/// <br />
	/// <br />subclasses must:
	/// <ol>
	///  <li>implement getStartEndStopwatchName()</li>
	/// </ol>
	/// 
	/// <br />
	/// <br /><b>bseLogger</b>:
	/// <br />used to log the 'XUS SIGNON SETUP' call made during the remote login and its
	///  execution time. Messages are written at the DEBUG level.
	/// 
	/// <br />
	/// <br /><b>callLogger</b>:
	/// <br /> shows the basics of each call (context setup, remote login and receive problems).
	///  Messages are written at the DEBUG level; receive problems at the ERROR level.
	/// 
	/// <br />
	/// <br /><b>startEndLogger</b>:
	/// <br /> shows the start and end of socket operations, such as opening and closing sockets.
	///  When its DEBUG level is enabled a stopwatch is used to time these operations.
	/// 
	///  <br />
	///  <br /><b>XUS SIGNON SETUP</b>: See its details if you want to see exactly what happens
	///  in the vista login process.
	/// 
	/// </summary>
	public abstract class AbstractVistaConnection:AbstractBasicVistaConnection, IVistaConnection, IVistaMessageFactory
	{
        protected const string XUS_SIGNON_RPC = "XUS SIGNON SETUP";
        protected const string REMOTE_LOGIN_FAILED = "remote login failed";

		public bool NoDelay
		{
			get
			{
				return noDelay;
			}
			set
			{
				this.noDelay = value;
			}
		}

		public LingerOption LingerOptions
		{
			get
			{
				return lingerOption;
			}
			set
			{
				this.lingerOption = value;
			}
		}

		public int SendTimeoutMillis
		{
			get
			{
				return sendTimeout;
			}
			set
			{
				this.sendTimeout = value;
			}
		}

		public int ReceiveTimeoutMillis
		{
			get
			{
				return receiveTimeout;
			}
			set
			{
				this.receiveTimeout = value;
			}
		}

		public Encoding SendEncoding

		{
			get
			{
				return sendEncoding;
			}
			set
			{
				sendEncoding = value;
			}
		}
		public Encoding ReceiveEncoding

		{
			get
			{
				return receiveEncoding;
			}
			set
			{
				this.receiveEncoding = value;
			}
		}
		public int ConnectionTryLimit
		{
			get
			{
				return _connectionTryLimit;
			}
			set
			{
				_connectionTryLimit = value;
				// Values below 1 are clamped to 1, so 0 or a negative number still allows one
				// attempt.
				if (_connectionTryLimit < 1)
				{
					_connectionTryLimit = 1;
				}
			}
		}

		public int ConnectionTryLimitMills
		{
			get
			{
				return _connectionTryLimitMillis;
			}
			set
			{
				_connectionTryLimitMillis = value;
				// Clamped the same way, so the smallest limit is 1 ms.
				if (_connectionTryLimitMillis < 1)
				{
					_connectionTryLimitMillis = 1;
				}
			}
		}

		public string SecurityPhrase
		{
			set
			{
				this._securityPhrase = value;
			}
			get
			{
				return _securityPhrase;
			}
		}

		public INationalIdValidator NationalIdValidator
		{
			set
			{
				_nationalIdValidator = value;
			}
			get
			{
				return _nationalIdValidator;
			}
		}


		/// <summary>Sends a request and gets response. This request can be a
		/// record of type <code>IVistaMessage</code> (the preferred) or a 
		/// simple (String).
		///  Expects a String.
		/// </summary>
		/// <param name="requestData">the callee's vista message or a VistALink-like call string.</param>
		/// <exception cref="VistaConnectionException" />.
		/// <exception cref="VistaSegmentException" />.
		/// <exception cref="VistaApplicationException" />.
		/// 
		/// <returns>the trimmed result of the connection call, or null if none was obtained.</returns>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public override string call(string requestData)
		{
			// Synchronized on this instance. authorize and cprsSetup lock the same object and the
			// lock is reentrant, so they can call this method without blocking themselves.
			string data = callNoTrim(requestData);

			// A null result is passed through untrimmed, so callers must be ready for null.
			if (data != null)
			{
				data = data.Trim();
			}
			return data;
		}


		[MethodImpl(MethodImplOptions.Synchronized)]
		public override string authorize(string context)
		{
			if (context == null)
			{
				// Only null is rejected before any RPC is sent; an empty context still goes to the
				// server.
				throw new System.ArgumentException(getHostDetails() + " menu option context not specified: cannot authorize user to continue");
			}
			if (callLogging)
			{
				debug("setting context '" + context + "' for user");
			}

			IVistaMessage message = newMessageInstance("XWB CREATE CONTEXT");
			// The context travels as an encrypted parameter, not as a literal.
			message.addEncryptedParameter(1, context);

			string result = call(message.buildMessage());
			// Only an exact "1" (already trimmed by call) counts as success. Any other reply, null
			// included, is returned unchanged so the caller can put it in its error message.
			if (!"1".Equals(result))
			{
				if (callLogging)
				{
					debug("problem setting context '" + context + "'");
				}
				return result;
			}
			if (callLogging)
			{
				debug("context '" + context + "' set");
			}

			// Same value as result on this path.
			return "1";
		}

		
		/// <summary>Associates this connection a user and then connects to and authorizes
		///  the user to use a context, e.g. a VistA secondary menu.
		/// 
		/// </summary>
		/// <param name="parms">connection parameters.
		/// </param>
		/// <param name="user">a user.
		/// </param>
		/// <param name="context">the context to authorize the user for.
		/// </param>
		/// <exception cref="InvalidNationalIdException">if there is a problem with the national id of the user
		/// passed in.
		/// </exception>
		/// <exception cref="RemoteLoginFailedException">if the Vista 'XUS SIGNON SETUP' failed for the users national id and connection params
		/// passed in.
		/// </exception>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public override void cprsSetup(IVistaConnectionParameters parms,IUser user, string context)
		{
            //Ensure that basic IUser API checks run by calling super method first
            base.cprsSetup(parms, user, context);

			// callLogger must already exist, so setupLoggers has to run before cprsSetup. The flag
			// is re-read on every setup so a changed log level takes effect.
			callLogging = callLogger.IsDebugEnabled;
			if (callLogging)
			{
				callLogger.Debug(parms + " for cprsSetup user=" + user + " context=" + context);
			}

			//Connect to Vista server
			connect(parms);
			// Order matters. visitorLogin throws on any failure, so authorize only runs once
			// sign-on has succeeded on the freshly connected session.
			visitorLogin(user);

			//Authorize user to call vista server with defined context
			string authorized = authorize(context);
			if (!"1".Equals(authorized))
			{
				// The server reply may span several lines; pipes keep it on one line inside the
				// exception text.
				throw new RemoteLoginFailedException("context '" + context + "' not authorized for:" + getHostDetails() + " message='" + replaceReturnsWithPipes(authorized) + "'");
			}
			if (callLogging)
			{
				debug("cprsSetup done for user=" + user);
			}
		}

		/// <summary> DETAILS: <br />
		/// 1) verifies the user's nationalId with the set NationalIdValidator; if it is not
		/// valid an exception is thrown.<br />
		/// 2) performs the 'XUS SIGNON SETUP' operation with the SecurityPhrase and the
		/// user's session id, without requiring the user's credentials be validated
		/// (e.g. by login and password).<br />
		/// If the sign on fails an exception holding the response message is thrown.
		/// 
		/// </summary>
		/// <param name="user">a user.
		/// </param>
		protected virtual void visitorLogin(IUser user)
		{
			if (callLogging)
				debug("starting remote SIGNON");

		    // A missing validator is a configuration error and is raised before anything is sent.
		    if (_nationalIdValidator == null)
		        throw new ArgumentException("null 'nationalIdValidator'; unable to verify user ID");

		    // The ID is checked before any RPC, so an invalid national ID never reaches the
		    // server.
		    if (!_nationalIdValidator.isValid(user.NationalId))
			{
				// written so don't lose the ssn, it is important in derived class thrown exceptions so keep in sync with them
				StringBuilder message = new StringBuilder();
				message.Append("Invalid User SSN: ");
				// A null national ID is shown as "(NULL)" so the message always names what failed.
				if (user.NationalId != null)
					message.Append(user.NationalId);
				else
					message.Append("(NULL)");
				message.Append(" -- Cannot visit other sites -- <font style='color:red'>Contact your local IRM / Computer support staff to have your SSN corrected, then restart the session.</font>");
				throw new InvalidNationalIdException(message.ToString());
			}

			bool bseLogging = bseLogger.IsDebugEnabled;

			//Get the sessionId from the user
			string sessionId = UserUtils.getSessionIdFromPrincipal(user);

			//Create the message
			IVistaMessage message_Rpc_Xus_SignonSetup = newMessageInstance(XUS_SIGNON_RPC);
			// Only the phrase and session id are encrypted; the "-35^" prefix stays in clear. For
			// phrase P and session S the encrypted text is "P^S^^", with two trailing empty
			// pieces.
			message_Rpc_Xus_SignonSetup.addParameter(1, "-35^" + AbstractVistaMessage.encrypt((_securityPhrase + "^" + sessionId + "^^")));

			//Calculate time it takes to do big RPC; very useful
			StopWatch bseStopWatch = null;
			// bseLogging is captured once, so the stopwatch that is started here is the same
			// non-null one stopped below, even if the log level changes in between.
			if (bseLogging)
			{
				bseLogger.Debug(getHostDetails() + " calling 'XUS SIGNON SETUP' for sessionId=" + sessionId);
				bseStopWatch = new StopWatch("BSE call " + XUS_SIGNON_RPC);
				bseStopWatch.start("sessionId=" + sessionId);
			}
			string result_Rpc_Xus_SignonSetup = call(message_Rpc_Xus_SignonSetup.buildMessage());
			if (bseLogging)
			{
				//Print stopwatch and bse message
				bseStopWatch.stop();
				bseLogger.Debug(getHostDetails() + " call to 'XUS SIGNON SETUP' for sessionId=" + sessionId + " returned '" + result_Rpc_Xus_SignonSetup + "'");
				bseLogger.Debug(bseStopWatch);
			}

			//Interpret the 'signon setup' response
			string[] signonLines = StringUtils.splitLines(result_Rpc_Xus_SignonSetup);

			//Throw exception if we have a problem authenticating our SSO
			if (signonLines == null || signonLines.Length < 6 || !"1".Equals(signonLines[5]))
			{
				if (callLogging)
				{
					debug("remote login failed:'" + result_Rpc_Xus_SignonSetup + "'");
				}

				throw new RemoteLoginFailedException( "remote login failed for:" + getHostDetails() + " message='" + replaceReturnsWithPipes(result_Rpc_Xus_SignonSetup) + "'");
			}
			if (callLogging)
			{
				debug("remote SIGNON succeeded");
			}
		}

		/// <summary> Returns a copy of the specified <code>String</code> 
		/// instance with every occurrence of "return" removed and
		/// replaced with '|'.  For example, calling:
		/// 
		/// <code>replaceReturnsWithPipes</code>
		/// 
		/// <p>with a <code>String</code> instance representing the string:
		/// 
		/// <blockquote>
		/// <br />abcd
		/// <br />efgh
		/// </blockquote>
		/// 
		/// <p>will return at instance representing:
		/// 
		/// <blockquote>
		/// abcd|efgh|
		/// </blockquote>
		/// </summary>
		/// <param name="aString">a String instance.
		/// </param>
		/// <returns> a new String instance.
		/// </returns>
		protected static string replaceReturnsWithPipes(string aString)
		{
			// Null and empty input come back unchanged, so null stays null.
			if (aString == null || aString.Length < 1)
			{
				return aString;
			}
			StringReader reader = new StringReader(aString);
			StringBuilder builder = new StringBuilder();
			string line = null;

			// Every line gets a trailing pipe, the last one included: "a\r\nb" becomes "a|b|".
			// ReadLine accepts \n, \r and \r\n as line ends.
			while (((line = reader.ReadLine()) != null))
			{
				builder.Append(line);
				builder.Append('|');
			}
			return builder.ToString();
		}

		/// <param name="loggerId">
		/// optional use to differentiate loggers from other connection instances
		/// i.e. a loggerId of a user name would be combined with the standard names
		/// to created unique loggers. The loggerId is converted into a suffix and
		/// added to the default connection names..
		/// </param>
		protected virtual void setupLoggers(string loggerId)
		{
			//XUS SIGNON SETUP logger
			if (bseLogger == null)
			{
				// Created only once and never suffixed with loggerId, so all instances of one type
				// share it. The start/end and call loggers below are rebuilt on every call.
				bseLogger = LogManager.GetLogger(this.GetType().FullName + ".bse"); 
			}

			//Start and end logger
			if (loggerId == null)
			{
				loggerId = "";
			}
			// "  bob " becomes the suffix ".bob"; null, empty or blank ids add no suffix.
			loggerId = loggerId.Trim();
			if (loggerId.Length > 0)
			{
				loggerId = "." + loggerId;
			}
			startEndLogger = LogManager.GetLogger(this.GetType().FullName + ".startAndEnd" + loggerId); 

			callLogger = LogManager.GetLogger(this.GetType().FullName + ".callLogger" + loggerId); 
			callLogging = callLogger.IsDebugEnabled;

			//Set start end watches
			if (startEndLogger.IsDebugEnabled)
			{
				// startEndWatch is non-null exactly when start/end debug was on at setup, and
				// isCallOrStartEndLogging uses that as its flag. getStartEndStopwatchName is
				// called here, so a subclass must be able to answer it by the time setupLoggers
				// runs.
				startEndWatch = new StopWatch(getStartEndStopwatchName());
			}
			else
			{
				startEndWatch = null;
			}
		}

		/// <summary>A simple convenience.
		/// 
		/// </summary>
		/// <param name="message">message to write.
		/// </param>
		protected void debug(string message)
		{
			callLogger.Debug(getHostDetails() + " " + message);
		}

		/// <summary>Returns the DNS name and port of this connection. For example, "127.0.0.1 (9200)".
		/// 
		/// </summary>
		/// <returns>printable details.
		/// </returns>
		protected virtual string getHostDetails()
		{
            // Used before connect has stored parameters, printing e.g. "HOST_NAME_NOT_DEFINED
            // (9200)".
            string hostname = "HOST_NAME_NOT_DEFINED";
            int port = AbstractVistaConnection.DEFAULT_PORT;
            if (_connectionParams != null)
            {
                hostname = _connectionParams.Hostname;
                port = _connectionParams.Port;
            }
			return hostname + " (" + port + ")";
		}

		/// <summary>Convenience method for stopping 'startEndWatch' if it is running.
		/// </summary>
		protected void assertWatchNotRunning()
		{
			// The watch is null when start/end logging was off at setup.
			if (startEndWatch != null)
			{
				if (startEndWatch.isRunning())
				{
					startEndWatch.stop();
				}
			}
		}

		/// <summary>Close the specified <code>Socket</code> without 
		/// checking for errors.
		/// </summary>
		/// <param name="aSocket">a <code>Socket</code> instance.</param>
		protected virtual void silentClose(Socket aSocket)
		{
			bool stopWatchLogging = (startEndLogger != null && startEndLogger.IsDebugEnabled);
			if (stopWatchLogging)
			{
				assertWatchNotRunning();
				startEndWatch.start("silentClose: " + getHostDetails());
			}
			if (aSocket != null)
			{
				try
				{
					// Exceptions from Close are swallowed, logged only at debug. The caller cannot
					// tell that the close failed.
					aSocket.Close();
				}
				catch (Exception e)
				{
					// fail silently
					if (stopWatchLogging)
					{
						startEndLogger.Debug("'silentClose' failed on " + getHostDetails(), e);
					}
				}
				finally
				{
					if (stopWatchLogging)
					{
						// The watch is stopped before it is logged, so the logged time covers the
						// close.
						assertWatchNotRunning();
						startEndLogger.Debug(startEndWatch);
					}
				}
			}
			else
			{
				if (stopWatchLogging)
				{
					startEndLogger.Debug("'silentClose' not run: null");
				}
			}
		}//silentClose

		protected virtual string receive(Socket aSocket)
		{
			StringBuilder result = new StringBuilder();
			IList segments = new ArrayList();
			int MINIMUM_BUFFER = 1024;
			Byte[] b = new Byte[MINIMUM_BUFFER];
			int ii = 0;
			int byteLength = 0;
			int numberOfBytes = 0;

			// Reads 1024-byte chunks until the peer closes (Receive returns 0) or a chunk ends
			// with char 4. The socket receive timeout bounds each wait. byteLength counts decoded
			// chars, which equals bytes only under the default ASCII encoding.
			while ((numberOfBytes = aSocket.Receive(b)) > 0)
			{
				char[] temp = receiveEncoding.GetChars(b, 0, numberOfBytes);

				byteLength += temp.Length;
				segments.Add(temp);

				// Only the last char of each chunk is checked for the char 4 terminator.
				if (temp != null && temp.Length > 0 && temp[temp.Length - 1] == '\x0004' ) //last    byte is 4
				{
					break;
				}
			}

			// A socket found closed after reading is closed locally and reported as a connection
			// exception; any data read is discarded.
			if (!aSocket.Connected)
			{
				if (isCallOrStartEndLogging())
				{
					maybeLogReceiveProblem(getHostDetails() + " CLOSED unexpectedly");
				}
				silentClose(aSocket);
				throw new VistaConnectionException(_connectionParams.Hostname, _connectionParams.Port, "unexpected closure of socket");
			}

			//Create a char array that is large enough to hold the response message
			char[] commBuffer = new char[byteLength];

			//Copy the values from the arrays into the new char array
			numberOfBytes = 0; //Restart counter so that it will keep track of where we are in the loop!

			for (int jj = 0; jj < segments.Count; jj++)
			{
				char[] inbuffered = (char[]) segments[jj];
				for (int ll = 0; ll < inbuffered.Length; ll++)
				{
					commBuffer[numberOfBytes++] = inbuffered[ll];
				}
			}

			//Produce error messages to explain level of the problem
			if (byteLength < 1)
			{
				if (isCallOrStartEndLogging())
				{
					maybeLogReceiveProblem(getHostDetails() + " no segment (nothing returned on call)");
				}
				silentClose(aSocket);
				throw new VistaSegmentException(_connectionParams.Hostname, _connectionParams.Port, "security segment: no segment received");
			}
			// Reply framing: a successful reply starts with two zero chars. A non-zero first char
			// marks a security-segment error and a non-zero second char an application-segment
			// error; that char is the error code and the text after it is the message. For
			// example, char 5 followed by "MSG" and char 4 gives "security segment: MSG(5)".
			if (commBuffer[0] != 0)
			{
				// Error in secondary segment
				int errType = commBuffer[0];

				for (ii = 1; ii < commBuffer.Length; ii++)
				{
					if ((commBuffer[ii] != 0) && (commBuffer[ii] != '\x0004' ))
					{
						result.Append(commBuffer[ii]);
					}
				}
				string errMsg = "security segment: " + result.ToString().Trim() + "(" + errType + ")";
				if (isCallOrStartEndLogging())
				{
					maybeLogReceiveProblem(getHostDetails() + " " + errMsg);
				}
				throw new VistaSegmentException(_connectionParams.Hostname, _connectionParams.Port, errMsg);
			}
			if (commBuffer[1] != 0)
			{
				// Error in primary segment
				int errType = commBuffer[1];
				for (ii = 2; ii < commBuffer.Length; ii++)
				{
					if ((commBuffer[ii] != 0) && (commBuffer[ii] != '\x0004' ))
					{
						result.Append(commBuffer[ii]);
					}
				}
				string errorMsg = "application segment: " + result.ToString().Trim() + "(" + errType + ")";
				if (isCallOrStartEndLogging())
				{
					maybeLogReceiveProblem(getHostDetails() + " " + errorMsg);
				}
				throw new VistaApplicationException(_connectionParams.Hostname, _connectionParams.Port, errorMsg);
			}

			//Store results in a StringBuilder
			for (ii = 2; ii < commBuffer.Length; ii++)
			{
				// On success only char 4 is dropped and zero chars are kept, unlike the error
				// paths. "\0\0OK\x04" yields "OK".
				if (commBuffer[ii] != '\x0004' )
				{
					result.Append(commBuffer[ii]);
				}
			}

			//Answer the result
			return result.ToString();
		}

		protected virtual void send(Socket aSocket, string aString)
		{
			// The whole request goes through a single Send, encoded with sendEncoding.
			aSocket.Send(sendEncoding.GetBytes(aString));
		}

		protected virtual Socket getNewConnectedSocket()
		{
			bool stopWatchLogging = (startEndLogger != null && startEndLogger.IsDebugEnabled);
			if (stopWatchLogging)
			{
				startEndLogger.Debug("getting new socket for " + getHostDetails());
			}

			IPAddress[] ipAddresses;
			try
			{
				// DNS failures are wrapped in a plain Exception carrying the connection
				// parameters. The address family comes from the first resolved address, while
				// Connect below tries all of them.
				ipAddresses = Dns.GetHostAddresses(_connectionParams.Hostname);
			}
			catch (SocketException se)
			{
				throw new Exception(_connectionParams + " error obtaining socket", se);
			}
			Socket aSocket = new Socket(ipAddresses[0].AddressFamily, SocketType.Stream, ProtocolType.Tcp);
			aSocket.Blocking = true;
			aSocket.NoDelay = noDelay;
			//set a timeout in case of a network issue in between
			if (receiveTimeout > -1)
			{
				aSocket.ReceiveTimeout = receiveTimeout;
			}
			else
			{
				aSocket.ReceiveTimeout = base.Timeout;
			}

			if (sendTimeout > -1)
			{
				aSocket.SendTimeout = sendTimeout;
			}
			else
			{
				aSocket.SendTimeout = base.Timeout;
			}
			if (stopWatchLogging)
			{
				startEndLogger.Debug("opening new socket on " + getHostDetails());
			}
			aSocket.Connect(ipAddresses, _connectionParams.Port);
			// Applied after connecting. The default LingerOption(true, 1) lets Close block up to
			// one second while pending data is sent.
			aSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Linger, lingerOption);
			if (stopWatchLogging)
			{
				startEndLogger.Debug("socket open on " + getHostDetails());
			}
			return aSocket;
		}//getNewConnectedSocket

		protected virtual bool isCallOrStartEndLogging()
		{
			return (callLogging || startEndWatch != null);
		}

		protected virtual void maybeLogReceiveProblem(string aMessage)
		{
			if (callLogging)
			{
				callLogger.Error(aMessage);
			}
			if (startEndWatch != null)
			{
				startEndLogger.Error(aMessage);
			}
		}

		/// <summary> This code attempts to find if a socket is open (i.e. can be read from) but there is nothing to read;
		/// such a state is usually a problem, like a socket that has closed on the other end but not locally.
		/// 
		/// </summary>
		/// <param name="aSocket">a <code>Socket</code> to check.</param>
		/// <returns> true if the Socket is open and connected; false otherwise.</returns>
		protected virtual bool isSocketConnected(Socket aSocket)
		{
			if (aSocket == null) 
			{
				return false;
			}
			// Polls for 1000 microseconds (1 ms). Readable with nothing available means the peer
			// closed its end. Every other combination, a poll timeout included, reports connected.
			bool part1 = aSocket.Poll(1000, SelectMode.SelectRead);
			
			bool part2 = (aSocket.Available == 0);
			if (part1 == true) 
			{
				if (part2 == true) 
				{
					return false;
				}
			}

			return true;
		}

		
		/// <summary>Data members.
		/// </summary>
		protected log4net.ILog startEndLogger;
		protected log4net.ILog callLogger;
		protected log4net.ILog bseLogger;
		protected bool callLogging; //Whether to log or not; true if 'debug' level activated, else false.

		/// <summary>
		/// 'false': means the default TCP algorithm which will always try and batch sockets in bulk before transmitting
		/// 'true': we don't want to wait for a few microseconds for the next segment so we get the data out asap.
		/// </summary>
		protected bool noDelay;
		/// <summary>
		/// ASCII by default; receive relies on single-char control codes such as char 4.
		/// </summary>
		protected Encoding sendEncoding = Encoding.ASCII;
		protected Encoding receiveEncoding = Encoding.ASCII;
		protected int _connectionTryLimit = 1; //Could configure from outide class to be 2.
		protected int _connectionTryLimitMillis = 25000; //Only valid when using 2 tries since that how we attempt 2 tries: call method again.
		protected int sendTimeout = - 1;
		protected int receiveTimeout = - 1;
		protected LingerOption lingerOption = new LingerOption(true, 1);
		protected StopWatch startEndWatch;

		protected string _securityPhrase;
		protected INationalIdValidator _nationalIdValidator;

		protected abstract string getStartEndStopwatchName();
	}

}
