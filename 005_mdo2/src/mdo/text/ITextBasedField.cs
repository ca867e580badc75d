using System;

namespace veldania.med.mdo.text
{
    /// <summary>
    /// A text-based field.
    /// </summary>
    public interface ITextBasedField
        : ITextField
        , System.IComparable
    {
        /// <summary>
        /// Checks for valididty.
        /// </summary>
        /// <value>true if the field is valid, false otherwise.</value>
        bool IsValid
        {
            // The field inherits IComparable, so fields can be ordered with CompareTo alongside
            // this validity check.
            get;
        }
    }
}
