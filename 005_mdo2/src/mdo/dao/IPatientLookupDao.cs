using veldania.med.mdo.person;
using veldania.med.mdo.site;

namespace veldania.med.mdo.dao
{
	/// <summary>
	/// Finds patients at a site for a visiting user.
	/// </summary>
	public interface IPatientLookupDao : ISiteAware
	{
		/// <summary>
		/// The factory calls this right after creating the DAO, before handing it out.
		/// </summary>
		void setupVisitor(IUser user, ISite site);
		IPatient[] patientLookup(string target);
		IPatient selectPatient(string id);
	}
}
