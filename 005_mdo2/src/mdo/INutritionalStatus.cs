/*
 * Declares a row pairing a status string with an IMdoDate timestamp.
 */
using veldania.med.mdo.dates;

namespace veldania.med.mdo
{
	public interface INutritionalStatus : IMdoRow
	{
		IMdoDate Timestamp
		{
			set;
			get;
		}
		string Status
		{
			set;
			get;
		}
	}
}
