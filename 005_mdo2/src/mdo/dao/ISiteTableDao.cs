using veldania.med.mdo.site;

namespace veldania.med.mdo.dao
{
	/// <summary>
	/// Loads the table of regions and sites.
	/// </summary>
	public interface ISiteTableDao
	{
		/// <summary>
		/// MultiSiteDao calls this once and caches the table for the life of that instance.
		/// </summary>
		ISiteTable getSiteTable();
	}
}
