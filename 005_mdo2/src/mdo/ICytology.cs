/*
 * Extends ILab with an IMdoDate report date and a supplemental report string.
 */
using veldania.med.mdo.dates;

namespace veldania.med.mdo
{
	public interface ICytology : ILab
	{
		IMdoDate ReportDate
		{
			set;
			get;
		}
		string SupplementalRpt
		{
			set;
			get;
		}
	}
}
