/*
 * Declares a query for a patient's consults within a time interval, limited to a maximum record
 * count.
 */
using veldania.med.mdo.person;
using veldania.med.mdo.dates;

namespace veldania.med.mdo.dao
{
	public interface IConsultQueryable
	{
		IConsult[] getConsults(IPatient patient, ITimeInterval timeInterval, int maxRecords);
	}

}
