namespace veldania.med.mdo.parsing
{
    /// <summary>
    /// Cuts a numbered line ("N" separator value) into its cells.
    /// </summary>
    public interface INumberedLineChunker : ILineChunker
    {
        /// <summary>
        /// NumberedFlatDataChunker sets this on each chunker it holds, so all share one separator.
        /// </summary>
        string LineNumberSeparator
        {
            get;
            set;
        }
    }
}
