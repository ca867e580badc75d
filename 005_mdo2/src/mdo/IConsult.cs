using veldania.med.mdo.dates;
using veldania.med.mdo.text;

namespace veldania.med.mdo
{
	/// <summary>
	/// Request and completion dates are separate settable IMdoDate members.
	/// </summary>
	public interface IConsult : IMdoRow, ITextField, IStatusAware
	{
		IMdoDate CompletionDate
		{
			set;
			get;
		}
		string ConsultService
		{
			set;
			get;
		}
		string ProcedureType
		{
			set;
			get;
		}
		IMdoDate RequestDate
		{
			set;
			get;
		}
	}
}
