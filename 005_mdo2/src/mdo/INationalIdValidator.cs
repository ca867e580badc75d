/*
 * Declares a single-method contract that decides whether a given INationalId is valid.
 */
namespace veldania.med.mdo
{
    public interface INationalIdValidator
    {
        bool isValid(INationalId nationalId);
    }
}
