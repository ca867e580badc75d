/*
 * Turns a CDS II failure into a one-element list holding a single Observation flagged as an error,
 * so callers get error results in the same list shape as real vitals. The exception overload only
 * picks the message text and delegates to the string overload, which builds the entry.
 */
using System;
using System.Collections;

using veldania.med.mdo.dates;
using veldania.med.garrolor.util.collections;
using veldania.med.mdo.site;

namespace veldania.med.mdo.dao.cds
{
    /**
     * This creates a standardized error report for the Vitals object from CDS II.
     */
    public class VitalsErrorFactory : IErrorFactory
    {
        protected const String ERROR = "ERROR";

        #region IErrorFactory Members

        public VitalsErrorFactory()
        {
        }

        public IList getErrorItemList(ISite site, Exception ex, string protocol)
        {
            // With no exception the text falls back to "CDS error"; otherwise the exception's
            // message is used.
            string msg = null;
            if (ex == null)
            {
                msg = "CDS error";
            }
            else
            {
                msg = ex.Message;
            }
            return getErrorItemList(site, msg, protocol);
        }

        public IList getErrorItemList(veldania.med.mdo.site.ISite site, String message, string protocol)
        {
            // Every text-array field gets the single value ERROR, and the site supplies the site
            // ID and facility name, so site must be non-null. Timestamp is a fixed date string,
            // not the time of the failure.
            Observation aReport = new Observation();
            String[] blankArray = { ERROR };
            aReport.Devices = blankArray;
            aReport.IsErrorEntry = true;
            aReport.Protocol = protocol;
            aReport.Qualifiers = blankArray;
            aReport.SiteId = site.Id;
            aReport.Facility = site.Name;
            aReport.Methods = blankArray;
            aReport.Protocol = protocol;
            aReport.Qualifiers = blankArray;
            aReport.Standardized = message;
            aReport.Timestamp = new MdoDate("99999999.999999");
            aReport.TypeTitle = ERROR;
            aReport.Units = blankArray;
            return CollectionUtils.getListOfOneItem(aReport);
        }
        #endregion
    }
}
