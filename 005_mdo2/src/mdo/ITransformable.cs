/*
 * Declares a single untyped conversion from one object to another, so callers must cast the result
 * themselves.
 */
namespace veldania.med.mdo
{
	public interface ITransformable
	{
		object transform(object item);
	} 
}
