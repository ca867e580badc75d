namespace veldania.med.mdo.dao
{
	/// <summary>
	/// A DAO that gives the detail of the reports it lists.
	/// </summary>
	public interface IReportDetailDao
	{
	}
}
