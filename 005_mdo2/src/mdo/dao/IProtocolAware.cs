namespace veldania.med.mdo.dao
{
	/// <summary>
	/// Knows the protocol (VISTA, CDS, NHIN, ...) of the source it came from.
	/// </summary>
	public interface IProtocolAware
	{
		/// <summary>
		/// It is settable here, unlike the read-only IPatientDataSourceDao.Protocol.
		/// </summary>
		string Protocol
		{
			get;
			set;
		}
	}
}
