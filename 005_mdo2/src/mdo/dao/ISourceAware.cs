namespace veldania.med.mdo.dao
{
	/// <summary>
	/// Knows the source it came from or reads from.
	/// </summary>
	public interface ISourceAware
	{
		/// <summary>
		/// Both accessors are required, so an implementer must let callers change the source after
		/// construction.
		/// </summary>
		string Source
		{
			get;
			set;
		}
	}
}
