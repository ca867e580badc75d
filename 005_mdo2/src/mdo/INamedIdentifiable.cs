/*
 * Adds a read-only Name to the read-only Id of IIdentifiable.
 */
namespace veldania.med.mdo
{
	public interface INamedIdentifiable : IIdentifiable
	{
        string Name
		{
			get;
        }
	}
}
