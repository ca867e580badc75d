/*
 * Declares a row pairing an ICD code and a name with an IMdoDate timestamp.
 */
using veldania.med.mdo.dates;

namespace veldania.med.mdo
{
	public interface IIcdRpt : IMdoRow
	{
		IMdoDate Timestamp
		{
			set;
			get;
		}
		string Name
		{
			set;
			get;
		}
		string IcdCode
		{
			set;
			get;
		}
	}
}
