/*
 * Declares retrieval of the reports linked to a report request, returned as a non-generic list.
 */
using System.Collections;


namespace veldania.med.mdo.dao
{
	public interface ILinkedReportDao
	{
		IList getLinkedReports(IReportRequest request);
	}
}
