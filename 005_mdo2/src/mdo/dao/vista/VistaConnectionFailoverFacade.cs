using System;
using log4net;
using veldania.med.mdo.person;

namespace veldania.med.mdo.dao.vista
{
	/// <summary>
	/// <see cref="IVistaConnection" />  implementation which uses configurable primary 
	/// and secondary tcp connections to Vista.  If the primary connection fails 
	/// for any reason, this classs will forward all communication to the 
	/// secondary connection.
	/// <para>
	/// [[traceability]]REQ-DAO-019
	/// </para>
	/// </summary>
	public class VistaConnectionFailoverFacade : AbstractBasicVistaConnection
	{
		/// <summary>
		/// <see cref="IVistaConnection" /> to a Vista server.
		/// </summary>
		protected IVistaConnection _primaryConnection = null;

		/// <summary>
		/// <see cref="IVistaConnection" /> to a second Vista server.
		/// </summary>
		protected IVistaConnection _secondaryConnection = null;

		/// <summary>
		/// Reference to the working IVistaConnetion
		/// </summary>
		protected IVistaConnection _workingConnection = null;

		/// <summary>
		/// log4net ILog 
		/// </summary>
		protected ILog logger = null;

		/// <summary>
		/// Instantiate our logger.
		/// </summary>
		public VistaConnectionFailoverFacade() : base()
		{
			logger = LogManager.GetLogger(this.GetType());
		}

		/// <summary>
		/// Sets the primary  connection to use.  If a setting a primary 
		/// connection the working connection will also be set and the 
		/// connection will attempt to connect to the primary on the
		/// next connect
		/// </summary>
		public IVistaConnection PrimaryConnection
		{
			get
			{
				return _primaryConnection;
			}
			set 
			{
				this._primaryConnection = (IVistaConnection) value;
				// Setting the primary also makes it the working connection. After a failover,
				// assigning the primary again is the only way traffic returns to it.
				this._workingConnection = value;
			} // END set
		} // END PrimaryConnection

		/// <summary>
		/// Sets the secondary connection to use.
		/// </summary>
		public IVistaConnection SecondaryConnection
		{
			get
			{
				return _secondaryConnection;
			}
			set
			{
				this._secondaryConnection = (IVistaConnection) value;
			} // END set
		} // END SecondaryConnection


		/// <summary>
		/// See IVistaConnection.call(string).
		/// </summary>
		public override string call(string requestData)
		{
			// This forwards to the current working connection. That is the primary until a connect
			// or cprsSetup fails over, and the secondary from then on.
			return _workingConnection.call(requestData);
		} // call(string)
		
		/// <summary>
		/// See IVistaConnection.callNoTrim(string).
		/// </summary>
		public override string callNoTrim(string requestData)
		{
			return _workingConnection.callNoTrim(requestData);
		} // callNoTrim(string)

		/// <summary>
		/// See IVistaConnection.connect(VistaConnectionParameters).
		/// </summary>
		public override void connect(IVistaConnectionParameters parms)
		{
			// assertSetup runs before any attempt. A missing secondary throws ArgumentException
			// even when the primary alone would have connected.
			base.connect(parms);
			
			this.assertSetup();
			
			// Give the primary a chance to connect
			try 
			{
				// The first try uses the working connection. After an earlier failover this is
				// already the secondary, not the primary.
				this._workingConnection.connect(parms);
			} 
			catch (Exception e) 
			{
				if (logger.IsWarnEnabled) logger.Warn(this._primaryConnection + " faild over to " + this._secondaryConnection + " for " + parms + " for connect", e);

				// Failback to secondary...
				this._workingConnection = _secondaryConnection;
				this._workingConnection.connect(parms);
			} // Try and catch.
		} // connect(IVistaConnectionParameters)

		/// <summary>
		/// See IVistaConnection.cprsSetup(VistaConnectionParameters, IUser, string).
		/// </summary>
		public override void cprsSetup(IVistaConnectionParameters parms, IUser user, string context)
		{
			base.cprsSetup(parms, user, context);
			this.assertSetup();
			
			// Give the working connection a chance to set up...
			try 
			{
				this._workingConnection.cprsSetup(parms, user, context);
			} 
			catch (Exception e) 
			{
				if (logger.IsWarnEnabled) logger.Warn(this._primaryConnection + " failed over to " + this._secondaryConnection + " for " + parms + " for cprsSetup", e);

				// Failback to secondary...
				this._workingConnection = _secondaryConnection;
				this._workingConnection.cprsSetup(parms, user, context);
			} // Try and catch.
		} // cprsSetup(VistaConnectionParameters, IUser, string)
		
		/// <summary>
		/// See IVistaConnection.disconnect().
		/// </summary>
		public override void disconnect()
		{
			// Only the working connection is disconnected. A primary that failed during connect is
			// not disconnected here.
			IVistaConnection vc = this._workingConnection;
			if (vc != null)
			{
				vc.disconnect();
			}
		} // disconnect()

		/// <summary>
		/// See IVistaConnection.authorize(string).
		/// </summary>
		public override string authorize(string context)
		{
			return _workingConnection.authorize(context);
		} // authorize(string)

		/// <summary>
		/// Should the ping thread start (if appropriate)?
		/// Passed on to the working connection.
		/// </summary>
		public override bool StartPingIfPossible
		{
			// Only the current working connection receives this value. A connection switched to
			// later does not get a value set before the switch.
			set{ this._workingConnection.StartPingIfPossible = value; }
		}

		/// <summary>
		/// See IVistaMessageFactory.newMessageInstance.
		/// </summary>
        public override IVistaMessage newMessageInstance()
        {
			// The working connection must also implement IVistaMessageFactory, or this cast throws
			// InvalidCastException.
			return ((IVistaMessageFactory) this._workingConnection).newMessageInstance();
        } // newMessageInstance()

		/// <summary>
		/// See IVistaMessageFactory.newMessageInstance(string).
		/// </summary>
        public override IVistaMessage newMessageInstance(string rpcName)
        {
			return ((IVistaMessageFactory) this._workingConnection).newMessageInstance(rpcName);
        } // newMessageInstance(string)

		/// <summary>
		/// Asserts both the primary and secondary connections have been set.
		/// </summary>
		protected virtual void assertSetup() 
		{
			if (this._primaryConnection == null)
				throw new ArgumentException("primary connection not defined");
			if (this._secondaryConnection == null)
				throw new ArgumentException("secondary connection not defined");
		} // END assertSetup
	}
}
