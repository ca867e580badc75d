using System.Text;
using System.Text.RegularExpressions;

namespace veldania.med.mdo.dao.nhin.retrieve {
    /// <summary>
    /// How a document retrieve reads the report id and decodes the document.
    /// </summary>
    public interface IDocRetrieveParams : IParams {
        /// <summary>
        /// DocRetrieve dereferences both members on every retrieve, so neither may be null.
        /// </summary>
        Encoding ResultEncoding { get; }
        Regex ReportIdRegex { get; }
    }
}
