using veldania.med.mdo.text;

namespace veldania.med.mdo
{
	/// <summary>
	/// The type of a medication (IV, non-VA, Rx, unit dose).
	/// </summary>
	public interface IMedicationType : ITextBasedField
	{
	}
}
