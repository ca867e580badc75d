namespace veldania.med.mdo.dao.vista
{
	/// <summary>
	/// Where a connection goes: host, port and a logging id.
	/// </summary>
	public interface IVistaConnectionParameters
	{
		string Hostname { get; }
		int Port { get; }
		/// <summary>
		/// Carried with the address but not part of where the connection goes.
		/// </summary>
		string LoggingId { get; }
	}
}
