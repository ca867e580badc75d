using System;
using System.Collections;
using veldania.med.mdo.site;

namespace veldania.med.mdo.dao.cds
{
    /// <summary>
    /// Turns a failure at a site into the error rows of one domain.
    /// </summary>
    public interface IErrorFactory
    {
        /// <summary>
        /// Both overloads return rows that callers get back in place of data.
        /// </summary>
        IList getErrorItemList(ISite site, Exception ex, string protocol);

        IList getErrorItemList(ISite site, string message, string protocol);
    }
}
