/*
 * Gives an implementing object a readable and writable text description.
 */
namespace veldania.med.garrolor.util
{
	public interface IDescribable
	{
		string Description { get; set; }
	}
}
