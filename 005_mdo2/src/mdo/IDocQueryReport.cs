namespace veldania.med.mdo
{
	/// <summary>
	/// Combines name and id, service timestamp and alternate site id from its bases.
	/// </summary>
	public interface IDocQueryReport : INamedIdentifiable, IServiceTimeStampable, IAltSiteIdAware
	{
		/// <returns> Whether this entry has an error </returns>
		bool IsErrorEntry
		{
			get;
		}
		/// <summary>
		/// The interface does not say whether this array may be null or empty.
		/// </summary>
		string[] ClassificationNames
		{
			get;
		}
	}
}
