namespace veldania.med.mdo.dao.vista.fhie
{
	/// <summary>
	/// A DAO of DoD data through FHIE: patient data, consults, sub-DAOs and report detail.
	/// </summary>
	public interface IFhieDataSourceDao : IPatientDataSourceDao, IConsultQueryable, ISubDaoAware, IDetailDao
	{
	}
}
