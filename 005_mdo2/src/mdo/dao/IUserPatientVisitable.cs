using veldania.med.mdo.person;
using veldania.med.mdo.site;

namespace veldania.med.mdo.dao
{
	/// <summary>
	/// Signs a visiting user on at a site and binds a patient.
	/// </summary>
	public interface IUserPatientVisitable
	{
		/// <summary>
		/// Unlike IUserLookupDao.setupVisitor, this also binds a patient for later reads at that
		/// site.
		/// </summary>
		void setupVisitor(IUser user, ISite site, IPatient patient);
	}
}
