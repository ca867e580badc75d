namespace veldania.med.mdo.dao.cds
{
	/// <summary>
	/// A CDS DAO: it names institutions through an institution DAO of another source.
	/// </summary>
	public interface IBaseCdsDao
	{
		/// <summary>
		/// This is set-only here. Cds2DataSourceDao also exposes a getter.
		/// </summary>
		IInstitutionRefDao InstitutionRefDao { set; }
	}
}
