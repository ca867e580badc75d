using System.Text;
using System.Text.RegularExpressions;


namespace veldania.med.mdo.dao.nhin.retrieve {

    /// <summary>
    /// Use to pass in values that represent the local environment for the 
    /// URL access.
    /// </summary>
    public class DocRetrieveParams : Params, IDocRetrieveParams, IParams, veldania.med.garrolor.security.ICertificatePolicyAware {

        /// <summary>
        /// With ASCII, any byte above 127 in the document decodes to '?'.
        /// </summary>
        protected Encoding _encoding = Encoding.ASCII;

        /// <summary>
        /// if you know what the response string will be ahead of time, then
        /// you should set this. The default is ASCII, so if you decode this 
        /// and you are europe-bound, you will get German and Spanish characters
        /// wrong.
        /// </summary>
        public Encoding ResultEncoding {
            get { return _encoding; }
            set { _encoding = value; }
        }

        /// <summary>
        /// The three elements must appear adjacent, in this order, with nothing between them.
        /// Groups 1 to 3 become community, repository and doc id.
        /// </summary>
        protected Regex _reportIdRegex = new Regex(
            ".*<communityId>(.*)</communityId><repositoryId>(.*)</repositoryId>" +
            "<docId>(.*)</docId>.*");

        /// <summary>
        /// NHIN Doc ID's carry a communityId, a repositoryId and a docId.
        /// </summary>
        public Regex ReportIdRegex {
            get { return _reportIdRegex; }
            set { _reportIdRegex = value; }
        }
    }
}
