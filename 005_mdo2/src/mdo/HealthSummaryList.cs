namespace veldania.med.mdo
{
	/// <summary>Contains a list of generic HealthSummary objects</summary>
	public class HealthSummaryList : IHealthSummaryList
	{
		/// <summary> To set sub site id </summary>
		/// <returns> String 
		/// </returns>
		public string SiteID {
			get { return _siteId; }
			set { _siteId = value; }
		}
		
		/// <summary> This method will set the health summaries found </summary>
		/// <param name="healthSummaries"></param>
		/// <returns> HealthSummary[] 
		/// </returns>
		public IHealthSummary[] Summaries {
			// Returns the stored array itself, not a copy. It is null until set, so callers must
			// handle a missing list.
			get { return _summaries; }
			set { _summaries = value; }
		}

		protected string _siteId;
		protected IHealthSummary[] _summaries;
	}
}
