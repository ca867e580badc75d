/*
 * A delegate that fetches one kind of patient data over a time interval, capped at a record count,
 * from the given data source DAO, and returns it as an untyped object.
 */
using veldania.med.mdo.person;
using veldania.med.mdo.dates;


namespace veldania.med.mdo.dao
{
	public delegate object GetDomainData(IPatient patient, ITimeInterval timeInt, int maxRecs, IPatientDataSourceDao dao);
}
