/*
 * Groups an array of IHealthSummary objects under a read/write site ID.
 */
namespace veldania.med.mdo
{
	public interface IHealthSummaryList
	{
		string SiteID
		{
			set;
			get;
		}
        IHealthSummary[] Summaries
		{
			set;
			get;
		}
	}
}
