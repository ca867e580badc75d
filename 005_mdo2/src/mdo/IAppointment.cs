/*
 * Declares a status-aware, text-bearing appointment row that adds a title and a timestamp.
 */
using veldania.med.mdo.dates;
using veldania.med.mdo.text;

namespace veldania.med.mdo
{
	public interface IAppointment : IMdoRow, ITextField, IStatusAware
	{
		IMdoDate Timestamp
		{
			set;
			get;
		}
		string Title
		{
			set;
			get;
		}
	}
}
