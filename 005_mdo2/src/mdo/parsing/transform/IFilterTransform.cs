namespace veldania.med.mdo.parsing.transform
{
	/// <summary>
	/// Filters or transforms a list of rows in place.
	/// </summary>
	public interface IFilterTransform
	{
		/// <summary>
		/// Changes the given list in place; implementations may reorder it.
		/// </summary>
		void apply(System.Collections.IList data);
	}
}
