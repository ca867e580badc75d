/*
 * Declares the base contract for anything that exposes a read-only string Id.
 */
namespace veldania.med.mdo
{
	public interface IIdentifiable
	{
		string Id
		{
			get;
		}
	}
}
