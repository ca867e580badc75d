/*
 * Builds the DAOs a session needs. A login DAO needs only a site. Patient lookup, user lookup and
 * patient data DAOs are built from a user and a site, and the patient data DAO also takes a
 * patient. A multi-site DAO is built from a user, a patient lookup DAO and a patient.
 */
using veldania.med.mdo.person;
using veldania.med.mdo.site;

namespace veldania.med.mdo.dao
{
	public interface IDaoFactory
	{
		ILoginDao getLoginDao(ISite site);

        IMultiSiteDAO getMultiSiteDao(IUser user,
	                                            IPatientLookupDao ptLookupDao,
	                                            IPatient patient);

        IPatientDataSourceDao getPatientDataDao(IUser user, ISite site, IPatient patient);

		IPatientLookupDao getPatientLookupDao(IUser user, ISite site);

		IUserDao getUserLookupDao(IUser user, ISite site);
	}
}
