/*
 * Declares a connection to a VistA RPC broker: connect, CPRS setup, context authorization, two
 * call methods for built frames, disconnect, and message creation.
 */
using veldania.med.mdo.person;

namespace veldania.med.mdo.dao.vista
{
	/// <summary>
	/// A connection to a VistA RPC broker.
	/// </summary>
	public interface IVistaConnection : IVistaMessageFactory
	{
		string call(string requestData);
		string callNoTrim(string requestData);
		void connect(IVistaConnectionParameters parms);
		void cprsSetup(IVistaConnectionParameters parms, IUser user, string context);
		void disconnect();
		string authorize(string context);
		bool StartPingIfPossible { set; }
	}
}
