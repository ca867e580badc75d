using System;

namespace veldania.med.mdo.text
{
    /// <summary>
    /// A field of text that represents a double.
    /// </summary>
    public interface IDoubleText
        : ITextBasedField
    {
        /// <summary>
        /// This is read-only, derived from Text. Check IsValid before relying on it.
        /// </summary>
        double Double
        {
            get;
        }
    }
}
