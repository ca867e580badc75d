/*
 * Declares a row pairing an assessment string with an IMdoDate timestamp.
 */
using veldania.med.mdo.dates;

namespace veldania.med.mdo
{
	public interface INutritionalAssessment : IMdoRow
	{
		IMdoDate Timestamp
		{
			set;
			get;
		}
		string Assessment
		{
			set;
			get;
		}
	}
}
