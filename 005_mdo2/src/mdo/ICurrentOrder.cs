/*
 * Declares a status-aware current order row with detail flags, an item, and IMdoDate start and
 * stop dates.
 */
using veldania.med.mdo.dates;

namespace veldania.med.mdo
{
	public interface ICurrentOrder : IMdoRow, IDetailErrorAware, IDetailCheckable, IStatusAware
	{
		string Item
		{
			set;
			get;
		}
		IMdoDate StartDate
		{
			set;
			get;
		}
		IMdoDate StopDate
		{
			set;
			get;
		}
	}
}
