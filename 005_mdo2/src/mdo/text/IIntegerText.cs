namespace veldania.med.mdo.text
{
    /// <summary>
    /// A field of text that represents an integer. 
    /// </summary>
    public interface IIntegerText
        : ITextBasedField
    {
        /// <summary>
        /// Gets the value as an int.
        /// </summary>
        /// <value>An int - the value as an int.</value>
        int Integer
        {
            // This is read-only, derived from Text. Check IsValid first, since the text may not
            // hold an integer.
            get;
        }
    }
}
