/*
 * Retrieves a patient's NwHIN clinical documents for one site and turns them into report lists and
 * domain rows. Report lists come from a report-list DAO that is looked up lazily in the Spring
 * context. getDomainReports maps each listed document through the FactoryMap factory for the
 * request's report type, then stamps each row with site, facility, protocol and row index. Domain
 * queries such as allergies, problems and vitals fetch the document list, fetch each document's
 * text through the report-text DAO, and parse it with the per-domain parser from NhinDaoParams.
 * The document list is cached on the patient as NwhinReports, and IsOneDateRangeForC32 decides
 * whether that cache is filled once with the default range or refetched when a wider range is
 * requested. setupVisitor must run first, because the other calls read Site and the lookups copy
 * Source.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using veldania.med;
using veldania.med.garrolor.exceptions;
using veldania.med.garrolor.util;
using veldania.med.garrolor.util.collections;
using veldania.med.mdo.dao;
using veldania.med.mdo.dao.nhin.query;
using veldania.med.mdo.dates;
using veldania.med.mdo.person;
using veldania.med.mdo.site;
using log4net;
using Spring.Context;
using Spring.Objects.Factory;

namespace veldania.med.mdo.dao.nhin
{
    public class NhinReportDao : AbstractDataSourceDao, INhinDao, IReportListDao, IReportDetailDao, ISourceAware, IProtocolAware, IDetailDao, ISubDaoAware, IApplicationContextAware
    {
        /// <summary>
        /// Copied from the site's HIS data source in setupVisitor, and handed to each lookup DAO
        /// when that DAO is first resolved.
        /// </summary>
        protected string _source;
        protected string _localPtId;
        protected IUser _user;
        /// <summary>
        /// Supplies Protocol, the default facility name, the facility override switch and the
        /// per-domain query parameters; Protocol is read from here on every call.
        /// </summary>
        protected INhinDaoParams _nhinDaoParams = new NhinDaoParams();
        protected IReportListDao _reportListDao;
        protected IReportTextDao _reportTextDao;
        protected IApplicationContext _context;
        /// <summary>
        /// Maps a report type key, such as "SurgeryReports" or "NwhinReports", to the
        /// INhinToMdoFactory that builds a row for it; getDomainReports throws ArgumentException
        /// for a key with no entry.
        /// </summary>
        protected IDictionary _factoryMap;
        /// <summary>
        /// Collects domain messages pulled out of parsed documents. It is held on the instance, so
        /// entries from earlier documents and calls stay in it and are written to each patient
        /// processed.
        /// </summary>
        protected IList domainCommentsList = new ArrayList();
        protected IFormat _c62Format;
        /// <summary>
        /// Its interval is the all-dates interval by default; in one-range mode every document list
        /// fetch uses it, and it is saved as the patient's NwhinReports parameters.
        /// </summary>
        protected IPropertyParameters _domainDefaultParameters = new PropertyParameters(TimeInterval.createAllDatesInterval(), 100000);
        /// <summary>
        /// When true (the default), the document list is fetched once with DomainDefaultParameters;
        /// when false, it is refetched whenever a request's range reaches past the range cached on
        /// the patient.
        /// </summary>
        protected bool _useOneDateRangeForC32 = true;
        /// <summary>
        /// Built from the first site that has subsites and then reused, whatever site is passed
        /// later.
        /// </summary>
        protected IDictionary<string, IFederatedFacility> subsiteIdNameMap;

        public virtual bool IsOneDateRangeForC32
        {
            get { return _useOneDateRangeForC32; }
            set { _useOneDateRangeForC32 = value; }
        }

        public virtual IFormat C62Format
        {
            get { return _c62Format; }
            set { _c62Format = value; }
        }

        /// <summary>
        /// Fetches one document's text and parses it with C62Format into a list. A failure at the
        /// DAO lookup, the fetch, a null response or the parse ends in a one-item error list for
        /// request.SiteId, not an exception.
        /// </summary>
        public virtual object GetDetail(IReportRequest request)
        {
            bool isDebug = logger.IsDebugEnabled;
            if (isDebug) { logger.Debug("GetDetail for " + request); }
            assertPatientSetup(request.Patient);
            IReportTextDao reportTextDao = null;
            try
            {
                reportTextDao = getReportTextDao();
            }
            catch (Exception e)
            {
                logger.Error("getReportTextDao failed for " + request, e);
                return GetDetailErrorItemList(request.SiteId, e);
            }

            // retrieve data for the desired site (will be diff for federated calls)
            string response = null;
            try
            {
                response = reportTextDao.GetReportText(request);
            }
            catch (Exception e)
            {
                logger.Error("GetReportText failed for " + request, e);
                return GetDetailErrorItemList(request.SiteId, e);
            }
            if (isDebug) { logger.Debug(request + " returned " + response); }
            // A null response raises no exception, so it is turned into an error entry whose text
            // is "emptyResponse".
            if (response == null)
            {
                logger.Error("empty response for " + request);
                return GetDetailErrorItemList(request.SiteId, "emptyResponse");
            }

            // parse message
            IList detailItems = null;
            try
            {
                detailItems = (IList)C62Format.parse(response);
            }
            catch (Exception e)
            {
                logger.Error("parsing error for " + request + " data:" + response, e);
                detailItems = GetDetailErrorItemList(request.SiteId, e);
            }
            return detailItems;
        }

        /// <summary>
        /// Builds one C62Report marked as an error, with the message as plain text plus this DAO's
        /// site name and protocol, so error results have the same shape as parsed detail.
        /// </summary>
        protected virtual IList GetDetailErrorItemList(string siteId, string message)
        {
            C62Report c62 = new C62Report();
            c62.Facility = Site.Name;
            c62.IsErrorEntry = true;
            c62.Protocol = Protocol;
            c62.SiteId = siteId;
            c62.MediaType = "text/plain";
            c62.Text = message;
            return CollectionUtils.getListOfOneItem(c62);
        }

        /// <summary>
        /// Unwraps to the innermost exception so the text shown is the root cause; a wrapper around
        /// a socket failure yields the socket failure's message, not the wrapper's.
        /// </summary>
        protected virtual IList GetDetailErrorItemList(string siteId, Exception ex)
        {
            while (ex.InnerException != null)
            {
                ex = ex.InnerException;
            }
            return GetDetailErrorItemList(siteId, ex.Message);
        }

        /// <summary>
        /// Each report-list getter builds a request whose type key must exist in FactoryMap, and
        /// turns any failure into that report kind's error list. An empty result comes back as null
        /// from getDomainReports.
        /// </summary>
        public override IList getSurgeryReports(IUser user, IPatient patient)
        {
            assertPatientSetup(patient);
            try
            {
                IReportRequest request = new ReportRequest(user, patient, "SurgeryReports");
                return getDomainReports(request);
            }
            catch (Exception ex)
            {
                logger.Error(Site.Id + " error retrieving surgery reports data", ex);
                return ErrorDataHelper.getSurgeryReportsErrorList(ex, Protocol);
            }
        }

        public override IList getRadiologyReports(IUser user, IPatient patient, ITimeInterval interval)
        {
            assertPatientSetup(patient);
            try
            {
                IReportRequest request = new ReportRequest(user, "RadiologyReports", patient, interval);
                return getDomainReports(request);
            }
            catch (Exception ex)
            {
                logger.Error(Site.Id + " error retrieving radiology reports data", ex);
                return ErrorDataHelper.getRadiologyReportsErrorList(ex, Protocol);
            }
        }

        /// <summary>
        /// The request is passed on as given, so its ReportType must name a FactoryMap entry.
        /// </summary>
        public override IList getPathologyStudies(IReportRequest reportRequest)
        {
            assertPatientSetup(reportRequest.Patient);
            try
            {
                return getDomainReports(reportRequest);
            }
            catch (Exception ex)
            {
                logger.Error(Site.Id + " error retrieving pathology study data", ex);
                return ErrorDataHelper.getNhinErrorList(Site, ex, Protocol);
            }
        }

        public override IList getDischSum(veldania.med.mdo.person.IUser user, veldania.med.mdo.person.IPatient patient, ITimeInterval interval)
        {
            assertPatientSetup(patient);
            try
            {
                IReportRequest request = new ReportRequest(user, "DischSums", patient, interval);
                return getDomainReports(request);
            }
            catch (Exception ex)
            {
                logger.Error(Site.Id + " error retrieving discharge summary data", ex);
                return ErrorDataHelper.getDischSumErrorList(ex, Protocol);
            }
        }

        public override IList getConsultsVA(IUser user, IPatient patient, ITimeInterval interval)
        {
            assertPatientSetup(patient);
            try
            {
                IReportRequest request = new ReportRequest(user, "ConsultsVA", patient, interval);
                return getDomainReports(request);
            }
            catch (Exception ex)
            {
                logger.Error(Site.Id + " error retrieving consults data", ex);
                return ErrorDataHelper.getConsultVAErrorList(ex, Protocol);
            }
        }

        public override IList getProgressNotes(IReportRequest request)
        {
            assertPatientSetup(request.Patient);
            try
            {
                return getDomainReports(request);
            }
            catch (Exception ex)
            {
                logger.Error(Site.Id + " error retrieving progress notes data", ex);
                return ErrorDataHelper.getProgressNoteErrorList(ex, Protocol);
            }
        }

        /// <summary>
        /// Maps the listed documents to rows in two passes. First, each document becomes a row
        /// through the factory for the request's report type. Then every row gets this site's id, a
        /// resolved facility name, the protocol and its index as RowId. Returns null, not an empty
        /// list, when the list DAO finds nothing.
        /// </summary>
        protected virtual IList getDomainReports(IReportRequest request)
        {
            IList reports = getReportListDao().getNwhinReports(request);
            if (reports == null || reports.Count == 0)
            {
                return null;
            }

            IList results = new ArrayList();
            INhinToMdoFactory factory;
            IMdoRow line;
            foreach (IDocQueryReport report in reports)
            {
                // The factory lookup sits inside the loop, so a missing factory throws only when
                // at least one document came back.
                if (!FactoryMap.Contains(request.ReportType))
                {
                    throw new ArgumentException("no factory for " + request.ReportType);
                }
                factory = (INhinToMdoFactory)FactoryMap[request.ReportType];
                line = (IMdoRow)factory.CreateObject(report.Id, report.Name, report.ClassificationNames, report.AlternateSiteId, report.CreationTimeStamp, report.ServiceStartTimeStamp, report.ServiceStopTimeStamp);
                line.IsErrorEntry = report.IsErrorEntry;
                // Holds the document name for now. GetFacilityNameForDomainItem replaces it, and
                // reads it only when matching error rows to a subsite id.
                line.Facility = report.Name; // modified later as needed
                results.Add(line);                                      
            }

            IDictionary<string, IFederatedFacility> nameMap = getSubsiteIdNameMap(Site);
            int k;
            IMdoRow item;
            for (k = 0; k < results.Count; k++)
            {
                item = (IMdoRow)results[k];
                item.SiteId = Site.Id;
                item.Facility = GetFacilityNameForDomainItem(item, nameMap);
                item.Protocol = Protocol;
                // RowId is the zero-based position in the returned list, so the third row gets 2.
                item.RowId = k;
            }
            return results;
        }

        public virtual IPropertyParameters DomainDefaultParameters
        {
            get { return _domainDefaultParameters; }
            set { _domainDefaultParameters = value; }
        }

        public override string LocalPatientId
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

        public virtual INhinDaoParams NhinDaoParams
        {
            get { return _nhinDaoParams; }
            set { _nhinDaoParams = value; }
        }

        /// <summary>
        /// This DAO holds no connection of its own, since data moves through the lookup DAOs;
        /// connect reports 0 and disconnect does nothing.
        /// </summary>
        public override int connect()
        {
            return 0;
        }

        public override void disconnect()
        {
        }

        /// <summary>
        /// Read-only here: the value comes from NhinDaoParams, and setting it throws.
        /// </summary>
        public override string Protocol
        {
            get { return _nhinDaoParams.Protocol; }
            set { throw new UnsupportedOperationException(); }
        }

        public override string Source
        {
            get { return _source; }
            set { _source = value; }
        }
        
        public virtual IDictionary FactoryMap
        {
            get { return _factoryMap; }
            set { _factoryMap = value; }
        }

        /// <summary>
        /// Binds the DAO to a user, site and patient. The patient's own Id is registered as its id
        /// for this site, and Source is taken from the site's HIS data source.
        /// </summary>
        public override void setupVisitor(IUser user, ISite site, veldania.med.mdo.person.IPatient patient)
        {
            _user = user;
            this.site = site;
            if (patient != null)
            {
                LocalPatientId = patient.Id;
                patient.addSiteId(Site.Id, patient.Id);
            }
            IDataSource adaptee = site.HIS;
            Source = adaptee.Source;
        }

        /// <summary>
        /// Runs one domain query. It takes the patient's document list (using the cache and saving
        /// the result there), makes sure each document has text, parses each text with the domain
        /// parser and joins all parsed rows. Domain messages found among the parsed items are moved
        /// out of the rows and into the patient's DomainMessages. Returns null when the parser is
        /// missing or there are no documents, and throws when the only document is an error entry,
        /// which the calling domain method turns into its error result.
        /// </summary>
        protected virtual IList getDomainFromDocuments(IPatient pt, IQueryTypeParams qParams)
        {
            bool isDebug = logger.IsDebugEnabled;

            // Reading Cda2DomainParser also makes QueryTypeParams throw IllegalStateException when
            // its error object factory is unset.
            if (qParams.Cda2DomainParser == null)
            {
                if (isDebug) { logger.Debug("getDomainFromDocuments for ptId=" + pt.getIdForSite(Site.Id) + " returned null because the parser was null"); }
                return null;
            }

            // get list of documents; the detail will be part of each document.
            IList documents = getNwhinReportsInternal(new ReportRequest(_user, "NwhinReports", pt, qParams.TimeInterval), true);
            if (documents == null || documents.Count < 1) { return null; }
            // A lone error entry is treated as a failed list fetch, so the whole query throws
            // rather than producing rows.
            if (documents.Count == 1 && ((IReport)documents[0]).IsErrorEntry)
            {
                throw new Exception("error retrieving NwHIN data");
            }

            IList results = new ArrayList();
            for (int k = 0; k < documents.Count; k++)
            {
                IReport doc = (IReport)documents[k];
                // check if a prior call went south and need to get the detail
                if (doc.Text == null || doc.IsDetailErroredOut)
                {
                    doc.Text = null;
                    // The flag has to be cleared because setReportText skips documents that were
                    // already checked without error.
                    doc.IsCheckedForDetail = false;
                    IReportRequest reportRequest = new ReportRequest(_user, Site.Id, pt, "NwhinReports", doc.Id);
                    if (isDebug) { logger.Debug("getting NwHIN report:" + reportRequest); }
                    try
                    {
                        setReportText(reportRequest, doc);
                    }
                    catch (Exception ex)
                    {
                        if (logger.IsErrorEnabled) { logger.Error("domain retrieve failed for " + reportRequest, ex); }
                        // Marking the document errored with text "error" makes the branch below
                        // emit an error row for it, and makes the next call retry the fetch.
                        doc.IsDetailErroredOut = true;
                        doc.IsCheckedForDetail = true;
                        doc.Text = "error";
                    }
                }

                if (isDebug) { logger.Debug("parsing detail with " + qParams.Cda2DomainParser + ":\n" + doc.Text); }

                // convert the detail to domain objects
                IList items = null;

                // An errored document contributes one error row from the domain's error factory
                // instead of parsed data.
                if (doc.IsDetailErroredOut)
                {
                    IMdoRow mdoError = (IMdoRow)qParams.GetErrorObjectInstance();
                    mdoError.IsErrorEntry = true;
                    items = CollectionUtils.getListOfOneItem(mdoError);
                }
                else
                {
                    try
                    {
                        items = (IList)qParams.Cda2DomainParser.parse(doc.Text);
                    }
                    catch (Exception ex)
                    {
                        logger.Error(string.Format("parsing error on {0}", doc.Id), ex);
                        // A parse failure stays with this document: it becomes one error row while
                        // the other documents are still parsed.
                        IMdoRow mdoError = (IMdoRow)qParams.GetErrorObjectInstance();
                        mdoError.IsErrorEntry = true;
                        items = CollectionUtils.getListOfOneItem(mdoError);
                    }

                    if (items != null && items.Count > 0)
                    {
                        if (isDebug) { logger.Debug("parsed detail to items:" + items.Count); }

                        string className = "";
                        for (int j = 0; j < items.Count; j++)
                        {
                            className = items[j].GetType().Name;

                            // DomainMessage parameter defaulted facility
                            if (className.Contains("DomainMessage"))
                            {
                                // A message whose facility and domain already appear on the
                                // patient is not stored again.
                                if(!IsDuplicateNhinComment(pt, (IDomainMessage)items[j]))
                                {
                                    domainCommentsList.Add(items[j]);
                                }
                                // RemoveAt shifts the next item into slot j, so j is stepped back
                                // to examine that item; the parser's list must allow removal.
                                items.RemoveAt(j); // remove it from the list regardless
                                j--;
                            }
                            else
                            {
                                ((IMdoRow)items[j]).Protocol = Protocol;
                            }
                        }
                    }
                    else if (isDebug) { logger.Debug("parsed detail to empty list"); }
                }

                // Rows with no facility take the document's facility. Then every item takes the
                // document's site id, overwriting the site id set when the list was built.
                maybeAddDefaultFacilityName(items, doc.Facility);
                AddSiteId(items, doc.SiteId);
                CollectionUtils.addAllNullSafe(results, items);

                // save comments to patient
                IDomainMessage[] comments = null;
                // The collected messages are copied into an array and written to the patient after
                // each document; when none have been collected, the patient's DomainMessages is
                // set to null.
                if(domainCommentsList != null && domainCommentsList.Count > 0)
                {
                    comments = new IDomainMessage[domainCommentsList.Count];
                    
                    for(int j=0; j < domainCommentsList.Count; j++)
                    {
                        IDomainMessage msg = (IDomainMessage)domainCommentsList[j];
                        comments[j] = msg;
                    }
                }
                
                if(domainCommentsList != null)
                {
                    pt.DomainMessages = comments;
                }
            } // loop on documents

            return results;
        }

        /// <summary>
        /// Sets every item's SiteId; each item must be an IMdoRow, or the cast in the loop throws.
        /// </summary>
        protected virtual void AddSiteId(IList items, string siteId)
        {
            if (items == null) { return; }
            foreach (IMdoRow item in items) { item.SiteId = siteId; }
        }

        /// <summary>
        /// A message counts as a duplicate when any message already on the patient has both the
        /// same Facility and the same Domain; a null array means no duplicate.
        /// </summary>
        protected virtual bool IsDuplicateNhinComment(IPatient pt, IDomainMessage obj)
        {
            bool isDup = false;
            if(pt.DomainMessages != null)
            {
                for(int k=0; k < pt.DomainMessages.Length; k++)
                {
                 if(pt.DomainMessages[k].Facility == obj.Facility && pt.DomainMessages[k].Domain == obj.Domain)
                 {
                  isDup = true;
                 }
                }
            }
            return isDup;
        }

        /// <summary>
        /// Fills a null or empty facility with the document's facility name, and with
        /// ForceFacilityFromParent set every row takes it. Items that are not IMdoRow are skipped,
        /// and a null name leaves all items unchanged.
        /// </summary>
        protected virtual void maybeAddDefaultFacilityName(IList items, string defaultFacilityName)
        {
            if (defaultFacilityName == null || items == null || items.Count < 1)
            {
                return;
            }
            for (int k = 0; k < items.Count; k++)
            {
                object item = items[k];
                if (item is IMdoRow)
                {
                    IMdoRow row = (IMdoRow)item;
                    if (_nhinDaoParams.ForceFacilityFromParent || row.Facility == null || row.Facility.Length < 1)
                    {
                        row.Facility = defaultFacilityName;
                    }
                }
            }                
        }

        protected void maybeLogNotRunMessage(string ptId, string domainName)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("ptId=" + ptId + " " + domainName + " qParams are null; not run");
            }
        }

        /// <summary>
        /// Each domain getter looks up its query parameters in NhinDaoParams by domain key. A null
        /// entry means the domain is not configured, so the getter logs at debug level and returns
        /// null. Any exception, including the one for a lone error document, becomes a one-item
        /// error list.
        /// </summary>
        public override IList getAllergyRptMDOs(IPatient pt, ITimeInterval interval)
        {
            assertPatientSetup(pt);
            try
            {
                IQueryTypeParams qParams = _nhinDaoParams.getParamsForDomain(ALLERGIES, interval);
                if (qParams == null)
                {
                    maybeLogNotRunMessage(pt.getIdForSite(Site.Id), ALLERGIES);
                    return null;
                }
                return getDomainFromDocuments(pt, qParams);
            }
            catch (Exception ex)
            {
                logger.Error(Site.Id + " error retrieving allergy data", ex);
                return CollectionUtils.getListOfOneItem(ErrorDataHelper.getAllergyError(Site, ex, Protocol));
            }
        }

        public override IList getPatientProblemMDOs(veldania.med.mdo.person.IPatient pt, ITimeInterval interval)
        {
            assertPatientSetup(pt);
            try
            {
                IQueryTypeParams qParams = _nhinDaoParams.getParamsForDomain("problems", interval);
                if (qParams == null)
                {
                    maybeLogNotRunMessage(pt.getIdForSite(Site.Id), "problems");
                    return null;
                }
                return getDomainFromDocuments(pt, qParams);
            }
            catch (Exception ex)
            {
                logger.Error(Site.Id + " error retrieving patient problem data", ex);
                return CollectionUtils.getListOfOneItem(ErrorDataHelper.getProblem(Site, ex, Protocol));
            }
        }

        /// <summary>
        /// Follows the same flow, but copies the rows into a MedProcReport array. An item of
        /// another type makes the cast throw, and the catch turns that into a one-element error
        /// array. An empty result returns null.
        /// </summary>
        public override IMedProcReport[] getMedProcReportMDOs(IPatient pt, ITimeInterval interval)
        {
            assertPatientSetup(pt);
            IList items = null;
            try
            {
                IQueryTypeParams qParams = _nhinDaoParams.getParamsForDomain("medProc", interval);
                if (qParams == null)
                {
                    maybeLogNotRunMessage(pt.getIdForSite(Site.Id), "medProc");
                    return null;
                }
                items = getDomainFromDocuments(pt, qParams);
                if (items != null && items.Count > 0)
                {
                    MedProcReport[] report = new MedProcReport[items.Count];

                    for (int k = 0; k < items.Count; k++)
                    {
                        report[k] = (MedProcReport)items[k];
                    }
                    return report;
                }
                return null;
            }
            catch (Exception ex)
            {
                logger.Error(Site.Id + " error retrieving patient procedures data", ex);
                MedProcReport[] report = new MedProcReport[1];
                report[0] = ErrorDataHelper.getMedProcError(Site, ex, Protocol);
                return report;
            }
        }

        public override IList getRxopMDOs(IPatient pt, ITimeInterval interval)
        {
            assertPatientSetup(pt);
            try
            {
                IQueryTypeParams qParams = _nhinDaoParams.getParamsForDomain("rxop", interval);
                if (qParams == null)
                {
                    maybeLogNotRunMessage(pt.getIdForSite(Site.Id), "rxop");
                    return null;
                }
                return getDomainFromDocuments(pt, qParams);
            }
            catch (Exception ex)
            {
                logger.Error(Site.Id + " error retrieving RXOP data", ex);
                return CollectionUtils.getListOfOneItem(ErrorDataHelper.getRxopError(Site, ex, Protocol));
            }
        }

        /// <summary>
        /// recLimit is passed through to the domain's query parameters.
        /// </summary>
        public override IList getChemHemMDOs(IPatient pt, ITimeInterval interval, int recLimit)
        {
            assertPatientSetup(pt);
            try
            {
                IQueryTypeParams qParams = _nhinDaoParams.getParamsForDomain("chemHem", interval, recLimit);
                if (qParams == null)
                {
                    maybeLogNotRunMessage(pt.getIdForSite(Site.Id), "chemHem");
                    return null;
                }
                return getDomainFromDocuments(pt, qParams);
            }
            catch (Exception ex)
            {
                logger.Error(Site.Id + " error retrieving ChemHem data", ex);
                return CollectionUtils.getListOfOneItem(ErrorDataHelper.getChemHemError(Site, ex, Protocol));
            }
        }

        /// <summary>
        /// nrex goes to getParamsForDomain in the same position as recLimit in the chem-hem query.
        /// The error result is built by getVitalsErrorObservation rather than wrapped in a one-item
        /// list.
        /// </summary>
        public override IList getVitalsMDOs(IPatient pt, ITimeInterval interval, int nrex)
        {
            assertPatientSetup(pt);
            try
            {
                IQueryTypeParams qParams = _nhinDaoParams.getParamsForDomain("vitals", interval, nrex);
                if (qParams == null)
                {
                    maybeLogNotRunMessage(pt.getIdForSite(Site.Id), "vitals");
                    return null;
                }
                return getDomainFromDocuments(pt, qParams);
            }
            catch (Exception ex)
            {
                logger.Error(Site.Id + " error retrieving vitals data", ex);
                return ErrorDataHelper.getVitalsErrorObservation(ex, Site, "error retrieving and parsing vitals", "ERROR", null);
            }
        }

        /// <summary>
        /// Resolves the report-list DAO once: it takes the first object of type IReportListDao from
        /// the Spring context and gives it this DAO's Source. ApplicationContext must be set before
        /// the first call, and Source is copied only at that first lookup.
        /// </summary>
        protected virtual IReportListDao getReportListDao()
        {
            if (_reportListDao == null)
            {
                string[] beanNames = _context.GetObjectNamesForType(typeof(IReportListDao));
                if (beanNames == null || beanNames.Length < 1)
                {
                    throw new ArgumentException("no 'IReportListDao' type found in context");
                }
                _reportListDao = (IReportListDao)_context.GetObject(beanNames[0]);
                _reportListDao.Source = this._source;
            }
            return _reportListDao;
        }

        /// <summary>
        /// Uses the same lazy lookup for the report-text DAO. When addSubDao has already set one,
        /// no context lookup happens and Source is not copied to it.
        /// </summary>
        protected virtual IReportTextDao getReportTextDao()
        {
            if (_reportTextDao == null)
            {
                string[] beanNames = ApplicationContext.GetObjectNamesForType(typeof(IReportTextDao));
                if (beanNames == null || beanNames.Length < 1)
                {
                    throw new ArgumentException("no 'IReportDetailDao' type found in context");
                }
                _reportTextDao = (IReportTextDao)ApplicationContext.GetObject(beanNames[0]);
                _reportTextDao.Source = this._source;
            }
            return _reportTextDao;
        }

        /// <summary>
        /// Returns the patient's cached list when there is one; unlike a domain query, it does not
        /// store a newly fetched list on the patient.
        /// </summary>
        public virtual IList getNwhinReports(IReportRequest request)
        {
            assertPatientSetup(request.Patient);
            return getNwhinReportsInternal(request, false);
        }

        /// <summary>
        /// Returns null when the site has no subsites, otherwise a map from federated id to
        /// subsite. A repeated FederatedId makes Dictionary.Add throw ArgumentException.
        /// </summary>
        protected virtual IDictionary<string, IFederatedFacility> getSubsiteIdNameMap(ISite site)
        {
            if (site.SubSites == null || site.SubSites.Length < 1) { return null; }
            if (subsiteIdNameMap != null) { return subsiteIdNameMap; }

            IDictionary<string, IFederatedFacility> newMap = new Dictionary<string, IFederatedFacility>(site.SubSites.Length);
            foreach (IFederatedFacility subsite in site.SubSites) { newMap.Add(subsite.FederatedId, subsite); }
            subsiteIdNameMap = newMap;
            return newMap;
        }

        /// <summary>
        /// Fetches text for one report unless it is null, an error entry, or already checked
        /// without error. A failed fetch is recorded on the report instead of thrown:
        /// IsDetailErroredOut is set, and Text holds the innermost exception's message.
        /// </summary>
        public void setReportText(IReportRequest reportRequest, IReport report)
        {
            assertPatientSetup(reportRequest.Patient);

            // && binds tighter than ||, so the last test reads as "checked for detail and not
            // errored out".
            if (report == null || report.IsErrorEntry || !report.IsDetailErroredOut && report.IsCheckedForDetail)
            {
                return;
            }
            try
            {
                // Cleared before the fetch so that a successful retry no longer reads as errored.
                report.IsDetailErroredOut = false;
                report.Text = getReportTextDao().GetReportText(reportRequest);
            }
            catch (Exception t)
            {
                report.IsDetailErroredOut = true;
                while (t.InnerException != null)
                {
                    t = t.InnerException;
                }
                report.Text = t.Message;
                logger.Error("details error for " + report + " request " + reportRequest, t);
            }
        }

        /// <summary>
        /// Sets the report-text DAO directly, and getReportTextDao then returns it without a
        /// context lookup; the object must implement IReportTextDao or the cast throws.
        /// </summary>
        public virtual void addSubDao(object dao)
        {
            _reportTextDao = (IReportTextDao)dao;
        }

        public virtual IApplicationContext ApplicationContext
        {
            get
            {
                return _context;
            }
            set
            {
                _context = value;
            }
        }

        /// <summary>
        /// Fetches the document list with the strategy chosen by IsOneDateRangeForC32. When
        /// saveParametersToPatient is true, the list and the parameters that describe it are stored
        /// on the patient for later calls to reuse. A failure returns an error list and stores
        /// nothing.
        /// </summary>
        protected virtual IList getNwhinReportsInternal(IReportRequest request, bool saveParametersToPatient)
        {
            IList results = null;
            try
            {
                if (IsOneDateRangeForC32)
                {
                    results = getNwhinReports_OneC32DateRange(request);
                }
                else
                {
                    results = getNwhinReports_PullFromHighestRange(request);
                }
            }
            catch (Exception e)
            {
                logger.Error(Site.Id + " getNwhinReportsInternal", e);
                results = ErrorDataHelper.getNhinErrorList(Site, e, Protocol);
                return results;
            }

            if (saveParametersToPatient)
            {
                IPropertyParameters parameters = null;
                if (IsOneDateRangeForC32)
                {
                    // In one-range mode the cache always records the default range, whatever range
                    // the request asked for.
                    parameters = DomainDefaultParameters;
                }
                else
                {
                    parameters = new PropertyParameters(request.TimeInterval, request.RecordLimit);
                }
                request.Patient.putPropertyParameters("NwhinReports", parameters);
                request.Patient.NwhinReports = new MdoQueryListResults(parameters, results);
            }
            return results;
        }

        /// <summary>
        /// Uses the patient's cached list when present. Otherwise it fetches with the default
        /// interval, rewriting any request whose type is not "NwhinReports" or whose interval
        /// differs, while keeping its user, patient and record limit.
        /// </summary>
        protected virtual IList getNwhinReports_OneC32DateRange(IReportRequest request)
        {
            if (request.Patient.NwhinReports == null)
            {
                if (!"NwhinReports".Equals(request.ReportType)
                    || !BeanUtil.equalsNullSafe(request.TimeInterval, DomainDefaultParameters.TimeInterval))
                {
                    request = new ReportRequest(request.User, "NwhinReports", request.Patient,
                                                DomainDefaultParameters.TimeInterval, request.RecordLimit);
                }
                return getDomainReports(request);
            }
            return request.Patient.NwhinReports.ResultList;
        }

        /// <summary>
        /// Drops the patient's cached list when the request reaches beyond the cached range, then
        /// fetches with the request's own interval. Only a request of another type, or one with no
        /// interval, falls back to the default interval.
        /// </summary>
        protected virtual IList getNwhinReports_PullFromHighestRange(IReportRequest request)
        {
            if (IsPriorC32RunDatesSmallerThanRequest(request))
            {
                request.Patient.putPropertyParameters("NwhinReports", null);
                request.Patient.NwhinReports = null;
            }
            if (request.Patient.NwhinReports == null)
            {
                if (!"NwhinReports".Equals(request.ReportType) || request.TimeInterval == null)
                {
                    request = new ReportRequest(request.User, "NwhinReports", request.Patient,
                                                DomainDefaultParameters.TimeInterval, request.RecordLimit);
                }
                return getDomainReports(request);
            }             
            return request.Patient.NwhinReports.ResultList;
        }

        /// <summary>
        /// Makes sure the patient has an id for this site, defaulting to the patient's own Id and
        /// recording it as LocalPatientId; an existing mapping is left alone. Reads Site, so
        /// setupVisitor must have run.
        /// </summary>
        protected virtual void assertPatientSetup(IPatient pt)
        {
            if (pt.getIdForSite(Site.Id) == null)
            {
                pt.addSiteId(Site.Id, pt.Id);
                LocalPatientId = pt.Id;
            }
        }

        /// <summary>
        /// Decides whether the cached list covers less than the request. Missing prior parameters
        /// or a missing interval count as smaller, which forces a refetch.
        /// </summary>
        protected virtual bool IsPriorC32RunDatesSmallerThanRequest(IReportRequest request)
        {
            IPropertyParameters priorParams = request.Patient.getPropertyParameters("NwhinReports");
            if (priorParams == null || priorParams.TimeInterval == null || request.TimeInterval == null)
            {
                return true;
            }
            // For offset intervals, two all-dates ranges return false, and an all-dates request
            // against a limited prior range returns true. Otherwise the offsets are compared: a
            // prior offset of 30 against a requested 90 returns true.
            if (priorParams.TimeInterval.IsOffsetDate && request.TimeInterval.IsOffsetDate)
            {
                if (priorParams.TimeInterval.IsAllDates && request.TimeInterval.IsAllDates) { return false; }
                else if (!priorParams.TimeInterval.IsAllDates && request.TimeInterval.IsAllDates) { return true; }
                else { return priorParams.TimeInterval.DateOffset < request.TimeInterval.DateOffset; }
            }
            // For fixed dates, the request is wider if it starts earlier or ends later; a cached
            // March-to-June range is exceeded by a February-to-June request.
            return request.TimeInterval.FromDate.CompareTo(priorParams.TimeInterval.FromDate) < 0 ||
                   request.TimeInterval.ToDate.CompareTo(priorParams.TimeInterval.ToDate) > 0;
        }

        /// <summary>
        /// Picks the facility name in this order: the subsite matching the row's alternate site id;
        /// for error rows, the first subsite whose id occurs in the row's current facility text;
        /// otherwise the default name. The alternate id is appended in parentheses when present, so
        /// a default of "Main" and id "200" gives "Main (200)". The row must implement
        /// IAltSiteIdAware.
        /// </summary>
        protected virtual string GetFacilityNameForDomainItem(IMdoRow report, IDictionary<string, IFederatedFacility> nameMap)
        {
            string result = report.Facility;
            IAltSiteIdAware aware = (IAltSiteIdAware)report;
            if (aware.AlternateSiteId != null && nameMap != null && nameMap.ContainsKey(aware.AlternateSiteId))
            {
                return nameMap[aware.AlternateSiteId].Name;
            }
            if (report.IsErrorEntry && result != null && nameMap != null)
            {
                foreach (string siteId in nameMap.Keys)
                {
                    if (result.Contains(siteId))
                    {
                        return nameMap[siteId].Name;
                    }
                }
            }
            if (aware.AlternateSiteId != null)
            {
                return string.Format("{0} ({1})", NhinDaoParams.DefaultFacilityName, aware.AlternateSiteId);
            }
            else
            {
                return NhinDaoParams.DefaultFacilityName;
            }
        }
    }
}
