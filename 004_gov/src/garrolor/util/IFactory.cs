/*
 * Declares one parameterless method through which an implementer hands out an object.
 */
namespace veldania.med.garrolor.util
{
    public interface IFactory
    {
		object getInstance();
	}
}
