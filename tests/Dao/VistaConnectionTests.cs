/*
 * Checks the low-level VistA broker connections. Both connection classes connect to a running
 * broker, call the version RPC and disconnect. The failover facade runs a CPRS setup as a visitor
 * and is then used like a single connection. version builds a message for the named RPC and
 * returns the raw reply string.
 */
using System;
using Backend.Tests.Support;
using StandIns;
using veldania.med.mdo.dao.vista;
using veldania.med.mdo.parsing.format;
using veldania.med.mdo.person;
using Xunit;

namespace Backend.Tests.Dao
{
	public class VistaConnectionTests
	{
		static string version(IVistaConnection connection)
		{
			return connection.call(connection.newMessageInstance("ORWU VERSRV").buildMessage());
		}

		[Fact]
		public void BothConnectionStylesConnectCallAndDisconnect()
		{
			using (VistaBrokerStandIn broker = new VistaBrokerStandIn("500", 0))
			{
				// The port is read back from the broker object so that both connections reach the
				// one it listens on.
				VistaConnectionParameters where = new VistaConnectionParameters("127.0.0.1", broker.Port, "test");
				VistaConnection2 oneSocket = new VistaConnection2();
				oneSocket.connect(where);
				Assert.Equal("1.0.27.0", version(oneSocket));
				// An RPC the broker does not know raises VistaApplicationException at the caller.
				Assert.Throws<VistaApplicationException>(() => oneSocket.call(oneSocket.newMessageInstance("NO SUCH RPC").buildMessage()));
				oneSocket.disconnect();

				VistaConnection callBack = new VistaConnection();
				callBack.connect(where);
				Assert.Equal("1.0.27.0", version(callBack));
				callBack.disconnect();
			}
		}

		[Fact]
		public void FacadeFailsOverToTheSecondConnection()
		{
			using (Sites sites = new Sites("500"))
			{
				VistaConnection2 secondary = new VistaConnection2();
				secondary.SecurityPhrase = Sites.PHRASE;
				secondary.NationalIdValidator = new USNationalIdFormat();
				VistaConnectionFailoverFacade facade = new VistaConnectionFailoverFacade();
				// The primary gets none of the security phrase or ID-validator settings that the
				// secondary has, so the setup and the calls below depend on the secondary
				// connection.
				facade.PrimaryConnection = new VistaConnection2();
				facade.SecondaryConnection = secondary;
				IUser visitor = sites.visitor("506", "666001234");
				facade.cprsSetup(new VistaConnectionParameters("127.0.0.1", sites["500"].HIS.Port, "test"), visitor, "OR CPRS GUI CHART");
				Assert.Equal("1.0.27.0", version(facade));
				// The USERINFO reply starts with the DUZ and name of the visitor that the setup
				// signed on.
				Assert.StartsWith("50001^VISITOR,REMOTE", facade.call(facade.newMessageInstance("ORWU USERINFO").buildMessage()));
				facade.disconnect();
			}
		}
	}
}
