/*
 * Marks a type with a read/write flag for whether it was checked for detail.
 */
namespace veldania.med.mdo
{
	public interface IDetailCheckable
	{
		bool IsCheckedForDetail
		{
			set;
			get;
		}
	}
}
