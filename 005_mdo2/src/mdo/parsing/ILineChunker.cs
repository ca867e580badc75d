namespace veldania.med.mdo.parsing
{
    /// <summary>
    /// Cuts one line into its cells.
    /// </summary>
    public interface ILineChunker
    {
        /// <summary>
        /// Number of cells getChunks yields; sums of these give each chunker's first cell in a
        /// record.
        /// </summary>
        int ExpectedSize
        {
            get;
        }

        /// <summary>
        /// When true, a repeated line is appended to earlier cells rather than replacing them.
        /// </summary>
        bool IsMultiline
        {
            get;
        }

        string[] getChunks(string line);
    }
}
