using veldania.med.garrolor.util;

namespace veldania.med.mdo.parsing
{
    /// <summary>
    /// A property of the parsed object and the format that reads its value.
    /// </summary>
    public interface IParseProperty
    {
        /// <summary>
        /// XmlParser uses this as a lookup key: 'type:property:format', 'property:format',
        /// 'type:property' or plain 'property'.
        /// </summary>
        string PropertyName
        {
            get;
        }

        IFormat Format
        {
            get;
        }
    }
}
