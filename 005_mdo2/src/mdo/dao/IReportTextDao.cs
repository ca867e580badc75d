namespace veldania.med.mdo.dao
{
	/// <summary>
	/// Reads the text of the report the request's detail id names.
	/// </summary>
	public interface IReportTextDao : ISourceAware
	{
		/// <summary>
		/// The source comes through ISourceAware, which the factory sets on subdaos before use.
		/// </summary>
		string GetReportText(IReportRequest request);
	}
}
