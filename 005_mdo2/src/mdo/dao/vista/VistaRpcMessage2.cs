namespace veldania.med.mdo.dao.vista
{
	/// <summary>
	/// A request message for a remote procedure call (RPC) to the broker.
	/// </summary>
	public class VistaRpcMessage2 : AbstractVistaMessage2
	{
		/// <summary>
		/// Starts empty, and the parameterless constructor leaves it so.
		/// </summary>
		protected string rpcName = "";

		public VistaRpcMessage2()
		{
		}

		public VistaRpcMessage2(string rpcName)
		{
			this.rpcName = rpcName;
		}

		/// <summary>"11", the LPACK size, "02".</summary>
		protected override string getInitialHeader()
		{
			return string.Concat("11", LPackSize, "02");
		}

		/// <summary>The RPC version ("0") and name, then "5".</summary>
		protected override string getContentHeader()
		{
			// The RPC version is always packed as "0", then the packed name, then the trailing
			// "5".
			return strSPack("0") + strSPack(rpcName) + "5";
		}
	}
}
