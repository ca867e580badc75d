using System.Collections;

namespace veldania.med.mdo.dao.vista
{
	/// <summary>
	/// The initial Connect Message that is sent to a Vista server.  This request 
	/// is sent with little consideration for encryption.
	/// </summary>
	public class VistaConnectMessage2 : AbstractCommandMessage2
	{
		/// <summary>
		/// Construct the message.
		/// </summary>
		public VistaConnectMessage2()
		{
			// Three is only the initial capacity; the parameter list still starts empty.
			this.parameters = new ArrayList(3);
		} // ()
		
		/// <summary>
		/// Get the content header.
		/// </summary>
		/// <returns>
		/// The content header.
		/// </returns>
		protected override string getContentHeader()
		{
			// The "5" is appended after strSPack's result, so it is not part of the packed command
			// name.
			return AbstractVistaMessage.strSPack("TCPConnect") + "5"; 
		} // getContentHeader().
	}
}
