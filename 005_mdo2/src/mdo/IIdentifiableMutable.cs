/*
 * Re-declares Id with a setter using new, which hides the get-only IIdentifiable.Id.
 */
namespace veldania.med.mdo
{
	public interface IIdentifiableMutable : IIdentifiable
	{
		new string Id { get; set; }
	}
}
