using System;
using veldania.med.mdo.dates;
using veldania.med.mdo.person;

namespace veldania.med.mdo.dao
{
	/// <summary>
	/// A request for reports: who asks, for which patient and site, what kind, which window and how many.
	/// </summary>
	public interface IReportRequest : IDisposable
	{
		IUser User { get; }
		IPatient Patient { get; }
		string SiteId { get; }
		/// <summary>
		/// This is the only member with a setter. For a different site, interval or type, the clone
		/// methods give a new request.
		/// </summary>
		string ReportType { get; set; }
		string DetailId { get; }
		ITimeInterval TimeInterval { get; }
		int RecordLimit { get; }
		object[] OtherParameters { get; }
		IReportRequest cloneWithNewReportType(string reportType);
		IReportRequest cloneWithNewSiteId(string newSiteId);
		IReportRequest cloneWithNewTimeInterval(ITimeInterval newTime);
	}
}
