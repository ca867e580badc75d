using veldania.med.mdo.person;

namespace veldania.med.mdo.text
{
    /// <summary>
    /// A person name that is kept as text when it cannot be parsed.
    /// </summary>
    public interface IPersonNameText : IPersonName, ITextBasedField
    {
    }
}
