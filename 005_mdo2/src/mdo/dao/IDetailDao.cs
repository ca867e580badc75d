/*
 * Declares fetching the detail for a report request, returned as an untyped object.
 */
namespace veldania.med.mdo.dao
{
	public interface IDetailDao
	{
		object GetDetail(IReportRequest request);
	}
}
