/*
 * Marks a type with a read/write flag for whether detail is available.
 */
namespace veldania.med.mdo
{
	public interface IDetailAware
	{
		bool IsDetailAvailable
		{
			set;
			get;
		}
	}
}
