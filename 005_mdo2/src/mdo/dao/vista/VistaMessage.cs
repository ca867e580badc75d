namespace veldania.med.mdo.dao.vista
{
	/// <summary>
	/// An RPC message on the call-back connection (VistaConnection); it is framed as the one-socket RPC message.
	/// </summary>
	public class VistaMessage : VistaRpcMessage2
	{
		public VistaMessage()
		{
		}

		/// <summary>
		/// Adds no framing of its own; both constructors defer to the RPC message.
		/// </summary>
		public VistaMessage(string rpcName) : base(rpcName)
		{
		}
	}
}
