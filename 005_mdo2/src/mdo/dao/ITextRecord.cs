using veldania.med.mdo.site;
using veldania.med.mdo.text;

namespace veldania.med.mdo.dao
{
	/// <summary>
	/// A text report from one facility.
	/// </summary>
	public interface ITextRecord : ITextField, IFacilityAware
	{
	}
}
