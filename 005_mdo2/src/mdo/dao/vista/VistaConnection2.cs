using System;
using System.Threading;
using System.Net.Sockets;
using System.Net;
using veldania.med.garrolor.util.metrics;

namespace veldania.med.mdo.dao.vista
{
	/// <summary>
	/// This class will handle all the work required to maintain a socket 
	/// connection with the VistA server including sending and receiving messages.  
	/// This class will implement the Vista Binary Protocol VBP.  A socket 
	/// connection is established and a connect message is sent over it; the 
	/// server replies with "accept" if it approves of the connection, and the 
	/// conversation continues on the same socket.  Optionally a ping thread 
	/// keeps idle connections alive.
	/// </summary>
	public class VistaConnection2 : AbstractVistaConnection, IVistaConnection, 
		IVistaMessageFactory
	{
		/// <summary>
		/// Holds the channel linking us to Vista
		/// </summary>
		protected Socket aSocket;
		/// <summary>
		/// Seconds passed to Socket.Close in disconnect, the longest it waits to send queued data
		/// before closing; default 1.
		/// </summary>
		protected int closeTimeout = 1; // seconds
		/// <summary>
		/// Copied into each message by configNewMessage, so a change affects only messages created
		/// afterward, connect and disconnect messages included.
		/// </summary>
		protected int lPackSize = 3;

        /// <summary>
        /// The timeout in milliseconds to allow a hard close attempt to finish.  If 
        /// this timeout is exceeded, then an exception is thrown 
        /// (and the close becomes more ungraceful).
        /// </summary>
        protected int forceCloseTimeout;

		/// <summary>
		/// A lock object.
		/// </summary>
		protected object lockObject = new Object();

		/// <summary>
		/// A lock for anything that requires shared access between threads 
		/// in this class.
		/// </summary>
		protected object _sharedLock = new Object();

		/// <summary>
		/// The time of the last RPC invocation.
		/// </summary>
		protected DateTime _lastRpcTime = System.DateTime.Now;

		/// <summary>
		/// Is our connection in working order?
		/// </summary>
		protected bool _connected = false;

		/// <summary>
		/// Has the disconnect to Vista been done?
		/// </summary>
		protected bool _disconnectDone = false;

		/// <summary>
		/// The ping thread, if started.
		/// </summary>
		protected Thread pingThread;

		/// <summary>
		/// The starting time for operations related to the ping thread.
		/// </summary>
		protected PingTime _startPingTime;

		/// <summary>
		/// Remembered so that connect starts the ping thread once it succeeds, when this was set
		/// while disconnected.
		/// </summary>
		protected bool _pingIfPossible = false;
		protected bool usingLocalPingInterval = true;
		/// <summary>
		/// Replaced in connect by the server-derived interval when the local interval is in use and
		/// that value exceeds 1 second.
		/// </summary>
		protected int pingIntervalSecs = 30; //seconds
		/// <summary>
		/// Example: a server idle limit of 600 seconds gives a 300-second ping interval.
		/// </summary>
		protected float localPingIntervalMultiplier = 0.5F; // 50% of the server's idle timeout
		/// <summary>
		/// Counted from the first ping after the last real call; with the default values the thread
		/// pings about every 30 seconds for 20 minutes of idleness and then exits.
		/// </summary>
		protected int _maxPingMinutes = 20;
		/// <summary>
		/// Checked at thread start and on every loop pass, so clearing it stops a running thread
		/// after its current sleep.
		/// </summary>
		protected bool _pingEnabled = true;

		/// <summary> 
		/// Creates a VistaConnection2 object that knows 
		/// how to communicate with a Vista Database.
		/// 
		/// DAO implementers should NEVER call this constructor.  The DAO 
		/// implementer should instead use the Spring framework (spring-dao.xml) to wire 
		/// up class instances so that the "new" keyword is NEVER used.
		/// </summary>
		public VistaConnection2() : base() 
		{
			setupLoggers("");
		}

		/// <summary>
		/// Controls whether the ping thread is enabled at all.  By default, setup in 
		/// DAO Spring XML context file will enable the ping thread by default.  
		/// </summary>
		public virtual bool IsPingEnabled
		{
			set 
			{
				_pingEnabled = value;
			}
		}
		
		/// <summary>
		/// When set to <code>true</code> along with a connection, starts the ping 
		/// thread which monitors and attempts to keep connection alive.
		/// </summary>
		public override bool StartPingIfPossible
		{
			set 
			{
				// When we should ping AND we're already connected...
				if ( (value == true) && (this.IsConnected == true) )
				{
					// Before a connection exists, connect starts the thread instead. Setting false
					// does not stop a running thread; it only prevents a start by a later connect.
					this.startupPingThread();
				}
				// Reconfigure flag for pinging possibility...
				_pingIfPossible = value;
			}
		}

		/// <summary>
		/// Controls the maximum amount of time a ping thread is allowed 
		/// to continue before giving up.  It is returned to any 
		/// RPC related calls to give up, and to the ping thread to stop itself.
		/// </summary>
		public virtual int MaxPingMinutes
		{
			set 
			{
				_maxPingMinutes = value;
			}
		}

		/// <summary>
		/// The multiplier overriding the global ping interval, giving the interval before idle 
		/// connections will be discarded by Vista.  If Vista is configured to discard idle 
		/// connections in X seconds, then this should be set to something reasonalbe like .5.
		/// </summary>
		public virtual float LocalPingIntervalMultiplier
		{
			get 
			{
				return this.localPingIntervalMultiplier;
			}
			set 
			{
				this.localPingIntervalMultiplier = value;
			}
		}

		/// <summary>
		/// Should the local max idle time on vista override the global ping 
		/// interval?  (If Vista is configured to discard idle connections in X seconds, then this should
		/// be set to true).
		/// </summary>
		public virtual bool IsUsingLocalPingInterval
		{
			get 
			{
				return this.usingLocalPingInterval;
			}
			set 
			{
				this.usingLocalPingInterval = value;
			}
		}

		/// <summary>
		/// If Vista isn't returning a max idle time on vista, what do we use as a global ping 
		/// interval?
		/// </summary>
		public virtual int DefaultPingIntervalSecs
		{
			get 
			{
				return this.pingIntervalSecs;
			}
			set 
			{
				this.pingIntervalSecs = value;
			}
		}

		/// <summary>
		/// Primarily used by Test, controls parameter closeTimeout
		/// set
		/// </summary>
		public int CloseTimeout
		{
			get 
			{
				return this.closeTimeout;
			}
			set 
			{
				this.closeTimeout = value;
			}
		}

		/// <summary>
		/// Primarily used by Test, controls parameter lPackSize
		/// set
		/// </summary>
		public int LPackSize
		{
			get 
			{
				return this.lPackSize;
			}
			set 
			{
				this.lPackSize = value;
			}
		}

		/// <summary>
		/// Controls how long the non-graceful socket is allowed to delay
		/// after kicking off a non-graceful close.
		/// </summary>
		public int ForceCloseTimeout
		{
			get 
			{
				return this.forceCloseTimeout;
			}
			set 
			{
				this.forceCloseTimeout = value;
			}
		}

		/// <summary> 
		/// Sends a message to the VistA server and then listens for a response.
		/// </summary>
		/// <param name="requestData">A message to send to the VistA server.</param>
		/// <returns>A response from the VistA.</returns>
		/// <exception cref="veldania.med.mdo.exceptions.DataSourceException">
		/// If the call could not be completed because a socket error or 
		/// an error related to the connection occurrs.
		/// </exception>
		/// <exception cref="veldania.med.mdo.dao.DaoTimeoutException">
		/// If the call timed out.
		/// </exception>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public override string callNoTrim(string requestData)
		{
			// Kill off previous ping time (to stop any ping thread 
			// from continuing to sleep)...
			this.PingStartTime = null;
			// Perform the call...
			return this.callNoTrimLocal(requestData);
		}
		
		/// <summary>
		///  Creates a connection to a Vista server.  A TCP socket is created 
		///  and connected to the server, then the connect message is sent.  
		///  The server verifies the client and sends "accept" if it approves 
		///  of the connection.  The socket remains open until the disconnect 
		///  message is sent by the client.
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
			// Check for a conflict with a previously in-use connection parms object...
			if (this._connectionParams != null && this._connectionParams != parms)
			{
				// Parameters are compared by reference, so reconnecting this instance needs the
				// same parameter object it first used.
				throw new VistaConnectionException(this._connectionParams.Hostname, 
					this._connectionParams.Port, 
					"connection already in use; cannot connect with " + parms);
			}

			// Call to the overloaded method...
			base.connect(parms);

			// Instantiate a logging ID source (mostly for debug/optional 
			// logging configured in Spring XML context)...
			this.setupLoggers(parms.LoggingId);						

			// Validate connection parameters...
			if (parms.Hostname == null || parms.Hostname.Length < 1)
			{
				// A null or empty host name is rejected before any socket is opened.
				throw new System.ArgumentException("hostname is blank");
			}

			// Initialize...
			string response = "";
			DateTime connectStartTime = System.DateTime.Now;
			// The loop runs while both limits hold; Math.Abs turns start minus now into elapsed
			// time, so 1500 ms after start gives -1500, read as 1500. Success sets tryCount to the
			// limit to leave the loop. If no try completes, because the tries or the time run out,
			// response keeps its initial value and the acceptance check below throws.
			int tryCount = 0;

			// Register re-tries until success then retry within time limit...
			while (tryCount < _connectionTryLimit && Math.Abs(connectStartTime.Subtract(System.DateTime.Now).TotalMilliseconds) < _connectionTryLimitMillis)
			{
				// Track number of tries...
				tryCount++;

				// Start stopwatch...
				if (startEndWatch != null)
				{
					assertWatchNotRunning();
					startEndWatch.start("connect: " + this.getHostDetails() + " try #" + tryCount);
				}

				try
				{
					// Get socket...
					aSocket = this.getNewConnectedSocket();
				}
				catch (Exception e)
				{
					// Close/exit stopwatch in case things didn't get closed properly...
					this.assertWatchNotRunning();

					// Debug logging...
					if (startEndWatch != null)
					{
						// A socket failure retries without sending anything; only the last try
						// throws.
						startEndLogger.Debug("connection try " + tryCount + " failed", e);
					}

					// Throw exception if this is the last loop iteration...
					if (tryCount >= _connectionTryLimit)
					{
						throw new VistaConnectionException(_connectionParams.Hostname, _connectionParams.Port, e);
					}
					else
					{
						// Keep looping...
						continue;
					}
				}

				// Initialize the connect message...
				IVistaMessage message = this.newConnectMessage();

				try
				{
					// Add connect information...
					message.addParameter(1, ((IPEndPoint) aSocket.LocalEndPoint).Address.ToString());
					message.addParameter(1, ((IPEndPoint) aSocket.LocalEndPoint).Port.ToString());
					message.addParameter(1, Dns.GetHostName());

					// Start stopwatch...
					if (startEndWatch != null)
					{
						assertWatchNotRunning();
						startEndWatch.start("connect RPC on " + this.getHostDetails());
					}

					// Execute connect...
					response = call(message.buildMessage());

					// Finish stopwatch...
					if (startEndWatch != null)
					{
						assertWatchNotRunning();
					}
				}
				catch (Exception e)
				{
					// Debug/error logging...
					if (this.startEndLogger != null)
					{
						// silentClose also clears the connected flag and marks the disconnect
						// done, so the pool sees this instance as closed.
						this.startEndLogger.Debug("connection message try #" + tryCount + " failed", e);
					}

					// Perform a non-graceful close (as a graceful close may not succeed)...
					this.silentClose(aSocket);

					// Throw exception if this is the last loop iteration...
					if (tryCount >= _connectionTryLimit)
					{
						// An existing VistaConnectionException is rethrown as is rather than
						// wrapped again.
						if (e is VistaConnectionException)
						{
							throw e;
						}
						else
						{
							throw new VistaConnectionException(parms.Hostname, parms.Port, e);
						}
					}
					else
					{
						// Keep looping...
						continue;
					}
				}

				// Call needs to complete and exit the retry/timeout loop...
				tryCount = _connectionTryLimit;
			} // End: while not success or timeout...

			
			// Close stopwatch...
			if (startEndWatch != null)
			{
				assertWatchNotRunning();
				startEndLogger.Debug(startEndWatch);
			}

			// Check connection acceptance...
			if ("accept".Equals(response.ToLower()) == false)
			{
				// The check ignores case; any other reply closes the socket and fails the connect.
				string errorMessage = "connection not accepted:" + response;

				// Kill the socket...
				this.silentClose(aSocket);

				// Debug/error logging...
				if (startEndWatch != null)
				{
					startEndLogger.Debug(errorMessage);
				}

				// Throw connection problem...
				throw new VistaConnectionException(parms.Hostname, parms.Port, errorMessage);
			}

			// Start a stopwatch if this functionality has been configured...
			if (startEndWatch != null)
			{
				startEndWatch.start("open time");
			}
			
			// Register that we just did a successful connect RPC, just so we start 
			// the counters...
			this.setLastRpcTime(System.DateTime.Now);

			// Make our best attempt at setting the ping interval for this connection.
			if (this.usingLocalPingInterval == true)
			{
				// Any negative return values means nothing came back and the default 
				// will be used...
				int serverSecValue = -1;
				string response2 = null;
				try
				{
					// Query the server for the idle logout seconds and apply it...
					if (this.callLogging)
					{
						this.callLogger.Debug(this.getHostDetails() + " getting broker info");
					}
					// Asked only when the local interval is in use. A failed call, a null reply or
					// a non-numeric reply leaves serverSecValue at -1, is logged, and does not
					// fail the connect.
					response2 = this.call( this.newMessageInstance("XWB GET BROKER INFO").buildMessage() );
					if (this.callLogging)
					{
						this.callLogger.Debug(this.getHostDetails() + " broker info was " + response2);
					}
					// Example with multiplier 0.5: "300" gives 150 seconds; "3" gives 1 after
					// truncation, which the check below rejects, keeping the current interval.
					serverSecValue = Int32.Parse(response2);
				}
				catch
				{
					// Just ignore the error, and log a message...
					if (this.callLogging)
					{
						this.callLogger.Error(this.getHostDetails() + " unexpected broker info:" + response2);
					}
				}

				// Should a server value be set, then compute a reasonable ping interval...
				if (serverSecValue > -1)
				{
					// Do the multiplier change...
					serverSecValue = (int) (serverSecValue * localPingIntervalMultiplier);
				}

				// Do not use 1 second or less as a ping interval...
				if (serverSecValue > 1)
				{
					// Values of 1 or less, including -1 from a failed query, keep the current
					// interval.
					this.pingIntervalSecs = serverSecValue;
				}

				// Debug logging...
				if (this.callLogging)
				{
					this.callLogger.Debug(this.getHostDetails() + " using ping interval " + this.pingIntervalSecs );
				}
			}

			// Register that the connection is active...
			this.setConnected(true);

			// Kick-off the pinging thread...
			if (this._pingIfPossible == true)
			{
				// Started only after setConnected(true), because pingProc exits at once while
				// IsConnected is false.
				this.startupPingThread();
			}
		}

		/// <summary>
		/// Disconnects from the Vista server.
		/// </summary>
		public override void disconnect()
		{
			// Make sure we don't try to use a dead socket...
			this.setConnected(false);
			// Make sure we say the Vista disconnect has been done...
			this.setDisconnectDone(true);

			// Check if we have a connection...
			Socket currentSocket = this.aSocket;
			// The flags are set before this check, so even an unconnected instance reports
			// disconnect done, and a running ping thread ends at its next loop check.
			if (currentSocket == null)
			{
				return;
			}			
			
			// Start stopwatch...
			if (startEndWatch != null)
			{
				this.assertWatchNotRunning();
				startEndWatch.start("disconnect: " + getHostDetails());
			}
					
			// Attempt the Vista disconnect...
			try
			{
				// Attempt to disconnect from Vista... 
				this.call( this.newDisconnectMessage().buildMessage() );
			}
			catch
			{
				// Ignore any exceptions from the message...
			}

			// Attempt to hang up...
			try
			{
				// Failures of the BYE call above and of this close are both ignored, so disconnect
				// never throws from them; the field is cleared either way.
				currentSocket.Close(this.closeTimeout);
			}
			catch
			{
				// Ignore any exceptions from the close...
			}

			// Stop the stopwatch...
			if (startEndWatch != null)
			{
				assertWatchNotRunning();
				startEndLogger.Debug(startEndWatch);
			}

			// Register the socket is GONE...
			this.aSocket = null;
		}

		/// <summary>
		/// Falg that tells me whether the connection is ok.
		/// </summary>
		public bool IsConnected
		{
			get 
			{
				// Sync...
				bool isConnected = false;
				// _sharedLock guards these fields because the ping thread reads them while caller
				// threads write them.
				lock (_sharedLock)
				{
					isConnected = this._connected;
				}
				return isConnected;
			}
		}

		/// <summary>
		/// Flag for whether or not a disconnect to Vista has been done.
		/// <p>
		/// WARNING! In most cases, disconnecting from Vista on a small scale is 
		/// perfectly fine and won't cause Vista performance problems.  But doing any amount 
		/// of high-volume, small-scale connecting and disconnecting will absolutely 
		/// cause Vista performance problems.  This is why this flag and case is exposed, so 
		/// that the connection pool, which ultimately has the responsibility to close the 
		/// connection after it is released, can determine whether a problem even exists.
		/// </p>
		/// </summary>
		public bool IsDisconnectDone
		{
			get 
			{
				// Sync...
				bool isDone = false;
				lock (_sharedLock)
				{
					isDone = this._disconnectDone;
				}
				return isDone;
			}
		}

		/// <summary>
		/// Gets the time at which the last RPC executed.
		/// </summary>
		public DateTime LastRpcTime
		{
			get 
			{
				// Sync...
				DateTime lastDateTime = System.DateTime.Now;
				lock (_sharedLock)
				{
					lastDateTime = this._lastRpcTime;
				}
				return lastDateTime;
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
			VistaRpcMessage2 message = new VistaRpcMessage2();
			this.configNewMessage(message);
			return message;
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
			VistaRpcMessage2 message = new VistaRpcMessage2(rpcName);
			this.configNewMessage(message);
			return message;
		}

		/// <summary>
		/// Called by  newMessageInstance() to do any configuration 
		/// required for a newly instantiated message, such as 
		/// the LPACK size.
		/// </summary>
		/// <param name="aMessage">
		/// The new message instance.
		/// </param>
		protected virtual void configNewMessage(AbstractVistaMessage2 aMessage)
		{
			// Applied to every message this class creates, including connect and disconnect
			// messages.
			aMessage.LPackSize = this.lPackSize;			
		}

		/// <summary>
		/// Used by connect to log on to Vista and verify connectivity.
		/// </summary>
		/// <returns>
		/// The new connect message instance.
		/// </returns>
		public virtual IVistaMessage newConnectMessage()
		{
			VistaConnectMessage2 message = new VistaConnectMessage2();
			this.configNewMessage(message);
			return message;
		}

		/// <summary>
		/// Used by disconnect to log off of Vista.
		/// </summary>
		/// <returns>
		/// The new disconnect message instance.
		/// </returns>
		public virtual IVistaMessage newDisconnectMessage()
		{
			VistaDisconnectMessage2 message = new VistaDisconnectMessage2();
			this.configNewMessage(message);
			return message;
		}

		/// <summary>
		/// Gets the stopwatch name used if stopwatching is enabled.
		/// </summary>
		/// <returns>
		/// The stopwatch name.
		/// </returns>
		protected override string getStartEndStopwatchName()
		{
			return "vistaConnection2";
		}

		/// <summary>
		/// Perform a non-graceful close of the given socket, 
		/// and don't puke on me if you get an exception.
		/// </summary>
		/// <param name="aSocket">
		/// The socket to perform a non-graceful close on.
		/// </param>
		protected override void silentClose(Socket aSocket)
		{
			// Enforce the effects of the non-graceful close in the container 
			// object to indicate the connection is no longer active and the 
			// disconnect flag has been performed as well...
			this.setConnected(false);
			// The flags are set before the socket is closed, so the ping thread and the pool see
			// the connection as gone first.
			this.setDisconnectDone(true);

			// Now resume the parent class implementation for the direct socket 
			// close...
			base.silentClose (aSocket);
		}


		//*
		//* Begin - Protected/hidden methods...
		//*						

		/// <summary>
		/// Flag for whether or not the connection is active.
		/// </summary>
		/// <param name="connected">New value for connected flag.</param>
		protected virtual void setConnected(bool connected)
		{
			// Sync...
			lock (_sharedLock)
			{
				this._connected = connected;
			}
		}

		/// <summary>
		/// Sets the time at which the last RPC executed.
		/// </summary>
		/// <param name="aTime">The new value for this time.</param>
		protected virtual void setLastRpcTime(DateTime aTime)
		{
			// Sync...
			lock (_sharedLock)
			{
				this._lastRpcTime = aTime;
			}
		}

		/// <summary>
		/// Flag for whether or not the disconnect to Vista has been done..
		/// </summary>
		/// <param name="discDone">New value for flag.</param>
		protected virtual void setDisconnectDone(bool discDone)
		{
			// Sync...
			lock (_sharedLock)
			{
				this._disconnectDone = discDone;
			}
		}

		/// <summary>
		/// Prepares and kicks off a pinging thread to prevent Vista from 
		/// timing out the connection if no requests are being made.  If this 
		/// thread already exists, then it does nothing.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected virtual void startupPingThread()
		{
			// Check if we already have a ping thread running and go away if so...
			if (this.pingThread != null || !this._pingEnabled)
			{
				// At most one ping thread per connection; pingProc clears the field on exit, which
				// allows a later start.
				return;
			}

			// Debug logging...
			if (this.callLogging)
			{
				this.callLogger.Debug(this.getHostDetails() + " starting ping thread");
			}

			// Reset last RPC time so update interval stuff will work...
			this.setLastRpcTime(System.DateTime.Now);

			// Kick them off indefinitely...
			this.pingThread = new Thread(new ThreadStart(this.pingProc));
			// LastRpcTime was reset just before, so the first sleep is a full interval. The thread
			// is a foreground thread, the Thread default, and runs until its loop ends.
			this.pingThread.Start();

			// Debug logging...
			if (this.callLogging)
			{
				this.callLogger.Debug(this.getHostDetails() + " ping thread started");
			}
		}

		/// <summary>
		/// This is the backing process for the ping thread.
		/// </summary>
		protected virtual void pingProc()
		{
			// I am stopping!
			bool stopperThread = false;

			// For the life of the connection...
			while (this.IsConnected == true && stopperThread == false && this._pingEnabled)
			{
				// Debug logging...
				if (this.callLogging)
				{
					this.callLogger.Debug(this.getHostDetails() + " checking if time to ping");
				}
				
				// Reference time...
				DateTime time = System.DateTime.Now;
				// The sleep lasts until the interval since the last RPC is due, and at least 10
				// ms. Example: a 30 s interval with 12,400 ms since the last RPC gives 17,600 ms.
				// A real call during the sleep moves LastRpcTime, so the next check sleeps again.
				if (this.isItPingTimeYet(time) == false)
				{
					// Sleep for a while...
					int wait = this.getNextWakeWait(time);

					// Debug logging...
					if (this.callLogging)
					{
						this.callLogger.Debug(this.getHostDetails() + " now sleeping for " + wait + " milliseconds...");
					}

					// Sleep for remaining allowed milliseconds...
					Thread.Sleep( wait );
				}
				else // When it's time to ping...
				{
					// Do we need to hang up?
					if (this.isPingingTooLong() == true)
					{
						// Leaving here ends pinging only; the connection stays marked as
						// connected.
						break;
					}

					// Register the attempt to do the ping...
					try
					{
						// Debug logging...
						if (this.callLogging)
						{
							// The ping goes through callNoTrimLocal, which does not clear
							// PingStartTime, so pings alone never reset the give-up clock. That
							// method locks this instance, so a ping cannot interleave with a
							// caller's request on the socket.
							this.callLogger.Debug(this.getHostDetails() + " calling ping");
						}

						// Do the ping...
						this.callNoTrimLocal(this.newMessageInstance("XWB IM HERE").buildMessage());

						// Debug logging...
						if (this.callLogging)
						{
							this.callLogger.Debug(this.getHostDetails() + " ping done");
						}
					}
					catch (Exception e)
					{
						if (this.callLogging)
						{
							this.callLogger.Error(this.getHostDetails() + " 'ping' error", e);
						}
						// Any ping failure stops the thread but leaves the connected flag
						// unchanged.
						stopperThread = true;
					}					
				}
			} // End: while alive...
			
			// Debug logging...
			if (this.callLogging)
			{
				this.callLogger.Debug(this.getHostDetails() + " ping thread is shutting down; bye");
			}

			// Dispose of thread...
			this.pingThread = null;
		}

		/// <summary>
		/// Decides when we've been pinging too long (in which case 
		/// isPingingTooLong() should return <code>true</code>)
		/// </summary>
		/// <returns>
		/// Too long?
		/// </returns>
		protected virtual bool isPingingTooLong()
		{
			bool answer = false;

			// Sync...
			PingTime pongBack = this.PingStartTime;
			if (pongBack == null)
			{
				// The first ping after a real call starts the clock; callNoTrim clears it again.
				this.PingStartTime = new PingTime();
				answer = false;
			}
			else // when there's a pongBack time captured and if we've exceeded the 
				 // maximum remaining time allowed for the ping thread...
			{
				// Example: a 20-minute maximum and a first ping at 10:00; any check at 10:20 or
				// later returns true.
				answer = ( Math.Abs(System.DateTime.Now.Subtract(pongBack.Time).TotalMinutes) >= this._maxPingMinutes );
			}
			
			// Debug logging...
			if (this.callLogging)
			{
				this.callLogger.Debug(this.getHostDetails() + " pinging too long? >" + answer);					
			}

			return answer;
		}

		/// <summary>
		/// Decides whether or not we're supposed to be pinging.
		/// </summary>
		/// <param name="now">Reference time object.</param>
		/// <returns>
		/// Flag for whether it's ping time or not.
		/// </returns>
		protected virtual bool isItPingTimeYet(DateTime now)
		{
			// The comparison is strictly greater, so a thread that wakes exactly on the interval
			// finds this false and sleeps the 10 ms minimum before pinging.
			if (now.Subtract(this.LastRpcTime).TotalSeconds > pingIntervalSecs)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Computes the number of milliseconds we should sleep in the ping thread.</summary>
		/// <param name="now">Reference time object.</param>
		/// <returns>
		/// The calculated wait time.
		/// </returns> 
		protected virtual int getNextWakeWait(DateTime now)
		{
			// Figure out the milliseconds...
			int answer = (this.pingIntervalSecs * 1000) - Convert.ToInt32(now.Subtract(this.LastRpcTime).TotalMilliseconds);
			// Never wait less than 10 milliseconds...
			return ( (answer < 10) ? 10 : answer );
		}

		/// <summary>
		/// Provides backing functionality for callNoTrim() after 
		/// removing any need to deal with killing and restarting of 
		/// the pinging thread.
		/// </summary>
		/// <param name="requestData">
		/// A message to send to the VistA server.
		/// </param>
		/// <returns>
		/// A response from the VistA.
		/// </returns>
		/// <exception cref="veldania.med.mdo.exceptions.DataSourceException">
		/// If the call could not be completed because a socket error or 
		/// an error related to the connection occurrs.
		/// </exception>
		/// <exception cref="veldania.med.mdo.dao.DaoTimeoutException">
		/// If the call timed out.
		/// </exception>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected virtual string callNoTrimLocal(string requestData)
		{
			// Start of life for this message...
			this.setLastRpcTime(System.DateTime.Now);
			// Stamped before sending, so idle time counts from the start of the call.
			string response;

			// Debug logging...
			if (callLogging)
			{
				// Only the hash and length of the request are logged, not its content; the hash
				// pairs this line with the response line.
				callLogger.Debug(getHostDetails() + " requestHash=" + requestData.GetHashCode() + " requestLength=" + requestData.Length);
			}
				
			// Send AND receive the request...
			send(this.aSocket, requestData);
			response = receive(this.aSocket);

			// Debug logging...
			if (callLogging)
			{
				callLogger.Debug(getHostDetails() + " requestHash=" + requestData.GetHashCode() + " responseLength=" + response.Length);
			}

			return response;
		}

		/// <summary>
		/// Gets the starting time for operations related to the ping thread.
		/// </summary>
		protected virtual PingTime PingStartTime
		{
			get 
			{
				// Sync...
				PingTime pingTime;
				lock (_sharedLock)
				{
					pingTime = this._startPingTime;
				}
				return pingTime;
			}
			set 
			{
				// Sync...
				lock (_sharedLock)
				{
					this._startPingTime = value;
				}
			}
		}
		//*
		//* End - Protected/hidden methods...
		//*						
	}
}

namespace veldania.med.mdo.dao.vista		
{
	/// <summary>
	/// A PingTime object.
	/// </summary>
	public class PingTime
	{
		/// <summary>
		/// The ping's time.
		/// </summary>
		protected DateTime _pingTime;

		/// <summary>
		/// Creates a ping time stamped with the current time.
		/// </summary>
		public PingTime()
		{
			// Fixed at creation; restarting the clock needs a new instance.
			_pingTime = System.DateTime.Now;
		}

		/// <summary>
		/// Gets the time the ping (this instance) was created.
		/// </summary>
		public System.DateTime Time
		{
			get
			{
				return _pingTime;
			}
		}
	}
}

namespace veldania.med.mdo.dao.vista
{
	/// <summary>
	/// VistaConnectionException's are used to indicate an exception was thrown, even
	/// though successful connections were made.  (Callbacks are handled by sockets, not
	/// traditional hard connections.)
	/// </summary>
	/// <remarks>
	/// [[traceability]]REQ-DAO-013
	/// </remarks>
	public class VistaConnectionException : System.Exception
	{
		/// <summary>
		/// The message reads "hostname:&lt;host&gt; port:&lt;port&gt; response:&lt;text&gt;".
		/// </summary>
		public VistaConnectionException(string hostname, int port, string response) : base("hostname:" + hostname + " port:" + port + " response:" + response){}

		/// <summary>
		/// Creates a VistaConnectionException with a specific message and inner 
		/// (embedded) exception.
		/// </summary>
		/// <param name="hostname">The Vista host name.</param>
		/// <param name="port">The Vista port number.</param>
		/// <param name="innerEx">The inner exception to embed.</param>
		public VistaConnectionException(string hostname, int port, System.Exception innerEx) : base("hostname:" + hostname + " port:" + port, innerEx){}
	}
}
