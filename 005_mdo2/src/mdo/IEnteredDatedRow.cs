/*
 * Extends IMdoRow with an IMdoDate entry date and an IPersonName.
 */
using veldania.med.mdo.dates;
using veldania.med.mdo.person;

namespace veldania.med.mdo
{
	public interface IEnteredDatedRow : IMdoRow
	{
		IMdoDate DateEntered
		{
			set;
			get;
		}
		IPersonName PersonName
		{
			set;
			get;
		}
	}
}
