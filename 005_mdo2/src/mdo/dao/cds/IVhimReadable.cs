namespace veldania.med.mdo.dao.cds
{
    /// <summary>
    /// Reads VHIM clinical data from CDS for a filter request.
    /// </summary>
    public interface IVhimReadable
    {
        /// <summary>
        /// The returned text may hold an error section or be blank. Callers check for both.
        /// </summary>
        string readClinicalData(string templateId, string filterData, string filterId, string requestId);
    }
}
