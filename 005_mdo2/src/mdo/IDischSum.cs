/*
 * Declares a brief, status-aware text report with author and approver strings and IMdoDate admit
 * and discharge timestamps.
 */
using veldania.med.mdo.dates;
using veldania.med.mdo.text;

namespace veldania.med.mdo
{
	public interface IDischSum : ITextField, IStatusAware, IBriefReport
	{
		IMdoDate AdmitTimestamp
		{
			set;
			get;
		}
		IMdoDate DischargeTimestamp
		{
			set;
			get;
		}
		string Author
		{
			set;
			get;
		}
		string ApprovedBy
		{
			set;
			get;
		}
	}
}
