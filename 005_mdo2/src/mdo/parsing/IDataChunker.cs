namespace veldania.med.mdo.parsing
{
    /// <summary>
    /// Cuts raw data into records, one cell per parse property; null when there is no record.
    /// </summary>
    public interface IDataChunker
    {
        /// <summary>
        /// NumberedFlatDataChunker returns null, not an empty array, when nothing is found.
        /// </summary>
        string[][] chunkify(string rawData);
    }
}
