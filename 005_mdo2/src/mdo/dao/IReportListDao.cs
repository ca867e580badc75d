using System.Collections;

namespace veldania.med.mdo.dao
{
	/// <summary>
	/// Reads a patient's list of reports (documents) of the request's report type.
	/// </summary>
	public interface IReportListDao : ISourceAware
	{
		/// <summary>
		/// The source comes through ISourceAware, which the factory sets on subdaos.
		/// </summary>
		IList getNwhinReports(IReportRequest request);
	}
}
