using System.Collections;

namespace veldania.med.mdo.dao.nhin
{
    /// <summary>
    /// Reads a patient's NHIN (NwHIN) documents: the list, and the text of one.
    /// </summary>
    public interface INhinDao
    {
        IList getNwhinReports(IReportRequest request);
        /// <summary>
        /// Fills in the text of the given report in place instead of returning it.
        /// </summary>
        void setReportText(IReportRequest reportRequest, IReport report);
    }
}
