namespace veldania.med.mdo
{
	/// <summary>
	/// The header of a report: a named row with an alternate site id and its service timestamps.
	/// </summary>
	public interface IBriefReport : IMdoRow, INamedIdentifiable, IAltSiteIdAware, IServiceTimeStampable
	{
	}
}
