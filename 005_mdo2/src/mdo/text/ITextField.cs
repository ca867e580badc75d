namespace veldania.med.mdo.text
{
    /// <summary>
    /// A field of text.
    /// </summary>
    public interface ITextField
    {
        /// <summary>
        /// Gets/Sets the text.
        /// </summary>
        /// <value>A string - the text.</value>
        string Text
        {
            // This is the only settable member. The numeric views in IDoubleText and IIntegerText
            // are read-only.
            get; set;
        }
    }
}
