namespace veldania.med.mdo.dao.vista
{
	/// <summary>
	/// A request to the VistA RPC broker: its parameters, and the frame built from them.
	/// </summary>
	public interface IVistaMessage
	{
		void addParameter(int type, string value);
		/// <summary>
		/// Same as addParameter, but AbstractVistaMessage runs the value through the sign-on cipher
		/// first.
		/// </summary>
		void addEncryptedParameter(int type, string value);
		string buildMessage();
	}
}
