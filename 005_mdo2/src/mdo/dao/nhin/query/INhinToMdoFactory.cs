using System;
using veldania.med.mdo.dates;

namespace veldania.med.mdo.dao.nhin.query
{
	/// <summary>
	/// Makes the row object of one document of a query's answer.
	/// </summary>
	public interface INhinToMdoFactory
	{
		/// <summary>
		/// Returns Object, so callers must cast to the row type they expect.
		/// </summary>
		Object CreateObject(String id, String name, String[] classifications, String altSiteId,
			MdoDate creationTime, MdoDate startTime, MdoDate stopTime);
	}
}
