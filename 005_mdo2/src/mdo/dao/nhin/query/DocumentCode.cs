/*
 * Holds a document classification code together with the scheme that the code belongs to, both as
 * plain settable strings.
 */
namespace veldania.med.mdo.dao.nhin.query
{
	public class DocumentCode : IDocumentCode
    {
        protected string _documentClassificationCode;
        protected string _documentClassificationCodeScheme;

        public DocumentCode()
        {
        }
        /// <summary>
        /// Sets both values through the properties; the parameterless constructor leaves them null.
        /// </summary>
        public DocumentCode(string _code, string _codeScheme)
        {
            DocumentClassificationCode = _code;
            DocumentClassificationCodeScheme = _codeScheme;
        }

        public string DocumentClassificationCode
        {
            get { return _documentClassificationCode; }
            set { _documentClassificationCode = value; }
        }
        
        public string DocumentClassificationCodeScheme
        {
            get { return _documentClassificationCodeScheme; }
            set { _documentClassificationCodeScheme = value; }
        }
    }
}
