/*
 * Holds the per-report-type settings that DocQuery reads when it builds a query and parses the
 * reply: the document class codes, format codes and statuses to ask for, and the templates and
 * formats for the patient ID, service dates and report ID. Instances are looked up by report type
 * in DocQuery.ReportQueryParamsMap. The code, format and status arrays start null, while the
 * templates and formats come with defaults.
 */
using System;
using System.Globalization;
using veldania.med.garrolor.text;
using veldania.med.mdo.parsing.format;
using veldania.med.garrolor.security;

namespace veldania.med.mdo.dao.nhin.query
{
    public class DocQueryParams : Params, IDocQueryParams
    {
        public DocQueryParams()
            : base()
        { }

        #region IDocQueryParams Members

        /// <summary>
        /// DocQuery.getQuerySlots reads Length without a null check, so this must be set before a
        /// query, while GetClassifications treats null as "no classifications".
        /// </summary>
        protected IDocumentCode[] _documentCodes;
        public  virtual IDocumentCode[] DocumentCodes
        {
            get { return _documentCodes; }
            set { _documentCodes = value; }
        }

        protected string[] _documentFormatCodes;
        public  virtual string[] DocumentFormatCodes
        {
            get { return _documentFormatCodes; }
            set { _documentFormatCodes = value; }
        }

        /// <summary>
        /// Backs DocumentStatuses despite its field name.
        /// </summary>
        protected string[] _documentFormatStatuses;
        public  virtual string[] DocumentStatuses
        {
            get { return _documentFormatStatuses; }
            set { _documentFormatStatuses = value; }
        }

        /// <summary>
        /// Used to parse MdoDate text before it is rewritten in _serviceDateFormat, for example as
        /// "20240101120000".
        /// </summary>
        protected DateTimeFormatInfo _date2MdoFormat = MdoDateFormatter.FORMAT_INFO;
        protected String _serviceDateFormat = "yyyyMMddHHmmss";
        protected ISimpleTemplateHelper _reportIdTemplateHelper = new XmlTemplateHelper();
        /// <summary>
        /// Placeholder 0 is filled with the object's home, 1 with its repositoryUniqueId slot value
        /// and 2 with its document unique ID.
        /// </summary>
        protected String _reportIdTemplate = "<id><communityId>{0}</communityId><repositoryId>{1}</repositoryId><docId>{2}</docId></id>";
        /// <summary>
        /// Placeholder 0 receives the patient's FullIcn.
        /// </summary>
        protected String _patientIdRequestTemplate = "{0}^^^&2.16.840.1.113883.4.349&ISO";

        public string ReportIdTemplate
        {
            get { return _reportIdTemplate; }
            set { _reportIdTemplate = value; }
        }

        public string ServiceDateFormat
        {
            get { return _serviceDateFormat; }
            set { _serviceDateFormat = value; }
        }

        public ISimpleTemplateHelper ReportIdTemplateHelper
        {
            get { return _reportIdTemplateHelper; }
            set { _reportIdTemplateHelper = value; }
        }

        public DateTimeFormatInfo Date2MdoFormatInfo
        {
            get { return _date2MdoFormat; }
            set { _date2MdoFormat= value; }
        }

		public String PatientIdRequestTemplate
		{
			get { return _patientIdRequestTemplate; }
			set { _patientIdRequestTemplate = value; }
		}

        #endregion
    }
}
