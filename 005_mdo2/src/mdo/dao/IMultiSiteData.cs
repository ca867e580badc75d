/*
 * Bundles what multi-site setup needs: a DAO factory, a lookup DAO, the patient, a remote sites
 * provider, the user and the user's site.
 */
using veldania.med.mdo.person;
using veldania.med.mdo.site;

namespace veldania.med.mdo.dao
{
	public interface IMultiSiteData
	{
		IDaoFactory DaoFactory { get; }

		IPatientDataSourceDao LookupDao { get; }

		IPatient Patient { get; }

		IRemoteSitesProvider RemoteDataProvider { get; }

		IUser User { get; }

		ISite UserSite { get; }
	}
}
