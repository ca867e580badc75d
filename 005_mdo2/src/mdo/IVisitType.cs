using veldania.med.mdo.text;

namespace veldania.med.mdo
{
	/// <summary>
	/// The type of a visit (inpatient, outpatient).
	/// </summary>
	public interface IVisitType : ITextBasedField
	{
	}
}
