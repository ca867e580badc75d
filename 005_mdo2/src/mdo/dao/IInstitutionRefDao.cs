/*
 * Declares lookup of an institution's name from its string identifier.
 */
using veldania.med.mdo.site;

namespace veldania.med.mdo.dao
{
	public interface IInstitutionRefDao
	{
		string getInstitutionName(string id);
	}
}
