/*
 * Declares a dietetic row with diet, tray and comment strings and IMdoDate start and stop dates.
 */
using veldania.med.mdo.dates;

namespace veldania.med.mdo
{
	public interface IDieteticReport : IMdoRow
	{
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
		string Diet
		{
			set;
			get;
		}
		string Comment
		{
			set;
			get;
		}
		string Tray
		{
			set;
			get;
		}
	}
}
