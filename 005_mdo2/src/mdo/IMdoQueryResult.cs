using veldania.med.mdo.site;

namespace veldania.med.mdo
{
	public interface IMdoQueryResult
    {

		/// <summary>
		/// Both ResultObject and ResultList are exposed; the interface does not say which one a
		/// query fills.
		/// </summary>
		IPropertyParameters PropertiesUsedInQuery
		{
			get;
        }

		/// <summary> For queries that just return one object.
		/// </summary>
		/// <returns> - result of operation
		/// </returns>
		object ResultObject
		{
			get;
		}
        /// <value> For queries that return batches of result objects.</value>
		System.Collections.IList ResultList
		{
			// A non-generic IList, so callers must cast each item.
			get;
		}
	}
}
