namespace veldania.med.mdo.dao.cds
{
	/// <summary>
	/// The CDS DAO; it also fills in detail text.
	/// </summary>
	public interface ICds2DataSourceDao : IBaseCdsDao, IPatientDetailDao
	{
	}
}
