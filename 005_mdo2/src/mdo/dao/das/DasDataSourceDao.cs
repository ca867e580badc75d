/*
 * Reads progress notes and report details from REST services without holding a session: connect
 * and disconnect do nothing, and setupVisitor records the user, the site and the patient ID.
 * Progress notes come from a map of domain keys to URL templates. For each key the code builds an
 * HTTP entity from the Spring application context, adds headers chosen by a per-domain header map,
 * fills URL variables from the request, and parses the body. Details are fetched from the report's
 * detail URI as text or bytes and cached on the patient. Service failures become error reports or
 * details rather than propagating.
 */
using veldania.med.garrolor.util;
using veldania.med.garrolor.util.collections;
using veldania.med.mdo.dates;
using veldania.med.mdo.person;
using veldania.med.mdo.site;

using Spring.Context;
using Spring.Http;
using Spring.Rest.Client;


using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using System.Text;
using veldania.med.garrolor.text;

namespace veldania.med.mdo.dao.das
{
    /**
	 * This is a cardless HTTP access via a Restful handshaking that
	 * works for a DAS service.  This DAO tier implementation grabs web
	 * service data from a Restful HTTP service.
	 */
    public class DasDataSourceDao : AbstractDataSourceDao, IDasDao,
        IUserPatientVisitable, IConnectable, IHistQuestFormsDao, IDetailDao,
        IApplicationContextAware
    {

        #region Constants

        /// <summary>
        /// Name of the context object used when no entity is defined under a domain key.
        /// </summary>
        public const String DEFAULT_HTTP_ENTITY = "defaultHttpEntity";
        #endregion

        #region Member data

        /// <summary>
        /// Stamped as the Annotation on every progress note returned.
        /// </summary>
        protected String _defaultAnnotation  = "FHIE";
        protected String _localPtId;
        protected IUser _user;
        protected String _source;
        protected IRestOperations _restClient;
        protected IRestOperations _restDetailClient;
        /// <summary>
        /// Maps each domain key to a URL template; the placeholders in a template decide which
        /// query variables are sent.
        /// </summary>
        protected NameValueCollection _domainQueryMap;
        /// <summary>
        /// Maps each domain key to a NameValueCollection that pairs a logical header name with the
        /// actual header name.
        /// </summary>
        protected IDictionary _domainHeaderMap;
        /// <summary>
        /// Source of the per-domain HttpEntity objects and of the default entity.
        /// </summary>
        protected IApplicationContext _stringContext;
        protected IFormat _mdoDateFormat; // formatter to make Hibernate
        // formatted Mdo Date converted into a REST date
        protected IFormat _purposeOfUseFormat;
        #endregion

        public virtual String DefaultAnnotation
        {
            get
            {
                return _defaultAnnotation;
            }

            set
            {
                _defaultAnnotation = value;
            }
        }

        public virtual IFormat PurposeOfUseFormat
        {
            get
            {
                return _purposeOfUseFormat;
            }

            set
            {
                _purposeOfUseFormat = value;
            }
        }

	    public virtual IRestOperations RestDetailClient
	    {
	        get
	        {
	            return _restDetailClient;
	        }

	        set
	        {
	            _restDetailClient = value;
	        }
	    }

	    public virtual IFormat MdoDateFormat
	    {
	        get
	        {
	            return _mdoDateFormat;
	        }

	        set
	        {
	            _mdoDateFormat = value;
	        }
	    }

	    public virtual IRestOperations RestOperations
        {
            get
            {
                return _restClient;
            }

            set
            {
                _restClient = value;
            }
        }

        /// <summary>
        /// Stored as a NameValueCollection, and the getter rebuilds a new Hashtable from it. Null
        /// or empty maps come back as null in both directions.
        /// </summary>
        public virtual IDictionary DomainQueryMap
        {
            get
            {
                return GetMapFromNameMap(_domainQueryMap);
            }

            set
            {
                _domainQueryMap = GetNameMapFromMap(value);
            }
        }

        /// <summary>
        /// The setter parses each value from the flat form "name:header;name:header", and the
        /// getter renders the parsed map back into that form.
        /// </summary>
        public virtual IDictionary DomainHeaderMap
        {
            get
            {
                return GetMapFromNameValueMap(_domainHeaderMap);
            }

            set
            {
                _domainHeaderMap = GetNameValueMapFromMap(value);
            }
        }

        /// <summary>
        /// No connection is held, so this reports success without contacting the service.
        /// </summary>
        public override int connect()
        {
            return DaoConstants.CONNECT_OKAY;
        }

        public override void disconnect()
        {
        }

        /// <summary>
        /// patient must be non-null; only its Id is kept, as LocalPatientId.
        /// </summary>
        public override void setupVisitor(IUser user, ISite site, IPatient patient)
        {
            _user = user;
            Site = site;
            _localPtId = patient.Id;
        }

        public override String Source
        {
            get
            {
                return _source;
            }

            set
            {
                _source = value;
            }
        }

        public override String LocalPatientId
        {
            get
            {
                return _localPtId;
            }

            set
            {
                _localPtId = value;
            }
        }

        #region IApplicationContextAware Members

        public virtual IApplicationContext ApplicationContext
        {
            get
            {
                return _stringContext;
            }

            set
            {
                _stringContext = value;
            }
        }

        #endregion

	    #region IDetailDao Members

	    public virtual object GetDetail(IReportRequest request)
	    {
	        // Throws when the request's first extra parameter holds no report.
	        IReport report = GetReportFromRequest(request);
	        // Error entries and reports without an Id have no detail to fetch, so null is returned
	        // and nothing is cached.
	        if (report.IsErrorEntry || report.Id == null)
	        {
	            return null;
	        }

	        // The detail, even an error detail, is wrapped in a one-item list and stored on the
	        // patient, keyed by site ID, report type and detail ID.
	        IList alist = CollectionUtils.getListOfOneItem(
	            GetDetailObject(request, report)
	        );
	        // cache this
	        request.Patient.SetDetail(Site.Id, request.ReportType,
	            request.DetailId, alist);

	        return alist;
	    }

	    #endregion

	    public override IList getProgressNotes(IReportRequest request)
        {
            IList notes = null;
            // Without a query map the method returns null rather than an empty list.
            if (_domainQueryMap != null)
            {
                notes = new ArrayList();
                foreach (String key in _domainQueryMap.Keys)
                {
                    try
                    {
                        // The key selects the URL template, the entity and its headers, and the
                        // values substituted into the template's placeholders.
                        HttpResponseMessage<String> httpResp = RestOperations.Exchange<String>(
                            _domainQueryMap[key], HttpMethod.GET,
                            GetHttpEntity(key, request), GetQueryVariableMap(
                                key, request));

                        if (httpResp.StatusCode == HttpStatusCode.OK)
                        {
                            // A 200 body is parsed by that domain's parser, and all resulting
                            // items are appended. Any other status adds one error report holding
                            // the status.
                            CollectionUtils.addAllNullSafe(notes,
                                (IList)getParser(key).parse(httpResp.Body));
                        }
                        else
                        {
                            notes.Add(GetPnError(httpResp));
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failing domain is logged and replaced by an error report, and the loop
                        // continues with the remaining keys.
                        logger.Error(String.Format("{0} error retrieving query " +
                            "{1} for {2}", Site.Id, _domainQueryMap[key],
                            request), ex);
                        notes.Add(GetPnError(_domainQueryMap[key], ex));
                    }
                }

                // Every entry, error entries included, is stamped with this DAO's protocol, site
                // and annotation, so parsed items must implement IReport.
                foreach (IReport aNote in notes)
                {
                    aNote.Protocol = Protocol;
                    aNote.SiteId = Site.Id;
                    aNote.Annotation = DefaultAnnotation;
                }
            }
            return notes;
        }

        protected virtual IDictionary GetNameValueMapFromMap(IDictionary flatMap)
        {
            // Returns null for empty input; keys whose value splits into nothing are left out.
            if (flatMap == null || flatMap.Count < 1)
            {
                return null;
            }

            IDictionary map = new Hashtable(flatMap.Count);
            foreach (object key in flatMap.Keys)
            {
                String[] lines =
                    StringUtils.split(flatMap[key].ToString(), ';');
                if (lines != null && lines.Length >= 1)
                {
                    // Example: the value "userId:X-User;machineName:X-Host" becomes a collection
                    // mapping userId to X-User and machineName to X-Host, stored under the same
                    // key.
                    map.Add(key, GetNvMapFromStrings(lines));
                }
            }

            return map;
        }

        protected virtual NameValueCollection GetNvMapFromStrings(
            String[] strings)
        {
            NameValueCollection map = new NameValueCollection(strings.Length);
            foreach (String aLine in strings)
            {
                if (aLine == null)
                {
                    // A null line, or one that does not split on ':' into exactly two parts,
                    // throws ArgumentException, so a malformed header setting fails as soon as the
                    // map is set.
                    throw new ArgumentException(
                        "unexpected null in string set");
                }
                String[] pair = StringUtils.split(aLine, ':');
                if (pair.Length != 2)
                {
                    throw new ArgumentException(String.Format("unexpected " +
                        "item count in line>>{0}", aLine));
                }
                map.Add(pair[0], pair[1]);
            }
            return map;
        }

        protected virtual IDictionary GetMapFromNameValueMap(IDictionary map)
        {
            if (map == null || map.Count < 1)
            {
                return null;
            }

            IDictionary stringMap = new Hashtable(map.Count);
            foreach (object key in map.Keys)
            {
                stringMap.Add(key, GetStringFromNvMap(
                    (NameValueCollection)map[key]));
            }

            return stringMap;
        }

        /// <summary>
        /// Rebuilds the flat form by joining pairs with ';' and each name and value with ':', the
        /// inverse of GetNvMapFromStrings; an empty collection gives "".
        /// </summary>
        protected virtual String GetStringFromNvMap(NameValueCollection map)
        {
            if (map == null || map.Count < 1)
            {
                return "";
            }
            StringBuilder buf = new StringBuilder();
            foreach (String key in map.Keys)
            {
                if (buf.Length > 0)
                {
                    buf.Append(';');
                }
                buf.Append(key);
                buf.Append(':');
                buf.Append(map[key]);
            }
            return buf.ToString();
        }

        protected virtual NameValueCollection GetNameMapFromMap(IDictionary map)
        {
            if (map == null || map.Count < 1)
            {
                return null;
            }

            NameValueCollection nameMap = new NameValueCollection(map.Count);
            foreach (object key in map.Keys)
            {
                // Keys and values are stored as their ToString text.
                nameMap.Add(key.ToString(), map[key].ToString());
            }

            return nameMap;
        }

        protected virtual IDictionary GetMapFromNameMap(
            NameValueCollection nameMap)
        {
            if (nameMap == null || nameMap.Count < 1)
            {
                return null;
            }

            IDictionary map = new Hashtable(nameMap.Count);
            foreach (String key in nameMap.Keys)
            {
                map.Add(key, nameMap[key]);
            }

            return map;
        }
        
        protected virtual object GetDetailObject(IReportRequest req, IReport report)
        {
            // Without a MIME type the service path cannot choose between text and bytes, so an
            // error detail is returned. Its Id comes from the report, unlike the service path,
            // which uses the request's DetailId.
            if (report.MimeType == null)
            {
                logger.Error(String.Format("{0} mime type is null for {1}",
                    Site.Id, req));
                ReportDetail theDetail =  new ReportDetail();
                theDetail.Id = report.Id;
                theDetail.IsDetailAvailable = true;
                theDetail.IsErrorEntry = true;
                theDetail.MediaType = "text/plain";
                theDetail.Protocol = Protocol;
                theDetail.SiteId = Site.Id;
                theDetail.ReportObject = "ERROR - NO MEDIA TYPE";
                return theDetail;
            }

            return GetDetailObjectFromService(req, report);
        }

        protected virtual IReportDetail GetDetailObjectFromService(IReportRequest req,
            IReport report)
        {
            ReportDetail theDetail = new ReportDetail();
            theDetail.Id = req.DetailId;
            theDetail.IsDetailAvailable = true;
            theDetail.MediaType = report.MimeType;
            theDetail.Protocol = Protocol;
            theDetail.SiteId = Site.Id;

            try
            {
                HttpStatusCode statusCode = HttpStatusCode.OK;

                // Contains is case-sensitive: "text/html" is read as a string and
                // "application/pdf" as a byte array.
                if (report.MimeType.Contains("text"))
                {
                    // DetailId must be an absolute URI; a malformed one throws inside the try and
                    // yields an error detail.
                    HttpResponseMessage<String> resp = RestDetailClient.Exchange<String>(
                        new Uri(req.DetailId),
                        HttpMethod.GET, GetHttpEntity(req.ReportType, req));
                    statusCode = resp.StatusCode;
                    theDetail.ReportObject = resp.Body;
                }
                else
                {
                    HttpResponseMessage<byte[]> resp = RestDetailClient.Exchange<byte[]>(
                        new Uri(req.DetailId),
                        HttpMethod.GET, GetHttpEntity(req.ReportType, req));
                    statusCode = resp.StatusCode;
                    theDetail.ReportObject = resp.Body;
                }

                if (statusCode == HttpStatusCode.OK)
                {
                	theDetail.IsErrorEntry = false;
                }
                else
                {
                    // A non-200 status replaces the body with text such as "ERROR - Code NotFound"
                    // and marks the detail as an error.
                    theDetail.MediaType = "text/plain";
                    theDetail.ReportObject = String.Format("ERROR - Code {0}", statusCode);
                    theDetail.IsErrorEntry = true;
                    logger.Error(String.Format("{0} error getting detail " +
                        "for {1}\ncode:{2}", Site.Id, req, statusCode));
                }
            }
            catch (Exception ex)
            {
                // On an exception the detail keeps its Id, but its body becomes just "ERROR".
                theDetail.MediaType = "text/plain";
                theDetail.ReportObject = "ERROR";
                logger.Error(String.Format("{0} error getting detail for {1}",
                    Site.Id, req), ex);
                theDetail.IsErrorEntry = true;
            }
            return theDetail;
        }

	    protected virtual IReport GetReportFromRequest(IReportRequest req)
	    {
	        // The report must be the first element of OtherParameters; a null there is reported
	        // together with the site and the request.
	        IReport report = (IReport) req.OtherParameters[0];
	        if (report == null)
	        {
	            throw new ArgumentException(String.Format("{0} report not " +
	                "passed in parameters {1}", Site.Id, req));
	        }

	        return report;
	    }

        protected virtual HttpEntity GetHttpEntity(String domainKey,
            IReportRequest request) 
        {
            HttpEntity theEntity = null;

            // Lookup order: an object defined under the domain key, then the object named
            // defaultHttpEntity, then a new empty entity. The domain lookup checks object
            // definitions, while the default lookup checks objects.
            if (domainKey != null && ApplicationContext.ContainsObjectDefinition(domainKey))
            {
                theEntity = (HttpEntity) ApplicationContext.GetObject(domainKey);
            }

            if (theEntity == null && ApplicationContext.ContainsObject(DEFAULT_HTTP_ENTITY))
            {
                theEntity = (HttpEntity) ApplicationContext.GetObject(
                    DEFAULT_HTTP_ENTITY);
            }

            if (theEntity == null)
            {
                theEntity = new HttpEntity();
            }

            // Headers are added to whichever entity was chosen, including one taken from the
            // context.
            MaybeFillEntityHeaders(theEntity.Headers, domainKey, request);
            return theEntity;
        }

        protected virtual void MaybeFillEntityHeaders(HttpHeaders headers,
            String domainKey, IReportRequest request)
        {
            // No header map, no key, or no entry for the key leaves the headers untouched.
            if (_domainHeaderMap == null || domainKey == null ||
                !_domainHeaderMap.Contains(domainKey))
            {
                return;
            }

            MaybeApplyHeaderValues(headers,
	            (NameValueCollection) _domainHeaderMap[domainKey], request);
        }

	    protected virtual void MaybeApplyHeaderValues(HttpHeaders headers,
	        NameValueCollection map, IReportRequest req)
	    {
	        if (map == null)
	        {
	            return;
	        }

	        // Map keys are fixed logical names, and the values are the header names to send; for
	        // example, the entry userId:X-User adds a header X-User holding the value from
	        // MaybeGetUserId.
	        if (map["userId"] != null)
	        {
	            headers.Add(map["userId"], MaybeGetUserId(req.User));
	        }
	        if (map["userSiteId"] != null)
	        {
	            headers.Add(map["userSiteId"], MaybeGetUserSiteId(req.User));
	        }
	        if (map["machineName"] != null)
	        {
	            headers.Add(map["machineName"],
	                Environment.MachineName);
	        }
	        if (map["userPurposeOfUse"] != null)
	        {
	            // PurposeOfUseFormat must be set whenever userPurposeOfUse is configured, since it
	            // is called without a null check.
	            headers.Add(map["userPurposeOfUse"],
	                PurposeOfUseFormat.formatText(req.User));
	        }


	    }

	    protected virtual IDictionary<string, object> GetQueryVariableMap(
            string domainKey, IReportRequest request)
        {
            IDictionary<string, object> map = new Dictionary<string, object>();

            // Only variables whose placeholder appears in the domain's URL template are added; for
            // example, a template with {patientId} but no date placeholders gets only the
            // patient's FullIcn.
            if (IsQueryVariableFound(domainKey, "patientId"))
            {
                map.Add("patientId", request.Patient.FullIcn);
            }

            if (IsQueryVariableFound(domainKey, "maxRecords"))
            {
                // Defaults to 10000 when RecordLimit is zero or negative; a limit of 50 sends 50.
                int maxRecords = 10000;
            	if (request.RecordLimit > 0)
            	{
            		maxRecords = request.RecordLimit;
            	}
            	map.Add("maxRecords", maxRecords);
            }

            if (IsQueryVariableFound(domainKey, "fromDate"))
            {
                // A missing interval or date is sent as an empty string rather than omitted, so
                // the placeholder is still filled.
                String fromDateString = "";
                if (request.TimeInterval != null)
                {
                    fromDateString = MaybeGetDateFromFormat(
                        request.TimeInterval.FromDate);
                }
                map.Add("fromDate", fromDateString);
            }

            if (IsQueryVariableFound(domainKey, "toDate"))
            {
                String toDate = "";
                if (request.TimeInterval != null)
                {
                    toDate =
                        MaybeGetDateFromFormat(request.TimeInterval.ToDate);
                }
                map.Add("toDate", toDate);
            }

            return map;
        }

        protected virtual bool IsQueryVariableFound(String key,
            String varName)
        {
            // The key must be in the query map, since its template is dereferenced directly.
            return _domainQueryMap[key].Contains("{" + varName + "}");
        }

        protected virtual String MaybeGetUserId(IUser aUser)
        {
            // Both user helpers return null when the user or its PrimarySiteId is missing.
            if (aUser != null && aUser.PrimarySiteId != null)
            {
                return aUser.PrimarySiteId.Id;
            }
            return null;
        }

        protected virtual String MaybeGetUserSiteId(IUser aUser)
        {
            if (aUser != null && aUser.PrimarySiteId != null)
            {
                return aUser.PrimarySiteId.SiteId;
            }
            return null;
        }

        protected virtual String MaybeGetDateFromFormat(IMdoDate aDate)
        {
            if (aDate == null)
            {
                return "";
            }
            
            // A configured MdoDateFormat converts the date into the service's format; otherwise
            // the date's own ToString is used.
            if (MdoDateFormat != null)
            {
                return MdoDateFormat.formatText(aDate);
            }

            return aDate.ToString();
        }

        protected virtual IReport GetPnError(HttpResponseMessage<string> response)
        {
            Report error = GetPnErrorBasic();
            // Text combines the status code and its description, e.g. "NotFound:Not Found".
            error.Text = response.StatusCode + ":" +
                response.StatusDescription;
            return error;
        }

        protected virtual IReport GetPnError(String query, Exception ex)
        {
            Report error = GetPnErrorBasic();
            // Only the message of the exception returned by GetRootException is kept; if that is
            // null, Text stays unset.
            ex = GetRootException(ex);
            if (ex != null)
            {
                error.Text = ex.Message;
            }
            return error;
        }

	    protected virtual Report GetPnErrorBasic()
	    {
	        Report error = new Report();
	        // All four timestamps share one MdoDate built from the text ERROR.
	        error.CreationTimeStamp = new MdoDate("ERROR");
	        error.ServiceStartTimeStamp = error.CreationTimeStamp;
	        error.ServiceStopTimeStamp = error.CreationTimeStamp;
	        error.Timestamp = error.CreationTimeStamp;
	        error.IsErrorEntry = true;
	        error.Name = "ERROR";
	        // Error reports are flagged as having detail available and not errored out.
	        error.IsDetailAvailable = true;
	        error.IsDetailErroredOut = false;
	        // SiteId is set only when a site has been assigned; getProgressNotes overwrites it
	        // anyway.
	        if (Site != null)
	        {
	            error.SiteId = Site.Id;
	        }
	        return error;
	    }
	}
}
