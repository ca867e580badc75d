/// <summary>	
/// ObjectTransform is based on a set of given property / value pairs.
/// Transforms items having these property/value pairs.
/// </summary>
namespace veldania.med.mdo.parsing.transform
{
	public class TransformByAllPropMatch:AbstractTransformer
	{
		
        protected override object getNewValue(object changeObject, object currentValue) {
            // Each PropertiesToChange value must implement ITransformable, or the cast throws
            // InvalidCastException.
            return ((ITransformable)changeObject).transform(currentValue);
        }

	}
}
