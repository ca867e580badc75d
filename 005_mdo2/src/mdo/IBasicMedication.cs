/*
 * Declares a medication row at its simplest: a status-aware IMdoRow with a read/write name.
 */
namespace veldania.med.mdo
{
	public interface IBasicMedication : IMdoRow, IStatusAware
	{
		string Name
		{
			get;
			set;
		}
	}
}
