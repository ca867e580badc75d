namespace veldania.med.mdo.dao.vista
{
	/// <summary>
	/// Makes the messages of a connection's broker protocol.
	/// </summary>
	public interface IVistaMessageFactory
	{
		IVistaMessage newMessageInstance();
		/// <summary>
		/// This overload names the remote procedure up front. The other leaves it to be set on the
		/// message.
		/// </summary>
		IVistaMessage newMessageInstance(string rpcName);
	}
}
