/*
 * Gathers one patient's clinical data from several per-site data access objects and merges it into
 * single lists on the patient object. setDAOs must run first. It validates the request, finds the
 * patient's remote sites and an optional CDS site, and builds a map from site id to DAO that
 * always holds the lookup DAO; sites that cannot be set up are kept as exception sites. Most set*
 * methods then call getRecords, which finds the DAO method by name through reflection, or
 * GetRecordsWithDelegate, which calls a per-domain delegate. Both walk the DAOs with a cancellable
 * iterator, turn per-site failures into error rows, apply any transforms registered for the
 * domain, and number the rows. One shared StopWatch in callTimer times each call site by site, and
 * detail methods send a single row back to the DAO of its own site.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using veldania.med.garrolor.text;
using veldania.med.garrolor.util.collections;
using veldania.med.garrolor.util.metrics;
using veldania.med.mdo.dao.cds;
using veldania.med.mdo.dao.nhin;
using veldania.med.mdo.dao.vista;
using veldania.med.mdo.dates;
using veldania.med.mdo.parsing.transform;
using veldania.med.mdo.person;
using veldania.med.mdo.site;
using log4net;
using Spring.Collections;

namespace veldania.med.mdo.dao
{
    /// <summary>
    /// Holds the state of one patient request (daos, user, exceptionSites, callTimer), so one
    /// instance serves one setDAOs result at a time.
    /// </summary>
    public class MultiSiteDao : IMultiSiteDAO, IPatientDetailDao, ICancellable
    {
	    // Fields
	    protected ISiteTableDao _siteTableDao;
	    /// <summary>
	    /// Replaced by setupTimer at the start of each multi-site call. timerStart and timerStop
	    /// open and close one segment per site on it, and getLastCallTimer exposes the last one.
	    /// </summary>
	    protected StopWatch callTimer;
	    /// <summary>
	    /// Written and read only under setupSem. It is set true only when setDAOs completes without
	    /// an exception.
	    /// </summary>
	    protected bool daoSetupDone;
	    /// <summary>
	    /// True only while setDAOs is building the DAO map. The finally block in setDAOs clears it
	    /// on both success and failure.
	    /// </summary>
	    protected bool daoSetupRunning;
	    /// <summary>
	    /// Filled by setMultiSiteData with the sites whose DAO could not be set up. It is assigned
	    /// only when at least one remote site failed, so otherwise it keeps its previous value or
	    /// stays null.
	    /// </summary>
	    protected IExceptionSite[] exceptionSites;
	    /// <summary>
	    /// Set during setMultiSiteData to the first site DAO that implements IInstitutionRefDao,
	    /// then overridden by the lookup DAO when that one implements it.
	    /// </summary>
	    protected IInstitutionRefDao instRefDao;
	    protected ILog logger;
	    /// <summary>
	    /// The lookup DAO from IMultiSiteData. It is assigned after setMultiSiteData and skipped by
	    /// reference in disconnectAll.
	    /// </summary>
	    protected IPatientDataSourceDao lookupDao;
	    /// <summary>
	    /// Last exception thrown out of setDAOs, kept for SetupException after the exception has
	    /// been rethrown.
	    /// </summary>
	    protected Exception setupException;
	    /// <summary>
	    /// Number of sites computed by setDAOs: the remote sites, plus CDS when found, plus one
	    /// more for the lookup DAO.
	    /// </summary>
	    protected int siteCount;
	    protected ISet siteIdFilterSet;
	    /// <summary>
	    /// Cache for getSiteList. setDAOs resets it to null so the next call rebuilds it from the
	    /// new daos map.
	    /// </summary>
	    protected string siteListString;
	    /// <summary>
	    /// Lazily loaded copy of the site table. Once loaded it is reused for every site lookup and
	    /// for naming facilities on rows.
	    /// </summary>
	    protected ISiteTable siteTable;
        /// <summary>
        /// Assigned by validateData. It is used in log messages and passed to the DAOs that take a
        /// user or a ReportRequest.
        /// </summary>
        protected IUser user;
        /// <summary>
        /// Maps site id to DAO. As a SortedList it enumerates in key order, so merged results and
        /// site lists follow site id order. setMultiSiteData replaces it as a whole.
        /// </summary>
        protected IDictionary daos = new SortedList(1);
        /// <summary>
        /// Lock object that guards only daoSetupDone and daoSetupRunning.
        /// </summary>
        protected object setupSem = new object();
        /// <summary>
        /// Maps a domain key to an IList of IFilterTransform. getRecords looks it up by the method
        /// name without its "get" prefix, and GetRecordsWithDelegate by the domain name unchanged.
        /// </summary>
        protected IDictionary transAndFilterMap = new Hashtable();
        /// <summary>
        /// Iterators that are currently in use. getDaoIterator adds them and disposeIterator
        /// removes them, each under a lock on this list, so cancel can reach every running loop.
        /// </summary>
        protected IList workingDaos = new ArrayList();

	    // Methods
	    public MultiSiteDao()
	    {
		    // Class-level logger for query errors and debug timings. Setup errors go to the
		    // separate logger from getLocalLogger.
		    logger = LogManager.GetLogger(typeof(MultiSiteDao));
	    }

	    /// <summary>
	    /// Flattens one site's result into the merged list. Arrays are cast to object[], so their
	    /// elements must be reference types, and each element is added. IList results are appended
	    /// through addAllNullSafe, any other non-null object is added as a single item, and null
	    /// adds nothing. For example, a two-element array adds two entries, not one.
	    /// </summary>
	    private static void addResultToList(IList lst, object result)
	    {
		    if (result != null)
		    {
			    if (result.GetType().IsArray)
			    {
				    object[] array = (object[])result;
				    for (int i = 0; i < array.Length; i++)
				    {
					    lst.Add(array[i]);
				    }
			    }
                else if (result is IList)
				{
				    CollectionUtils.addAllNullSafe(lst, (IList)result);
                } 
				else
				{
						lst.Add(result);
				}
			}
	    }

	    /// <summary>
	    /// Guards the reports whose delegates read time.DateOffset. A null or non-offset interval
	    /// throws ArgumentException before any site is queried.
	    /// </summary>
	    protected virtual void assertIsOffsetDateRange(ITimeInterval ti)
	    {
		    if ((ti == null) || !ti.IsOffsetDate)
		    {
			    throw new ArgumentException("date range not allowed for report");
		    }
	    }

	    /// <summary>
	    /// Cancels every iterator registered in workingDaos. It holds the same lock as
	    /// getDaoIterator and disposeIterator, so the list cannot change while it runs. The query
	    /// loops then stop and see IsCancelled.
	    /// </summary>
	    public virtual void cancel()
	    {
		    // The local variable refers to the same list object as the field, so locking it locks
		    // the shared list.
		    IList workingDaos = this.workingDaos;
		    lock (workingDaos)
		    {
			    for (int i = 0; i < this.workingDaos.Count; i++)
			    {
				    ((IDaoIterator)this.workingDaos[i]).cancel();
			    }
		    }
	    }

	    /// <summary>
	    /// While callTimer is null, timerStart and timerStop do nothing until the next setupTimer.
	    /// </summary>
	    public virtual void clearLastCallTimer()
	    {
		    callTimer = null;
	    }

	    /// <summary>
	    /// Disconnects every DAO in the map except the lookup DAO, which is compared by reference.
	    /// The map keeps its entries, so later getDAO calls still return the disconnected objects.
	    /// </summary>
	    public virtual void disconnectAll()
	    {
		    IEnumerator enumerator = daos.Values.GetEnumerator();
		    while (enumerator.MoveNext())
		    {
				  IConnectable current = (IConnectable)enumerator.Current;
			    if (current != lookupDao)
			    {
				    current.disconnect();
			    }
		    }
	    }

	    /// <summary>
	    /// Disconnects every DAO whose site id is not in siteIdsToKeep. The lookup DAO gets no
	    /// special case here: it is disconnected too unless its site id is listed. Entries stay in
	    /// daos.
	    /// </summary>
	    public virtual void disconnectAllExcept(string[] siteIdsToKeep)
	    {
		    ISet set = new HashedSet();
		    for (int i = 0; i < siteIdsToKeep.Length; i++)
		    {
			    set.Add(siteIdsToKeep[i]);
		    }
		    IEnumerator enumerator = daos.Keys.GetEnumerator();
		    while (enumerator.MoveNext())
		    {
			    if (!set.Contains(enumerator.Current))
			    {
				    ((IPatientDataSourceDao)daos[enumerator.Current]).disconnect();
			    }
		    }
	    }

	    /// <summary>
	    /// Counterpart of getDaoIterator. It removes the iterator from workingDaos under the lock
	    /// so cancel no longer reaches it, then disposes it. A null iterator is ignored.
	    /// </summary>
	    protected virtual void disposeIterator(IDaoIterator iter)
	    {
		    if (iter != null)
		    {
			    IList workingDaos = this.workingDaos;
			    lock (workingDaos)
			    {
				    this.workingDaos.Remove(iter);
			    }
			    iter.Dispose();
		    }
	    }

	    /// <summary>
	    /// Returns null when the site is unknown, when its protocol is not "vista"
	    /// (case-insensitive), or when the DAO returns no components. Otherwise it copies the
	    /// generic list into an array.
	    /// </summary>
	    public virtual IAHComponent[] getAdhocComponents(string siteId)
	    {
		    IPatientDataSourceDao dao = getDAO(siteId);
		    if ((dao == null) || !StringUtils.equalsNullSafeIgnoreCase("vista", dao.Protocol))
		    {
			    return null;
		    }
		    // The timer is replaced only after the checks, so a rejected call leaves the previous
		    // callTimer as it was.
		    setupTimer("adhocComponents");
		    timerStart(siteId);
            IList<IAHComponent> components = dao.getAdhocComponents();
		    timerStop();
			if ((components == null) || (components.Count < 1))
		    {
			    return null;
		    }
			IAHComponent[] cp = new IAHComponent[components.Count];
		    for (int i = 0; i < components.Count; i++)
		    {
			    cp[i] = components[i];
		    }
		    return cp;
	    }

	    /// <summary>
	    /// Sets up the timer before the checks. An unknown site or a non-vista protocol yields null
	    /// without calling any DAO.
	    /// </summary>
	    public virtual IAHCompFile getAHCompFile(string compSegment, string siteId)
	    {
		    setupTimer("AHCompFile");
		    IAHCompFile file = null;
		    IPatientDataSourceDao dao = getDAO(siteId);
		    if ((dao != null) && StringUtils.equalsNullSafeIgnoreCase("vista", dao.Protocol))
		    {
			    timerStart(dao.Site.Id);
			    file = dao.getAHCompFile(compSegment);
			    timerStop();
		    }
		    return file;
	    }

	    /// <summary>
	    /// Walks every DAO but queries only the vista DAO whose site id equals siteId. Each match
	    /// is wrapped in a TextRecord that carries the DAO's site as facility. It returns null when
	    /// cancelled, and an empty array when nothing matched.
	    /// </summary>
	    public virtual ITextRecord[] getAhReport(string pid, IList<IAHComponent> aComponents, string siteId)
	    {
		    setupTimer("ahReport");
		    IList list = new ArrayList();
		    IDaoIterator daoIterator = getDaoIterator();
		    while (daoIterator.moveNext())
		    {
			    IPatientDataSourceDao current = daoIterator.Current;
			    if (StringUtils.equalsNullSafeIgnoreCase("vista", current.Protocol) && current.Site.Id.Equals(siteId))
			    {
				    timerStart(current.Site.Id);
				    TextRecord rec = new TextRecord();
				    rec.Facility = current.Site;
				    rec.Text = current.getAhReport(pid, aComponents);
				    list.Add(rec);
				    timerStop();
			    }
		    }
		    // The cancellation flag is captured before the iterator is disposed and taken out of
		    // workingDaos.
		    bool isCancelled = daoIterator.IsCancelled;
		    disposeIterator(daoIterator);
		    if (isCancelled)
		    {
			    return null;
		    }
		    ITextRecord[] recordArray = new ITextRecord[list.Count];
		    for (int i = 0; i < list.Count; i++)
		    {
			    recordArray[i] = (ITextRecord)list[i];
		    }
		    return recordArray;
	    }

	    /// <summary>
	    /// Same guard as getAdhocComponents; the timer segment is named after the requested siteId.
	    /// </summary>
	    public virtual IAHSubComp[] getAHSubComp(string file, string siteId)
	    {
		    IPatientDataSourceDao dao = getDAO(siteId);
		    if ((dao == null) || !StringUtils.equalsNullSafeIgnoreCase("vista", dao.Protocol))
		    {
			    return null;
		    }
		    setupTimer("AHSubComp");
		    timerStart(siteId);
		    IAHSubComp[] subCompArray = dao.getAHSubComp(file);
		    timerStop();
		    return subCompArray;
	    }

	    /// <summary>
	    /// Same guard as getAHSubComp, but the timer segment is named with the DAO's own site id.
	    /// </summary>
	    public virtual IAHSubComp[] getAHSubCompPreDef(string segSub, string siteId)
	    {
		    IPatientDataSourceDao dao = getDAO(siteId);
		    if ((dao == null) || !StringUtils.equalsNullSafeIgnoreCase("vista", dao.Protocol))
		    {
			    return null;
		    }
		    setupTimer("AHSubCompPreDef");
		    timerStart(dao.Site.Id);
		    IAHSubComp[] subCompArray = dao.getAHSubCompPreDef(segSub);
		    timerStop();
		    return subCompArray;
	    }

        /// <summary>
        /// Matches the GetDomainData signature used by GetRecordsWithDelegate. Only VISTA-protocol
        /// DAOs are asked, and the cast assumes that protocol implies IVistaDataSourceDao. Other
        /// DAOs give null, which addResultToList skips.
        /// </summary>
        protected virtual object GetAlertsFromDao(IPatient pt, ITimeInterval time, int maxRex, IPatientDataSourceDao dao)
	    {
		    if (StringUtils.equalsNullSafeIgnoreCase(dao.Protocol, "VISTA"))
		    {
			    return ((IVistaDataSourceDao)dao).getAlerts();
		    }
		    return null;
	    }

	    /// <summary>
	    /// Passes no patient, no interval and -1 as the record limit. "alerts" serves as both the
	    /// timer name and the transform key.
	    /// </summary>
	    public virtual IList getAlerts()
	    {
		    return GetRecordsWithDelegate("alerts", null, null, -1, new GetDomainData(this.GetAlertsFromDao));
	    }

	    /// <summary>
	    /// Returns null for an unknown site id, since the non-generic SortedList indexer yields
	    /// null for a missing key.
	    /// </summary>
	    public virtual IPatientDataSourceDao getDAO(string siteID)
	    {
		    return (IPatientDataSourceDao)daos[siteID];
	    }

	    /// <summary>
	    /// The count includes the lookup DAO that setMultiSiteData always adds.
	    /// </summary>
	    public virtual int DaoCount
		{
		    get
		    {
				  return daos == null ? 0 : daos.Count;
			  }
	    }

	    /// <summary>
	    /// Iterates the current daos values and registers the iterator so cancel can stop it. Every
	    /// caller must hand it to disposeIterator afterwards, or it stays in workingDaos.
	    /// </summary>
	    protected virtual IDaoIterator getDaoIterator()
	    {
		    IDaoIterator item = new DaoIterator(daos.Values);
		    IList workingDaos = this.workingDaos;
		    lock (workingDaos)
		    {
			    this.workingDaos.Add(item);
		    }
		    return item;
	    }

	    /// <summary>
	    /// Returns a new array of the DAOs in site id order, so changing the array does not change
	    /// the map.
	    /// </summary>
	    public virtual IPatientDataSourceDao[] DAOs
	    {
		    get
		    {
				    IPatientDataSourceDao[] dAOs = new IPatientDataSourceDao[daos.Count];
				    IEnumerator enumerator = daos.Values.GetEnumerator();
				    int index = 0;
				    while (enumerator.MoveNext())
				    {
						  IPatientDataSourceDao current = (IPatientDataSourceDao)enumerator.Current;
					    dAOs[index++] = current;
				    }
				    return dAOs;

		    }
	    }

	    /// <summary>
	    /// Resolves the DAO for a detail row by the row's site id. When none exists it logs the
	    /// user context and marks the row errored out; the cast requires the row to implement
	    /// IDetailErrorAware.
	    /// </summary>
	    protected virtual IPatientDataSourceDao getDetailDao(IMdoRow item, string propName)
	    {
		    IPatientDataSourceDao dao = getDAO(item.SiteId);
		    if (dao == null)
		    {
			    logger.Error(string.Concat(new object[] { "detail dao ", item.SiteId, " not found for ", propName, " for user=", getUserName(), " userSite=", getUserSite() }));
				((IDetailErrorAware)item).IsDetailErroredOut = true;
		    }
		    return dao;
	    }

	    /// <summary>
	    /// Null when no remote site failed during setup.
	    /// </summary>
	    public virtual IExceptionSite[] ExceptionSites
	    {
		    get
		    {
			    return exceptionSites;
		    }
	    }

		/// <summary>
		/// Produces one TextRecord per vista-protocol DAO in site id order, each filled by that
		/// DAO's health summary. It returns null when the call was cancelled.
		/// </summary>
		public virtual ITextRecord[] getHealthSummaries(string pid, string hsId, string hsTitle, string sourceSiteId)
		{
			setupTimer("healthSummaries");
		    ArrayList list = new ArrayList();
		    IDaoIterator daoIterator = getDaoIterator();
		    while (daoIterator.moveNext())
		    {
			    IPatientDataSourceDao current = daoIterator.Current;
			    if (StringUtils.equalsNullSafeIgnoreCase("vista", current.Protocol))
			    {
				    timerStart(current.Site.Id);
				    TextRecord item = new TextRecord();
				    item.Facility = current.Site;
				    item.Text = current.getHealthSummary(pid, hsId, hsTitle, sourceSiteId);
				    list.Add(item);
				    timerStop();
			    }
		    }
		    bool isCancelled = daoIterator.IsCancelled;
		    disposeIterator(daoIterator);
		    if (isCancelled)
		    {
			    return null;
		    }
		    ITextRecord[] recordArray = new ITextRecord[list.Count];
		    for (int i = 0; i < list.Count; i++)
		    {
			    recordArray[i] = (ITextRecord)list[i];
		    }
		    return recordArray;
	    }

        /// <summary>
        /// The timer is set up before the lookup, so an unknown site returns null after replacing
        /// callTimer.
        /// </summary>
        public virtual IHealthSummaryList getHealthSummaryList(string siteId)
        {
            setupTimer("healthSummaryList");
            IPatientDataSourceDao dao = (IPatientDataSourceDao)daos[siteId];
            if (dao == null)
            {
                return null;
            }
            timerStart(siteId);

            IHealthSummaryList summaryList = dao.getHealthSummaryList();

            timerStop();
            return summaryList;
        }

	    public virtual IInstitutionRefDao getInstitutionRefDao()
	    {
		    return instRefDao;
	    }

	    public virtual StopWatch getLastCallTimer()
	    {
		    return callTimer;
	    }

	    /// <summary>
	    /// Logger named after the class plus ".setMultiSiteData", used only for errors while
	    /// setting up site DAOs.
	    /// </summary>
	    protected static ILog getLocalLogger()
	    {
		    return LogManager.GetLogger(typeof(MultiSiteDao).Name + ".setMultiSiteData");
	    }

	    /// <summary>
	    /// Returns null unless the report's site DAO implements IVistaDataSourceDao and the report
	    /// has an author with an id; a null DAO fails the type test.
	    /// </summary>
	    public virtual IPersonClass[] getPersonClassEntries(IReport report)
	    {
		    IPatientDataSourceDao dao = getDAO(report.SiteId);
            if (!(dao is IVistaDataSourceDao) || (report.Author == null) || (report.Author.Id == null))
		    {
			    return null;
		    }
		    return ((IVistaDataSourceDao)dao).getPersonClassEntries(report.Author.Id);
	    }

		/// <summary>
		/// With no patient, getRecords passes each DAO's own LocalPatientId as the first argument
		/// instead of a patient object.
		/// </summary>
		protected virtual IList getRecords(string methodName, ITimeInterval time)
		{
			return getRecords(methodName, null, time);
		}

	    /// <summary>
	    /// Finds the IPatientDataSourceDao method by exact parameter types and calls it on every
	    /// DAO. The first parameter is a string when patient is null and IPatient otherwise, and an
	    /// ITimeInterval is added when time is non-null. For example, ("getAdmDischMDO", null, t)
	    /// looks up getAdmDischMDO(string, ITimeInterval) and calls it with each DAO's
	    /// LocalPatientId. If no overload matches, method is null, Invoke throws inside the try,
	    /// and each site yields an error row.
	    /// </summary>
	    protected virtual IList getRecords(string methodName, IPatient patient, ITimeInterval time)
	    {
		    setupTimer(methodName);
		    MethodInfo method = null;
		    // The number of parameters is decided once for the lookup and reused for every call's
		    // argument array.
		    int length = (time != null) ? 2 : 1;
			Type[] types = new Type[length];
		    if (patient == null)
		    {
			    types[0] = typeof(string);
		    }
		    else
		    {
			    types[0] = typeof(IPatient);
		    }
		    if (length == 2)
		    {
			    types[1] = typeof(ITimeInterval);
		    }
		    method = typeof(IPatientDataSourceDao).GetMethod(methodName, types);
		    IList list = new ArrayList();
		    IDaoIterator daoIterator = getDaoIterator();
		    object result = null;
		    while (daoIterator.moveNext())
		    {
			    // Opens a timer segment named after the site, so the debug output shows time per
			    // site.
			    timerStart(daoIterator.Current.Site.Id);
			    try
			    {
				    object[] parameters = new object[length];
				    if (patient == null)
				    {
					    parameters[0] = daoIterator.Current.LocalPatientId;
				    }
				    else
				    {
					    parameters[0] = patient;
				    }
				    if (length == 2)
				    {
					    parameters[1] = time;
				    }
				    // Reflection wraps exceptions from the DAO in TargetInvocationException, which
				    // is why the handler below unwraps to the innermost exception.
				    result = method.Invoke(daoIterator.Current, parameters);
				    addResultToList(list, result);
			    }
			    catch (Exception ex)
			    {
				    // Exceptions after cancellation are expected and recorded nowhere. Otherwise
				    // the site adds an ErrorMdoRow that carries its name, protocol, id and the
				    // root message, so one failing site does not stop the others.
				    if (!daoIterator.IsCancelled)
				    {
					    Exception rootException = getRootException(ex);
					    logger.Error(rootException.Message, ex);
					    ErrorMdoRow row = new ErrorMdoRow();
					    row.Facility = daoIterator.Current.Site.Name;
					    row.Name = methodName;
					    row.Protocol = daoIterator.Current.Protocol;
					    row.SiteId = daoIterator.Current.Site.Id;
					    row.Text = getRootException(ex).Message;
					    list.Add(row);
				    }
			    }
			    timerStop();
		    }
		    // A cancelled call clears the list. The later steps then do nothing on it and an empty
		    // list is returned, not null.
		    bool isCancelled = daoIterator.IsCancelled;
		    disposeIterator(daoIterator);
		    if (isCancelled)
		    {
			    list.Clear();
		    }
		    // Strips the "get" prefix to form the transform key, so "getAdmDischMDO" looks up
		    // transforms under "AdmDischMDO".
		    string key = MaybeRemoveGet(methodName);
		    // One timer segment covers both the transforms and the row numbering.
		    timerStart("transformAndFilter");
		    maybeTransformAndFilter(list, key);
		    // Rows are numbered after the transforms so that RowId matches each row's final
		    // position. Entries that are not IMdoRow still take up an index.
		    for (int i = 0; i < list.Count; i++)
		    {
			    if (list[i] is IMdoRow)
			    {
				    processDataRow((IMdoRow)list[i], i);
			    }
		    }
		    timerStop();
		    // Logs the whole per-site timing only when debug logging is on.
		    if (logger.IsDebugEnabled)
		    {
			    logger.Debug(callTimer);
		    }
		    return list;
	    }

		/// <summary>
		/// Checks the "get" prefix without regard to case under the current culture. "GetVitals"
		/// gives "Vitals", "get" alone gives "", and null passes through.
		/// </summary>
		protected virtual string MaybeRemoveGet(string aName)
		{
			if ((aName != null) && aName.StartsWith("get", true, System.Globalization.CultureInfo.CurrentCulture))
			{
				return aName.Substring(3);
			}
			return aName;
		}

	    /// <summary>
	    /// Follows InnerException to the end and returns the last exception found. A
	    /// TargetInvocationException that wraps an IOException yields the IOException, and null
	    /// gives null.
	    /// </summary>
	    protected static Exception getRootException(Exception ex)
	    {
		    Exception innerMostException = null;
		    while (ex != null)
		    {
			    innerMostException = ex;
			    ex = ex.InnerException;
		    }
		    return innerMostException;
	    }

	    public virtual Exception SetupException
		{
		    get
		    {
				  return setupException;
			  }
	    }

	    /// <summary>
	    /// Maps each facility id to its site table entry, or to a new Site built from the facility
	    /// id and name when the table has none. Such new sites are later rejected by
	    /// setMultiSiteData as not in the site table. The HashedSet drops sites that compare equal,
	    /// and the array follows the set's enumeration order; null or empty input gives an empty
	    /// array.
	    /// </summary>
	    protected virtual ISite[] getSiteArrayFromFacilities(IFacility[] facilityAry)
	    {
		    if ((facilityAry == null) || (facilityAry.Length < 1))
		    {
			    return new ISite[0];
		    }
		    ISet set = new HashedSet();
		    for (int i = 0; i < facilityAry.Length; i++)
		    {
			    ISite site = getSiteTable().getSite(facilityAry[i].Id);
				if (site == null)
				{
					site = new veldania.med.mdo.site.Site(facilityAry[i].Id, facilityAry[i].Name);
				}
				set.Add(site);
		    }
		    if (set.Count < 1)
		    {
			    return new ISite[0];
		    }
		    ISite[] siteArray = new ISite[set.Count];
		    IEnumerator enumerator = set.GetEnumerator();
		    int index = 0;
		    while (enumerator.MoveNext())
		    {
				ISite site = (ISite)enumerator.Current;
			    siteArray[index++] = site;
		    }
		    return siteArray;
	    }

	    /// <summary>
	    /// Value computed by setDAOs, not the live size of daos.
	    /// </summary>
	    public virtual int SiteCount
	    {
		    get
		    {
			    return siteCount;
		    }
	    }

	    /// <summary>
	    /// Builds "Name (Id), " for each DAO in site id order and cuts the final ", ". For sites A
	    /// with id 1 and B with id 2 this gives "A (1), B (2)", and an empty map gives "". The
	    /// result is cached until setDAOs clears it.
	    /// </summary>
	    public virtual string getSiteList()
	    {
		    if (siteListString == null)
		    {
			    string str = "";
			    IEnumerator enumerator = this.daos.Keys.GetEnumerator();
			    while (enumerator.MoveNext())
			    {
					IPatientDataSourceDao siteDao = (IPatientDataSourceDao)this.daos[enumerator.Current];
				    str = str + siteDao.Site.Name + " (" + siteDao.Site.Id + "), ";
			    }
			    if (!"".Equals(str))
			    {
				    str = str.Substring(0, str.Length - 2);
			    }
			    siteListString = str;
		    }
		    return siteListString;
	    }

	    /// <summary>
	    /// Loads the site table once from _siteTableDao and reuses it.
	    /// </summary>
	    public virtual ISiteTable getSiteTable()
	    {
		    if (siteTable == null)
		    {
			    siteTable = _siteTableDao.getSiteTable();
		    }
		    return siteTable;
	    }

	    /// <summary>
	    /// Returns bracketed placeholders rather than null so log messages always show which part
	    /// was missing.
	    /// </summary>
	    protected virtual string getUserName()
	    {
		    if (user == null)
		    {
			    return "[user=null]";
		    }
		    if (user.PrimaryName == null)
		    {
			    return "[userName=null]";
		    }
		    return user.PrimaryName.ToString();
	    }

	    /// <summary>
	    /// Same placeholder scheme as getUserName, for the user's site id.
	    /// </summary>
	    protected virtual string getUserSite()
	    {
		    if (user == null)
		    {
			    return "[user for Site=null]";
		    }
		    if (user.Site == null)
		    {
			    return "[site=null]";
		    }
		    if (user.Site.Id == null)
		    {
			    return "[siteId=null]";
		    }
		    return user.Site.Id;
	    }

	    /// <summary>
	    /// Reads under setupSem so a thread sees the value another thread wrote through
	    /// setDaoSetupDone.
	    /// </summary>
	    public virtual bool isDaoSetupDone()
	    {
		    bool daoSetupDone;
		    lock (setupSem)
		    {
				  daoSetupDone = this.daoSetupDone;
		    }
		    return daoSetupDone;
	    }

	    /// <summary>
	    /// Locked read, so callers on other threads can tell that setDAOs is still building DAOs.
	    /// </summary>
	    public virtual bool IsDaoSetupRunning
		{
		    get
		    {
				  bool daoSetupRunning;
				  lock (setupSem)
			{
				daoSetupRunning = this.daoSetupRunning;
			}
			return daoSetupRunning;
		    }
	    }

	    /// <summary>
	    /// Uses the same conditions as getPersonClassEntries, so true means that method will reach
	    /// the vista DAO instead of returning null.
	    /// </summary>
	    public virtual bool isReportPersonClassPossible(IReport report)
	    {
		    IPatientDataSourceDao dao = getDAO(report.SiteId);
		    if (dao == null)
		    {
			    return false;
		    }
		    return (((report.Author != null) && (report.Author.Id != null)) && (dao is IVistaDataSourceDao));
	    }

	    /// <summary>
	    /// Logs the failing site and property with the user, then marks the detail row errored out.
	    /// </summary>
	    protected virtual void logDetailDaoError(ISiteAware dao, IDetailErrorAware detail, string propName, Exception exception)
	    {
		    logger.Error(dao.Site.Id + " errored setting " + propName + " data for user=" + getUserName(), exception);
		    detail.IsDetailErroredOut = true;
	    }

	    /// <summary>
	    /// Only logs; the callers leave a null detail record unchanged.
	    /// </summary>
	    protected virtual void logNullItem(string propName)
	    {
		    logger.Error(string.Concat(new object[] { "detail record (", propName, ") is null; user=", getUserName(), " userSite=", getUserSite() }));
	    }

	    /// <summary>
	    /// Returns the remote data's last-seen date for the site, or null when any part is missing
	    /// or the site id is not in the map.
	    /// </summary>
	    protected static IMdoDate maybeGetLastSeenDate(ISite site, IRemoteData data)
	    {
		    if (((data != null) && (site != null)) && ((site.Id != null) && (data.LastSeenDateMap != null)) && data.LastSeenDateMap.ContainsKey(site.Id))
		    {
			    return data.LastSeenDateMap[site.Id];
		    }
		    return null;
	    }

	    /// <summary>
	    /// Applies the transforms registered under key, in list order, to data in place. Nothing
	    /// happens for null or empty data, a null key, or a key with no entry. A stopwatch times
	    /// each transform only when debug logging is on.
	    /// </summary>
	    protected virtual void maybeTransformAndFilter(IList data, string key)
	    {
		    if (((data != null) && (data.Count >= 1)) && (key != null))
		    {
			    IList list = (IList)this.transAndFilterMap[key];
			    if (list != null)
			    {
				    StopWatch watch = null;
				    if (logger.IsDebugEnabled)
				    {
					    watch = new StopWatch("maybeTransformAndFilter");
				    }
				    for (int i = 0; i < list.Count; i++)
				    {
						IFilterTransform transform = (IFilterTransform)list[i];
					    if (watch != null)
					    {
						    watch.start(transform.GetType().Name + ": " + data.Count + " records");
					    }
					    transform.apply(data);
					    if (watch != null)
					    {
						    watch.stop();
					    }
				    }
				    if (watch != null)
				    {
					    logger.Debug(watch);
				    }
			    }
		    }
	    }

	    /// <summary>
	    /// Sets RowId to the row's position and replaces Facility with the name that SiteHelper
	    /// resolves from the site table.
	    /// </summary>
	    protected virtual void processDataRow(IMdoRow row, int rowId)
	    {
		    row.RowId = rowId;
		    row.Facility = SiteHelper.getFacilityOrSiteNameMF(row, getSiteTable());
	    }

	    /// <summary>
	    /// Walks daos directly instead of through a DaoIterator, so cancel does not reach this
	    /// loop. Only VISTA-protocol DAOs are sent the bulletin, and an exception stops the loop.
	    /// </summary>
	    public virtual void sendSensitivityBulletins()
	    {
		    setupTimer("sensitivityBulletins");
		    IEnumerator enumerator = daos.Values.GetEnumerator();
		    while (enumerator.MoveNext())
		    {
				IPatientDataSourceDao dao = (IPatientDataSourceDao)enumerator.Current;
			    if (StringUtils.equalsNullSafeIgnoreCase(dao.Protocol, "VISTA"))
			    {
				    timerStart(dao.Site.Id);
				    dao.sendSensitivityBulletin();
				    timerStop();
			    }
		    }
	    }

	    /// <summary>
	    /// The patient object is not passed on; getRecords uses each DAO's local id, and
	    /// toTextRecordArray keeps text records and turns error rows into "ERROR" records.
	    /// </summary>
	    public virtual void setAbnormalMedicineRpts(IPatient patient, ITimeInterval t)
	    {
		    patient.AbnormalMedicineRpts = toTextRecordArray(getRecords("getAbnormalMedicineRptMDO", t));
	    }

	    public virtual void setActiveIVs(IPatient patient, ITimeInterval interval)
	    {
		    // Stores the raw merged list, error rows included, without converting it to text
		    // records.
		    patient.ActiveIVs = getRecords("getActiveIVs", interval);
	    }

	    public virtual void setActiveOutpatientRx(IPatient patient, ITimeInterval interval)
	    {
		    patient.ActiveOutpatientRx = getRecords("getActiveOutpatientRx", interval);
	    }

	    public virtual void setAdmDischs(IPatient patient, ITimeInterval t)
	    {
		    patient.AdmDischs = toTextRecordArray(getRecords("getAdmDischMDO", t));
	    }

	    public virtual void setAdvanceDirectives(IPatient patient, ITimeInterval t)
	    {
		    patient.AdvanceDirectives = toTextRecordArray(getRecords("getAdvanceDirectiveMDO", t));
	    }

	    /// <summary>
	    /// A null record is only logged. An unknown site writes a "not found" message into Text,
	    /// and getDetailDao flags the record. Only DAOs that implement IPatientDetailDao are asked;
	    /// any other DAO leaves the record unchanged. A failure is logged, the record is flagged,
	    /// and the exception message is put into Text.
	    /// </summary>
	    public virtual void setAllergyDetailText(IAllergyRpt allergyRec)
	    {
		    string propName = "allergyRec";
		    if (allergyRec == null)
		    {
			    logNullItem(propName);
		    }
		    else
		    {
			    IPatientDataSourceDao detailDao = getDetailDao(allergyRec, propName);
			    if (detailDao == null)
			    {
					allergyRec.Text = "site code '" + allergyRec.SiteId + "' not found";
				    return;
			    }
			    if (detailDao is IPatientDetailDao)
			    {
				    try
				    {
						 ((IPatientDetailDao)detailDao).setAllergyDetailText(allergyRec);
				    }
				    catch (Exception exception)
				    {
					    logDetailDaoError(detailDao, allergyRec, propName, exception);
					    allergyRec.Text = exception.Message;
				    }
			    }
		    }
	    }

	    public virtual void setAllergyRpts(IPatient patient, ITimeInterval t)
	    {
		    // Passing the patient selects the getAllergyRptMDOs(IPatient, ITimeInterval) overload
		    // instead of the local-id form.
		    patient.AllergyRpts = getRecords("getAllergyRptMDOs", patient, t);
	    }

	    public virtual void setAllMedications(IPatient patient, ITimeInterval interval)
	    {
		    patient.AllMedications = getRecords("getAllMedications", interval);
	    }

	    public virtual void setAllRxIVs(IPatient patient, ITimeInterval t)
	    {
		    patient.AllRxIVs = getRecords("getAllRxIVMDOs", t);
	    }

        /// <summary>
        /// Asks only VISTA-protocol DAOs; the others add nothing.
        /// </summary>
        protected virtual object GetAnatomicPathSums(IPatient pt, ITimeInterval time, int maxRex, IPatientDataSourceDao dao)
	    {
		    if (StringUtils.equalsNullSafeIgnoreCase(dao.Protocol, "VISTA"))
		    {
			    return ((IVistaDataSourceDao)dao).getAnatomicPathologySummary();
		    }
		    return null;
	    }

	    public virtual void setAnatomicPathologySummaries(IPatient patient)
	    {
		    patient.AnatomicPathologySummaries = toTextRecordArray(GetRecordsWithDelegate("anatomicPathSummaries", patient, null, -1, new GetDomainData(GetAnatomicPathSums)));
	    }

        /// <summary>
        /// Same flow as getRecords, but a delegate fetches each site's data. domainName is used
        /// unchanged as both the timer name and the transform key, and maxRex passes through to the
        /// delegate untouched. Per-site exceptions become ErrorMdoRow entries unless the call was
        /// cancelled, and a cancelled call returns an empty list.
        /// </summary>
        protected virtual IList GetRecordsWithDelegate(string domainName, IPatient patient, ITimeInterval time, int maxRex, GetDomainData getDataDelegate)
	    {
		    setupTimer(domainName);
		    IList result = new ArrayList();
		    IDaoIterator daoIterator = getDaoIterator();
		    while (daoIterator.moveNext())
		    {
			    timerStart(daoIterator.Current.Site.Id);
			    try
			    {
				    // The delegate is invoked directly, so exceptions arrive unwrapped;
				    // getRootException still reduces them to the innermost cause.
				    addResultToList(result, getDataDelegate.Invoke(patient, time, maxRex, daoIterator.Current));
			    }
			    catch (Exception ex)
			    {
				    if (!daoIterator.IsCancelled)
				    {
					    Exception rootException = getRootException(ex);
					    logger.Error(rootException.Message, ex);
					    ErrorMdoRow row = new ErrorMdoRow();
					    row.Facility = daoIterator.Current.Site.Name;
					    row.Name = domainName;
					    row.Protocol = daoIterator.Current.Protocol;
					    row.SiteId = daoIterator.Current.Site.Id;
					    row.Text = rootException.Message;
					    result.Add(row);
				    }
			    }
			    timerStop();
		    }
		    bool isCancelled = daoIterator.IsCancelled;
		    disposeIterator(daoIterator);
		    if (isCancelled)
		    {
			    result.Clear();
		    }
		    timerStart("transformAndFilter");
		    maybeTransformAndFilter(result, domainName);
		    for (int i = 0; i < result.Count; i++)
		    {
			    if (result[i] is IMdoRow)
			    {
				    processDataRow((IMdoRow)result[i], i);
			    }
		    }
		    timerStop();
		    if (logger.IsDebugEnabled)
		    {
			    logger.Debug(callTimer);
		    }
			return result;
	    }

		/// <summary>
		/// Parses raw vista appointment lines with ParseHelper, tagging them with the DAO's
		/// protocol. A null record array adds nothing.
		/// </summary>
		protected virtual object GetAppointmentList(IPatient pt, ITimeInterval time, int maxRex, IPatientDataSourceDao dao)
		{
		    if (StringUtils.equalsNullSafeIgnoreCase(dao.Protocol, "VISTA"))
		    {
			    string[] appointmentRecords = ((IVistaDataSourceDao)dao).getAppointmentRecords();
			    if (appointmentRecords != null)
			    {
					return ParseHelper.toAppointments(appointmentRecords, dao.Protocol);
			    }
		    }
		    return null;
	    }

	    public virtual void setAppointments(IPatient patient)
	    {
		    patient.Appointments = GetRecordsWithDelegate("appointments", patient, null, -1, new GetDomainData(GetAppointmentList));
	    }

	    /// <summary>
	    /// Passing a null interval selects the single-parameter getAutopsyMDO(string) overload.
	    /// </summary>
	    public virtual void setAutopsyRpts(IPatient patient)
	    {
		    patient.AutopsyRpts = toTextRecordArray(getRecords("getAutopsyMDO", null));
	    }

	    public virtual void setBloodAvailabilityRpts(IPatient patient, ITimeInterval t)
	    {
		    patient.BloodAvailabilityRpts = toTextRecordArray(getRecords("getBloodAvailabilityMDO", t));
	    }

	    public virtual void setBloodBankRpts(IPatient patient)
	    {
		    patient.BloodBankRpts = toTextRecordArray(getRecords("getBloodBankMDO", null));
	    }

        /// <summary>
        /// Asks only VISTA-protocol DAOs for their blood bank summary.
        /// </summary>
        protected virtual object GetBloodBankSummary(IPatient pt, ITimeInterval time, int maxRex, IPatientDataSourceDao dao)
	    {
		    if (StringUtils.equalsNullSafeIgnoreCase(dao.Protocol, "VISTA"))
		    {
			    return ((IVistaDataSourceDao)dao).getBloodBankSummary();
		    }
		    return null;
	    }

	    public virtual void setBloodBankSummaries(IPatient patient)
	    {
		    patient.BloodBankSummaries = toTextRecordArray(GetRecordsWithDelegate("bloodBankSummaries", patient, null, -1, new GetDomainData(GetBloodBankSummary)));
	    }

	    public virtual void setBloodTransfusionRpts(IPatient patient, ITimeInterval t)
	    {
		    patient.BloodTransfusionRpts = toTextRecordArray(getRecords("getBloodTransfusionMDO", t));
	    }

	    public virtual void setBriefMedicineRpts(IPatient patient, ITimeInterval t)
	    {
		    patient.BriefMedicineRpts = toTextRecordArray(getRecords("getBriefMedicineRptMDO", t));
	    }

	    public virtual void setChartCopySummaries(IPatient patient, ITimeInterval t)
	    {
		    patient.ChartCopySummaries = toTextRecordArray(getRecords("getChartCopySummaryMDO", t));
	    }

        /// <summary>
        /// Asks every DAO, whatever its protocol, and passes the patient, interval and limit
        /// through.
        /// </summary>
        protected virtual object GetChemHems(IPatient pt, ITimeInterval time, int maxRex, IPatientDataSourceDao dao)
	    {
		    return dao.getChemHemMDOs(pt, time, maxRex);
	    }

	    public virtual void setChemHem(IPatient patient, ITimeInterval t, int recMax)
	    {
		    patient.ChemHem = GetRecordsWithDelegate("chemHem", patient, t, recMax, new GetDomainData(GetChemHems));
	    }

	    public virtual void setClinicalWarnings(IPatient patient, ITimeInterval t)
	    {
		    patient.ClinicalWarnings = toTextRecordArray(getRecords("getClinicalWarningMDO", t));
	    }

	    public virtual void setCompPens(IPatient patient, ITimeInterval t)
	    {
		    patient.CompPens = toTextRecordArray(getRecords("getCompPenMDO", t));
	    }

	    /// <summary>
	    /// Same flow as setAllergyDetailText, but the "ConsultsVA" property name goes into the log
	    /// messages.
	    /// </summary>
	    public virtual void setConsultDetail(IConsultVA rec)
	    {
		    if (rec == null)
		    {
			    logNullItem("ConsultsVA");
		    }
		    else
		    {
			    IPatientDataSourceDao detailDao = getDetailDao(rec, "ConsultsVA");
			    if (detailDao == null)
			    {
				    rec.Text = "site code '" + rec.SiteId + "' not found";
			    }
			    else if (detailDao is IPatientDetailDao)
			    {
				    try
				    {
					    ((IPatientDetailDao)detailDao).setConsultDetail(rec);
				    }
				    catch (Exception exception)
				    {
					    logDetailDaoError(detailDao, rec, "ConsultsVA", exception);
					    rec.Text = exception.Message;
				    }
			    }
		    }
	    }

        /// <summary>
        /// Asks only DAOs that implement IConsultQueryable, whatever their protocol.
        /// </summary>
        protected virtual object GetConsults(IPatient pt, ITimeInterval time, int maxRex, IPatientDataSourceDao dao)
	    {
		    if (dao is IConsultQueryable)
		    {
			    return ((IConsultQueryable)dao).getConsults(pt, time, maxRex);
		    }
		    return null;
	    }

	    public virtual void setConsults(IPatient patient, ITimeInterval interval, int recLimit)
	    {
		    patient.Consults = GetRecordsWithDelegate("consults", patient, interval, recLimit, new GetDomainData(GetConsults));
	    }

        /// <summary>
        /// Passes the user stored by validateData along with the patient and interval; the record
        /// limit is not used.
        /// </summary>
        protected virtual object GetConsultsVa(IPatient pt, ITimeInterval time, int maxRex, IPatientDataSourceDao dao)
	    {
		    return dao.getConsultsVA(user, pt, time);
	    }

	    public virtual void setConsultsVA(IPatient patient, ITimeInterval interval)
	    {
		    patient.ConsultsVA = GetRecordsWithDelegate("ConsultsVA", patient, interval, -1, new GetDomainData(GetConsultsVa));
	    }

	    public virtual void setCrisisNotes(IPatient patient, ITimeInterval t)
	    {
		    patient.CrisisNotes = toTextRecordArray(getRecords("getCrisisNoteMDO", t));
	    }

        /// <summary>
        /// Reads time.DateOffset. setCumulativeLabReports checks the interval first, so time is
        /// non-null here.
        /// </summary>
        protected virtual object GetCumLabReports(IPatient pt, ITimeInterval time, int maxRex, IPatientDataSourceDao dao)
	    {
		    if (StringUtils.equalsNullSafeIgnoreCase(dao.Protocol, "VISTA"))
		    {
			    return ((IVistaDataSourceDao)dao).getCumulativeReport(time.DateOffset);
		    }
		    return null;
	    }

	    public virtual void setCumulativeLabReports(IPatient patient, ITimeInterval interval)
	    {
		    assertIsOffsetDateRange(interval);
		    patient.CumulativeLabReports = toTextRecordArray(GetRecordsWithDelegate("cumulativeLabReports", patient, interval, -1, new GetDomainData(GetCumLabReports)));
	    }
		
        /// <summary>
        /// Uses each DAO's LocalPatientId rather than the patient object.
        /// </summary>
        protected virtual object GetCurrentOrders(IPatient pt, ITimeInterval time, int maxRex, IPatientDataSourceDao dao)
	    {
			return dao.getCurrentOrderMDOs(dao.LocalPatientId, time, maxRex);
	    }

	    public virtual void setCurrentOrders(IPatient patient, ITimeInterval t, int maxRecs)
	    {
		    patient.CurrentOrders = GetRecordsWithDelegate("currentOrders", patient, t, maxRecs, new GetDomainData(GetCurrentOrders));
	    }

	    public virtual void setCytology(IPatient patient, ITimeInterval t)
	    {
		    patient.Cytology = getRecords("getCytologyMDOs", t);
	    }

	    public virtual void setCytopathologyRpts(IPatient patient)
	    {
		    patient.CytopathologyRpts = toTextRecordArray(getRecords("getCytopathologyMDO", null));
	    }

	    public virtual void setDailyOrderSummaries(IPatient patient)
	    {
		    patient.DailyOrderSummaries = toTextRecordArray(getRecords("getDailyOrderSummaryMDO", null));
	    }

        /// <summary>
        /// Prepares the DAO map for one patient. It validates the data, fetches remote data,
        /// gathers the remote sites plus a CDS site, and then builds the DAOs. For example, three
        /// remote facilities plus CDS found in the site table give four sites, with CDS last, and
        /// siteCount 5. Any exception is stored, logged and rethrown.
        /// </summary>
        public virtual void setDAOs(IMultiSiteData data)
        {
            try
            {
                // Clears the cached site list before the map changes, so getSiteList cannot return
                // names of a previous patient's sites.
                siteListString = null;
                // validateData also stores user, so user is set even if a later step fails.
                validateData(data);
                ISite[] remoteSites = null;
                // Null remote data leaves remoteSites null, so only CDS and the lookup DAO can
                // take part.
                IRemoteData remoteData = data.RemoteDataProvider.getRemoteData(data.User, data.Patient);
                if (remoteData != null)
                {
                    remoteSites = getSiteArrayFromFacilities(remoteData.Sites);
                    data.Patient.RemoteData = remoteData;
                }
                ISite cdsSite = null;
                // The CDS site is requested only when the patient id is non-empty, and getSite may
                // still return null.
                if (!((data.Patient.Id == null) || data.Patient.Id.Equals("")))
                {
                    cdsSite = getSiteTable().getSite("CDS");
                }
                int count = 0;
                if (remoteSites != null)
                {
                    count = remoteSites.Length;
                }
                if (cdsSite != null)
                {
                    count++;
                }
                ISite[] sites = null;
                if (count != 0)
                {
                    sites = new Site[count];
                    if (remoteSites != null)
                    {
                        for (int i = 0; i < remoteSites.Length; i++)
                        {
                            sites[i] = remoteSites[i];
                        }
                    }
                    if (cdsSite != null)
                    {
                        // CDS takes the last slot, after all remote sites.
                        sites[sites.Length - 1] = cdsSite;
                    }
                }
                if (sites != null)
                {
                    // The extra one counts the lookup DAO that setMultiSiteData always adds to
                    // daos.
                    siteCount = sites.Length + 1;
                }
                else
                {
                    siteCount = 1;
                }
                // The running flag brackets DAO creation. The finally block clears it on every
                // path, while the done flag is set only after success.
                setDaoSetupRunning(true);
                setMultiSiteData(data, sites, data.DaoFactory, remoteData);
                lookupDao = data.LookupDao;
                setDaoSetupDone(true);
            }
            catch (Exception exception)
            {
                // Keeps the exception for SetupException; the bare rethrow keeps the original
                // stack trace.
                setupException = exception;
                logger.Error(exception);
                throw;
            }
            finally
            {
                setDaoSetupRunning(false);
            }
        }

	    protected virtual void setDaoSetupDone(bool setupDone)
	    {
		    lock (setupSem)
		    {
			    daoSetupDone = setupDone;
		    }
	    }

	    protected virtual void setDaoSetupRunning(bool setupRunning)
	    {
		    lock (setupSem)
		    {
			    daoSetupRunning = setupRunning;
		    }
	    }

	    /// <summary>
	    /// Patient with a null interval selects getDeceasedDate(IPatient).
	    /// </summary>
	    public virtual void setDeceasedDates(IPatient patient)
	    {
		    patient.DeceasedDates = toTextRecordArray(getRecords("getDeceasedDate", patient, null));
	    }

	    /// <summary>
	    /// Keeps IDemographicsRpt entries and copies each error row's fields into a new
	    /// DemographicsRpt marked as an error entry. Any other entry is dropped. Since getRecords
	    /// returns a list, the result is an array, empty when nothing was kept.
	    /// </summary>
	    public virtual void setDemographicsRpts(IPatient patient)
	    {
		    IList records = getRecords("getDemographicsRptMDOs", null);
		    IDemographicsRpt[] rptArray = null;
		    if (records != null)
		    {
			    IList<IDemographicsRpt> list = new List<IDemographicsRpt>(records.Count+1);
			    for (int i = 0; i < records.Count; i++)
			    {
				    IDemographicsRpt item = null;
				    if (records[i] is IDemographicsRpt)
				    {
					    item = (IDemographicsRpt)records[i];
				    }
				    else if (records[i] is IMdoRow)
				    {
					    IMdoRow row = (IMdoRow)records[i];
					    if (row.IsErrorEntry)
					    {
						    DemographicsRpt rpt2 = new DemographicsRpt();
						    rpt2.Annotation = row.Annotation;
						    rpt2.Facility = row.Facility;
						    rpt2.Id = row.Id;
						    rpt2.IsErrorEntry = true;
						    rpt2.Protocol = row.Protocol;
						    rpt2.RowId = row.RowId;
						    rpt2.SiteId = row.SiteId;
						    item = rpt2;
					    }
				    }
				    if (item != null)
				    {
					    list.Add(item);
				    }
			    }
			    rptArray = new IDemographicsRpt[list.Count];
			    for (int j = 0; j < list.Count; j++)
			    {
				    rptArray[j] = (IDemographicsRpt)list[j];
			    }
		    }
		    patient.DemographicsRpts = rptArray;
	    }

	    public virtual void setDieteticProfiles(IPatient patient)
	    {
		    patient.DieteticProfiles = toTextRecordArray(getRecords("getDieteticProfileMDO", null));
	    }

	    public virtual void setDietRpts(IPatient patient, ITimeInterval t)
	    {
		    // Raw list stored, error rows included.
		    patient.DietRpts = getRecords("getDietRptMDOs", t);
	    }

	    public virtual void setDisabilityRpts(IPatient patient, ITimeInterval t)
	    {
		    patient.DisabilityRpts = toTextRecordArray(getRecords("getDisabilityRptMDO", t));
	    }

	    public virtual void setDischargeDxs(IPatient patient, ITimeInterval t)
	    {
		    patient.DischargeDxs = toTextRecordArray(getRecords("getDischargeDxMDO", t));
	    }

	    public virtual void setDischarges(IPatient patient, ITimeInterval t)
	    {
		    patient.Discharges = toTextRecordArray(getRecords("getDischargeMDO", t));
	    }

        protected virtual object GetDischSums(IPatient pt, ITimeInterval time, int maxRex, IPatientDataSourceDao dao)
	    {
		    // Passes the stored user, patient and interval to every DAO.
		    return dao.getDischSum(user, pt, time);
	    }

	    public virtual void setDischSums(IPatient patient, ITimeInterval t)
	    {
		    patient.DischSums = GetRecordsWithDelegate("DischSums", patient, t, -1, new GetDomainData(GetDischSums));
	    }

	    public virtual void setEducationRpts(IPatient patient, ITimeInterval t)
	    {
		    patient.EducationRpts = toTextRecordArray(getRecords("getEducationRptMDO", t));
	    }

        protected virtual object GetElectronMicroRpts(IPatient pt, ITimeInterval time, int maxRex, IPatientDataSourceDao dao)
	    {
		    // Uses each DAO's local patient id with the interval; the patient object is not passed
		    // on.
		    return dao.getElectronMicroscopyMDO(dao.LocalPatientId, time);
	    }

	    public virtual void setElectronMicroscopyRpts(IPatient patient, ITimeInterval t)
	    {
		    patient.ElectronMicroscopyRpts = GetRecordsWithDelegate("elecMicro", patient, t, -1, new GetDomainData(GetElectronMicroRpts));
	    }

	    public virtual void setExpandedAdts(IPatient patient, ITimeInterval t)
	    {
		    patient.ExpandedAdts = toTextRecordArray(getRecords("getExpandedAdtMDO", t));
	    }

        protected virtual object GetFamilyHistories(IPatient pt, ITimeInterval time, int maxRex, IPatientDataSourceDao dao)
	    {
		    // Bundles the user, patient, interval and limit into a ReportRequest for every DAO.
		    return dao.getFamilyHistories(new ReportRequest(user, pt, time, maxRex));
	    }

	    public virtual void setFamilyHistory(IPatient patient, ITimeInterval interval)
	    {
		    // Always passes 10000 as the record limit.
		    patient.FamilyHistory = GetRecordsWithDelegate("familyHistory", patient, interval, 10000, new GetDomainData(GetFamilyHistories));
	    }

	    public virtual void setFullCaptionedMedicineRpts(IPatient patient, ITimeInterval t)
	    {
		    patient.FullCaptionedMedicineRpts = toTextRecordArray(getRecords("getFullCaptionedMedicineRptMDO", t));
	    }

	    public virtual void setFullMedicineRpts(IPatient patient, ITimeInterval t)
	    {
		    patient.FullMedicineRpts = toTextRecordArray(getRecords("getFullMedicineRptMDO", t));
	    }

	    public virtual void setFutureClinicVisits(IPatient patient, ITimeInterval t)
	    {
		    patient.FutureClinicVisits = toTextRecordArray(getRecords("getFutureClinicVisitMDO", t));
	    }

	    public virtual void setGafScoreRpts(IPatient patient, ITimeInterval t)
	    {
		    patient.GafScoreRpts = toTextRecordArray(getRecords("getGafScoreRptMDO", t));
	    }

	    public virtual void setGenericDieteticRpts(IPatient patient, ITimeInterval t)
	    {
		    patient.GenericDieteticRpts = toTextRecordArray(getRecords("getGenericDieteticRptMDO", t));
	    }

	    public virtual void setHealthFactorRpts(IPatient patient, ITimeInterval t)
	    {
		    patient.HealthFactorRpts = toTextRecordArray(getRecords("getHealthFactorRptMDO", t));
	    }

	    public virtual void setIcdProx(IPatient patient, ITimeInterval t)
	    {
		    patient.IcdProx = getRecords("getIcdProcMDOs", t);
	    }

	    public virtual void setIcdSurgeries(IPatient patient, ITimeInterval t)
	    {
		    patient.IcdSurgeries = getRecords("getIcdSurgeryMDOs", t);
	    }

        protected virtual object GetImagingReports(IPatient pt, ITimeInterval time, int maxRex, IPatientDataSourceDao dao)
	    {
		    if (StringUtils.equalsNullSafeIgnoreCase(dao.Protocol, "VISTA"))
		    {
			    // Parses raw vista imaging lines with ParseHelper; a null record array adds
			    // nothing.
			    string[] imagingReportRecords = ((IVistaDataSourceDao)dao).getImagingReportRecords();
			    if (imagingReportRecords != null)
			    {
				    return ParseHelper.toImagingReports(imagingReportRecords, dao.Protocol);
			    }
		    }
		    return null;
	    }

	    public virtual void setImagingReports(IPatient patient)
	    {
		    patient.ImagingReports = GetRecordsWithDelegate("imagingReports", patient, null, -1, new GetDomainData(GetImagingReports));
	    }

	    public virtual void setImmunizationRpts(IPatient patient, ITimeInterval t)
	    {
		    patient.ImmunizationRpts = toTextRecordArray(getRecords("getImmunizationRptMDO", t));
	    }

	    public virtual void setInsuranceRpts(IPatient patient)
	    {
		    patient.InsuranceRpts = getRecords("getInsuranceRptMDOs", null);
	    }

	    public virtual void setLabOrders(IPatient patient, ITimeInterval t)
	    {
		    patient.LabOrders = getRecords("getLabOrderMDOs", t);
	    }

        protected virtual object GetLabStatusSummaries(IPatient patient, ITimeInterval time, int maxRex, IPatientDataSourceDao dao)
	    {
		    if (StringUtils.equalsNullSafeIgnoreCase(dao.Protocol, "VISTA"))
		    {
			    return ((IVistaDataSourceDao)dao).getLabStatusSummary(time.DateOffset);
		    }
		    return null;
	    }

	    public virtual void setLabStatusSummaries(IPatient patient, ITimeInterval interval)
	    {
		    // Checks that the interval is an offset interval because GetLabStatusSummaries reads
		    // its DateOffset.
		    assertIsOffsetDateRange(interval);
		    patient.LabStatusSummaries = toTextRecordArray(GetRecordsWithDelegate("labStatusSummaries", patient, interval, -1, new GetDomainData(GetLabStatusSummaries)));
	    }

        protected virtual object GetLabTestSummaries(IPatient patient, ITimeInterval time, int maxRex, IPatientDataSourceDao dao)
	    {
		    if (StringUtils.equalsNullSafeIgnoreCase(dao.Protocol, "VISTA"))
		    {
			    return ((IVistaDataSourceDao)dao).getLabTestSummary(time.DateOffset);
		    }
		    return null;
	    }

	    public virtual void setLabTestSummaries(IPatient patient, ITimeInterval interval)
	    {
		    // Same offset check as the other summary reports.
		    assertIsOffsetDateRange(interval);
		    patient.LabTestSummaries = toTextRecordArray(GetRecordsWithDelegate("labTestSummaries", patient, interval, -1, new GetDomainData(GetLabTestSummaries)));
	    }

	    public virtual void setLatestEducationRpts(IPatient patient, ITimeInterval t)
	    {
		    patient.LatestEducationRpts = toTextRecordArray(getRecords("getLatestEducationRptMDO", t));
	    }

	    public virtual void setLatestExamRpts(IPatient patient, ITimeInterval t)
	    {
		    patient.LatestExamRpts = toTextRecordArray(getRecords("getLatestExamRptMDO", t));
	    }

	    public virtual void setMedAdminHxs(IPatient patient, ITimeInterval t)
	    {
		    patient.MedAdminHxs = toTextRecordArray(getRecords("getMedAdminHxMDO", t));
	    }

	    public virtual void setMedAdminLogs(IPatient patient, ITimeInterval t)
	    {
		    patient.MedAdminLogs = toTextRecordArray(getRecords("getMedAdminLogMDO", t));
	    }

	    public virtual void setMedProcReports(IPatient patient, ITimeInterval t)
	    {
		    // Patient-based overload with an interval: getMedProcReportMDOs(IPatient,
		    // ITimeInterval).
		    patient.MedProcReports = getRecords("getMedProcReportMDOs", patient, t);
	    }

        protected virtual object GetMedications(IPatient pt, ITimeInterval time, int maxRex, IPatientDataSourceDao dao)
	    {
		    if (StringUtils.equalsNullSafeIgnoreCase(dao.Protocol, "VISTA"))
		    {
			    return ((IVistaDataSourceDao)dao).getMedicationMDOs();
		    }
		    return null;
	    }

	    public virtual void setMeds(IPatient patient)
	    {
			patient.Meds = GetRecordsWithDelegate("medications", patient, null, -1, new GetDomainData(GetMedications));
	    }

	    public virtual void setMicrobiology(IPatient patient, ITimeInterval t)
	    {
		    patient.Microbiology = getRecords("getMicrobiologyMDOs", t);
	    }

        protected virtual object GetMicroSummaries(IPatient pt, ITimeInterval time, int maxRex, IPatientDataSourceDao dao)
	    {
		    if (StringUtils.equalsNullSafeIgnoreCase(dao.Protocol, "VISTA"))
		    {
			    // Reads time.DateOffset, so setMicrobiologySummaries checks the interval first.
			    return ((IVistaDataSourceDao)dao).getMicrobiologySummary(time.DateOffset);
		    }
		    return null;
	    }

	    public virtual void setMicrobiologySummaries(IPatient patient, ITimeInterval interval)
	    {
		    assertIsOffsetDateRange(interval);
		    patient.MicrobiologySummaries = toTextRecordArray(GetRecordsWithDelegate("microSummaries", patient, interval, -1, new GetDomainData(GetMicroSummaries)));
	    }

		/// <summary>
		/// Rebuilds daos from scratch, adding the lookup DAO first under its own site id. Each
		/// remote site is accepted only when it is in the site table, the factory returns a DAO,
		/// and that DAO reports a non-empty local patient id; otherwise it becomes an
		/// ExceptionSite. A site id that is already in the map, such as the lookup site listed
		/// again, makes SortedList.Add throw. The catch then disconnects that DAO and records the
		/// site as an exception site.
		/// </summary>
		protected virtual void setMultiSiteData(IMultiSiteData data, ISite[] remoteSites, IDaoFactory daoFactory, IRemoteData remoteData)
	    {
			daos = new SortedList();
		    IList list = new ArrayList();
		    daos.Add(data.LookupDao.Site.Id, data.LookupDao);
			if (remoteSites != null)
			{
				IBaseCdsDao cDao = null;
				for (int i = 0; i < remoteSites.Length; i++)
				{
					ISite site = remoteSites[i];
					IPatientDataSourceDao siteDao = null;
					try
					{
						if (getSiteTable().getSite(site.Id) == null)
						{
							list.Add(new ExceptionSite(remoteSites[i], new Exception("Site not in site table: " + remoteSites[i].Id), maybeGetLastSeenDate(remoteSites[i], remoteData)));
						}
						else
						{
							// Uses the site table's entry, not the one passed in, so the DAO is
							// built from the table's site data.
							site = getSiteTable().getSite(site.Id);
							siteDao = daoFactory.getPatientDataDao(data.User, site, data.Patient);

							if (siteDao == null)
							{
								Exception e = new Exception("data access object could not be created for given site: " + site.Id);
								getLocalLogger().Error("No DAO for site '" + site.Id + "'", e);
								list.Add(new ExceptionSite(site, e, maybeGetLastSeenDate(site, remoteData)));
							}
							else if ((siteDao.LocalPatientId == null) || "".Equals(siteDao.LocalPatientId))
							{
								Exception notRecognized = new Exception("Remote system did not recognize MPI patient ID");
								getLocalLogger().Error("Getting local ID from MPI ID failed (Site " + site.Name + ")", notRecognized);
								list.Add(new ExceptionSite(site, notRecognized, maybeGetLastSeenDate(site, remoteData)));
								// The DAO was created and connected for nothing, so it is
								// disconnected before being dropped.
								siteDao.disconnect();
							}
							else
							{
								daos.Add(site.Id, siteDao);
								// Keeps the first DAO that implements IInstitutionRefDao, unless
								// the lookup DAO replaces it after the loop.
								if ((instRefDao == null) && (siteDao is IInstitutionRefDao))
								{
									instRefDao = (IInstitutionRefDao)siteDao;
								}
								// If several CDS DAOs exist, the last one wins; it receives the
								// institution reference DAO after the loop.
								if (siteDao is IBaseCdsDao)
								{
									cDao = (IBaseCdsDao)siteDao;
								}
							}
						}
					}
					catch (Exception setupError)
					{
						string message = site.Id + " had an unexpected error setting up visitor user:" + data.User.PrimaryName + " pt#" + data.Patient.Id;
						// The root cause replaces the caught exception, so both the log and the
						// ExceptionSite show the innermost error.
						setupError = getRootException(setupError);
						getLocalLogger().Error(message, setupError);
						if (siteDao != null)
						{
							siteDao.disconnect();
						}
						list.Add(new ExceptionSite(site, setupError, maybeGetLastSeenDate(site, remoteData)));
					}
				}
				// The lookup DAO takes priority as the institution reference source whenever it
				// implements the interface.
				if (data.LookupDao is IInstitutionRefDao)
				{
					instRefDao = (IInstitutionRefDao)data.LookupDao;
				}
				if (cDao != null)
				{
					cDao.InstitutionRefDao = instRefDao;
				}
				// exceptionSites is replaced only when something failed.
				if (list.Count != 0)
				{
					exceptionSites = new ExceptionSite[list.Count];
					for (int j = 0; j < list.Count; j++)
					{
						exceptionSites[j] = (ExceptionSite)list[j];
					}
				}
			}
               			    
	    }

	    /// <summary>
	    /// Only DAOs that implement INhinDao can fill the text. Otherwise the report gets an error
	    /// text, is flagged errored out, and the failure is logged.
	    /// </summary>
	    public virtual void setNhinReportDetail(IPatient patient, IReport report)
	    {
		    IPatientDataSourceDao dao = getDAO(report.SiteId);
			if (!(dao is INhinDao))
		    {
				logger.Error("dao object not found for:" + report);
			    report.Text = "ERROR: dao object not found";
			    report.IsDetailErroredOut = true;
			    return;
		    }
			((INhinDao)dao).setReportText(new ReportRequest(user, report.SiteId, patient, "NwhinReports", report.Id), report);
	    }

        protected virtual object GetNwhinReports(IPatient pt, ITimeInterval time, int maxRex, IPatientDataSourceDao dao)
	    {
			if (dao is INhinDao)
			{
				// Asks only DAOs that implement INhinDao, passing a request tagged "NwhinReports".
				return ((INhinDao)dao).getNwhinReports(new ReportRequest(user, "NwhinReports", pt, time));
		    }
		    return null;
	    }

	    public virtual void setNwhinReports(IPatient patient, ITimeInterval interval)
	    {
		    IList list = GetRecordsWithDelegate("NwhinReports", patient, interval, -1, new GetDomainData(GetNwhinReports));
		    // Wraps the merged list with the interval's parameters instead of storing the bare
		    // list.
		    patient.NwhinReports = new MdoQueryListResults(new PropertyParameters(interval), list);
	    }

	    public virtual void setNutritionalAssessments(IPatient patient, ITimeInterval t)
	    {
		    patient.NutritionalAssessments = getRecords("getNutritionalAssessmentMDOs", t);
	    }

	    public virtual void setNutritionalStatuses(IPatient patient, ITimeInterval t)
	    {
		    patient.NutritionalStatuses = getRecords("getNutritionalStatusMDOs", t);
	    }

	    public virtual void setOpEncounters(IPatient patient, ITimeInterval t)
	    {
		    patient.OpEncounters = toTextRecordArray(getRecords("getOpEncounterMDO", t));
	    }

	    /// <summary>
	    /// Same flow as setRxopDetailText, for current orders.
	    /// </summary>
	    public virtual void setOrderDetail(ICurrentOrder rec)
	    {
			string propName = "currentOrder";

		    if (rec == null)
		    {
				logNullItem(propName);
		    }
		    else
		    {
			    IPatientDataSourceDao detailDao = getDetailDao(rec, propName);
			    if (detailDao == null)
			    {
				    rec.Text = "site code '" + rec.SiteId + "' not found";
			    }
			    else if (detailDao is IPatientDetailDao)
			    {
				    try
				    {
					    ((IPatientDetailDao)detailDao).setOrderDetail(rec);
				    }
				    catch (Exception exception)
				    {
						logDetailDaoError(detailDao, rec, propName, exception);
					    rec.Text = exception.Message;
				    }
			    }
		    }
	    }

	    public virtual void setOrderSummaries(IPatient patient, ITimeInterval t)
	    {
		    patient.OrderSummaries = toTextRecordArray(getRecords("getOrderSummaryMDO", t));
	    }

        protected virtual object GetOtherHists(IPatient patient, ITimeInterval interval, int maxRex, IPatientDataSourceDao dao)
	    {
		    return dao.getOtherHistories(new ReportRequest(user, patient, interval, maxRex));
	    }

	    public virtual void setOtherHistory(IPatient patient, ITimeInterval interval)
	    {
		    // Always passes 10000 as the record limit.
		    patient.OtherHistory = GetRecordsWithDelegate("otherHistory", patient, interval, 10000, new GetDomainData(GetOtherHists));
	    }

	    public virtual void setOtherMeds(IPatient patient, ITimeInterval interval)
	    {
		    patient.OtherMeds = getRecords("getOtherMeds", interval);
	    }

	    public virtual void setOutpatientDxRpts(IPatient patient, ITimeInterval t)
	    {
		    patient.OutpatientDxRpts = toTextRecordArray(getRecords("getOutpatientDxRptMDO", t));
	    }

	    public virtual void setPastClinicVisits(IPatient patient, ITimeInterval t)
	    {
		    patient.PastClinicVisits = toTextRecordArray(getRecords("getPastClinicVisitMDO", t));
	    }

        protected virtual object GetPtPages(IPatient pt, ITimeInterval time, int maxRex, IPatientDataSourceDao dao)
	    {
		    // Asks only VISTA-protocol DAOs for the patient page.
		    if (StringUtils.equalsNullSafeIgnoreCase(dao.Protocol, "VISTA"))
		    {
			    return dao.getPatientPage();
		    }
		    return null;
	    }

	    public virtual void setPatientPages(IPatient patient)
	    {
		    patient.PatientPages = toTextRecordArray(GetRecordsWithDelegate("patientPages", patient, null, -1, new GetDomainData(GetPtPages)));
	    }

	    public virtual void setPatientProblems(IPatient patient, ITimeInterval t)
	    {
		    patient.PatientProblems = getRecords("getPatientProblemMDOs", patient, t);
	    }

        protected virtual object GetPcp(IPatient patient, ITimeInterval time, int maxRex, IPatientDataSourceDao dao)
	    {
		    if (StringUtils.equalsNullSafeIgnoreCase(dao.Protocol, "VISTA"))
		    {
			    // Converts raw vista lines with VistaDataSourceDAO.toPcp; a null array adds
			    // nothing.
			    string[] pcpRecords = ((IVistaDataSourceDao)dao).getPcpRecords();
			    if (pcpRecords != null)
			    {
				    return VistaDataSourceDAO.toPcp(pcpRecords);
			    }
		    }
		    return null;
	    }

	    public virtual void setPcp(IPatient patient)
	    {
		    patient.Pcp = GetRecordsWithDelegate("pcp", patient, null, -1, new GetDomainData(GetPcp));
	    }

	    protected virtual object GetProgressNotes(IPatient pt, ITimeInterval time, int maxRex, IPatientDataSourceDao dao)
	    {
		    return dao.getProgressNotes(new ReportRequest(user, "ProgressNotes", pt, time, maxRex));
	    }

	    public virtual void setProgressNotes(IPatient patient, ITimeInterval t, int n)
	    {
		    // The caller's n becomes the record limit inside the ReportRequest.
		    patient.ProgressNotes = GetRecordsWithDelegate("ProgressNotes", patient, t, n, new GetDomainData(GetProgressNotes));
	    }

	    public virtual void setProvidedTxRpts(IPatient patient, ITimeInterval t)
	    {
		    patient.ProvidedTxRpts = toTextRecordArray(getRecords("getProvidedTxRptMDO", t));
	    }

        protected virtual object GetQuestionnaires(IPatient pt, ITimeInterval time, int maxRex, IPatientDataSourceDao dao)
	    {
		    return dao.getQuestionnaires(new ReportRequest(user, pt, time, maxRex));
	    }

	    public virtual void setQuestionnaires(IPatient patient, ITimeInterval interval)
	    {
		    // Always passes 10000 as the record limit.
		    patient.Questionnaires = GetRecordsWithDelegate("questionnaires", patient, interval, 10000, new GetDomainData(GetQuestionnaires));
	    }

        protected virtual object GetRadiologyReports(IPatient pt, ITimeInterval time, int maxRex, IPatientDataSourceDao dao)
	    {
		    return dao.getRadiologyReports(user, pt, time);
	    }

	    public virtual void setRadiologyReports(IPatient patient, ITimeInterval t)
	    {
		    patient.RadiologyReports = GetRecordsWithDelegate("RadiologyReports", patient, t, -1, new GetDomainData(GetRadiologyReports));
	    }

	    /// <summary>
	    /// Fetches record flags site by site into the patient, all timed on the one callTimer. The
	    /// finally block makes sure the iterator is disposed even when a site throws, and that
	    /// exception still propagates.
	    /// </summary>
	    public virtual void setRecordFlags(IPatient patient)
	    {
		    setupTimer("recordFlags (all)");
		    IDaoIterator daoIterator = getDaoIterator();
		    try
		    {
			    while (daoIterator.moveNext())
			    {
				    setRecordFlags(patient, daoIterator.Current.Site.Id, callTimer);
			    }
		    }
		    finally
		    {
			    disposeIterator(daoIterator);
		    }
		    if (logger.IsDebugEnabled)
		    {
			    logger.Debug(callTimer);
		    }
	    }

	    /// <summary>
	    /// Uses a fresh timer for one site, because the three-argument overload needs a non-null
	    /// watch.
	    /// </summary>
	    public virtual void setRecordFlags(IPatient patient, string siteId)
	    {
		    setupTimer("recordFlags (one)");
		    setRecordFlags(patient, siteId, callTimer);
	    }

	    /// <summary>
	    /// Acts only when the site's DAO implements IRecordFlagAware. A null flag list is passed on
	    /// to the patient as a null array for that site. The watch segment is closed in finally, so
	    /// a failure still ends the timing before propagating.
	    /// </summary>
	    protected virtual void setRecordFlags(IPatient patient, string siteId, StopWatch watch)
	    {
		    IPatientDataSourceDao dao = getDAO(siteId);
		    if (dao is IRecordFlagAware)
		    {
			    IRecordFlagAware aware = (IRecordFlagAware)dao;
			    try
			    {
				    watch.start(siteId);
				    IList list = aware.getRecordFlags();
				    IRecordFlag[] flagArray = null;
				    if (list != null)
				    {
					    flagArray = new IRecordFlag[list.Count];
					    for (int i = 0; i < list.Count; i++)
					    {
						    flagArray[i] = (IRecordFlag)list[i];
					    }
				    }
				    patient.setRecordFlags(flagArray, siteId);
			    }
			    finally
			    {
				    watch.stop();
			    }
			    if (logger.IsDebugEnabled)
			    {
				    logger.Debug(callTimer);
			    }
		    }
	    }

	    public virtual void setRxop(IPatient patient, ITimeInterval t)
	    {
		    // Patient-based overload, so each DAO receives the patient object rather than a local
		    // id.
		    patient.Rxop = getRecords("getRxopMDOs", patient, t);
	    }

	    /// <summary>
	    /// Same flow as setAllergyDetailText, for outpatient prescription records.
	    /// </summary>
	    public virtual void setRxopDetailText(IRxop rxRec)
	    {
		    string propName = "rxop";
		    if (rxRec == null)
		    {
			    logNullItem(propName);
		    }
		    else
		    {
			    IPatientDataSourceDao detailDao = getDetailDao(rxRec, propName);
			    if (detailDao == null)
			    {
					rxRec.Text = "site code '" + rxRec.SiteId + "' not found";
				    return;
			    }
			    if (detailDao is IPatientDetailDao)
			    {
				    try
				    {
						    ((IPatientDetailDao)detailDao).setRxopDetailText(rxRec);
				    }
				    catch (Exception exception)
				    {
					    logDetailDaoError(detailDao, rxRec, propName, exception);
					    rxRec.Text = exception.Message;
				    }
			    }
		    }
	    }

	    public virtual void setRxProfiles(IPatient patient)
	    {
		    patient.RxProfiles = toTextRecordArray(getRecords("getOutpatientRxProfileMDO", null));
	    }

	    /// <summary>
	    /// Keeps IPatientSensitivity entries and turns each error row into a PatientSensitivity
	    /// flagged as an error, with message "ERROR" and the row's site id. Other entries are
	    /// dropped.
	    /// </summary>
	    public virtual void setSensitivityRecords(IPatient patient)
	    {
		    IList records = getRecords("getSensitivity", patient, null);
		    IPatientSensitivity[] sensArray = null;
		    IList<IPatientSensitivity> list = new List<IPatientSensitivity>(records.Count+1);
		    for (int i = 0; i < records.Count; i++)
		    {
			    IPatientSensitivity item = null;
			    if (records[i] is IPatientSensitivity)
			    {
				    item = (IPatientSensitivity)records[i];
			    }
			    else if (records[i] is IMdoRow)
			    {
				    IMdoRow row = (IMdoRow)records[i];
				    if (row.IsErrorEntry)
				    {
					    PatientSensitivity sensitivity2 = new PatientSensitivity();
					    sensitivity2.IsErrorEntry = true;
					    sensitivity2.Message = "ERROR";
					    sensitivity2.SiteId = row.SiteId;
					    item = sensitivity2;
				    }
			    }
			    if (item != null)
			    {
				    list.Add(item);
			    }
		    }
		    sensArray = new IPatientSensitivity[list.Count];
		    for (int j = 0; j < list.Count; j++)
		    {
			    sensArray[j] = (IPatientSensitivity)list[j];
		    }
		    patient.SensitivityRecords = sensArray;
	    }

	    /// <summary>
	    /// Only stores the set.
	    /// </summary>
	    public virtual void setSiteIdFilterSet(Set siteIdSet)
	    {
		    siteIdFilterSet = siteIdSet;
	    }

	    public virtual void setSkinTestRpts(IPatient patient, ITimeInterval t)
	    {
		    patient.SkinTestRpts = toTextRecordArray(getRecords("getSkinTestRptMDO", t));
	    }

        protected virtual object GetSocialHist(IPatient pt, ITimeInterval time, int maxRex, IPatientDataSourceDao dao)
	    {
		    // Bundles the user, patient, interval and limit into a ReportRequest.
		    return dao.getSocialHistories(new ReportRequest(user, pt, time, maxRex));
	    }

	    public virtual void setSocialHistory(IPatient patient, ITimeInterval interval)
	    {
			patient.SocialHistory = GetRecordsWithDelegate("socialHistory", patient, interval, 10000, new GetDomainData(GetSocialHist));
	    }

	    public virtual void setSuppFeedings(IPatient patient, ITimeInterval t)
	    {
		    patient.SuppFeedings = getRecords("getSuppFeedingMDOs", t);
	    }

        protected virtual object GetSurgeryReports(IPatient pt, ITimeInterval time, int maxRex, IPatientDataSourceDao dao)
	    {
		    // Passes the user and patient; interval and limit are not used.
		    return dao.getSurgeryReports(user, pt);
	    }

	    public virtual void setSurgeryReports(IPatient patient)
	    {
		    patient.SurgeryReports = GetRecordsWithDelegate("SurgeryReports", patient, null, -1, new GetDomainData(GetSurgeryReports));
	    }

        protected virtual object GetSurgicalPaths(IPatient pt, ITimeInterval time, int maxRex, IPatientDataSourceDao dao)
	    {
		    // Passes the user, patient and interval to every DAO.
		    return dao.getSurgicalPathology(user, pt, time);
	    }

	    public virtual void setSurgicalPathology(IPatient patient, ITimeInterval t)
	    {
		    patient.SurgicalPathology = GetRecordsWithDelegate("SurgicalPathology", patient, t, -1, new GetDomainData(GetSurgicalPaths));
	    }

	    public virtual void setSurgicalPathologyRpts(IPatient patient)
	    {
		    // Null interval selects the getSurgicalPathologyRpt(string) overload.
		    patient.SurgicalPathologyRpts = toTextRecordArray(getRecords("getSurgicalPathologyRpt", null));
	    }

        protected virtual object GetTeamRpts(IPatient pt, ITimeInterval time, int maxRex, IPatientDataSourceDao dao)
	    {
		    // Asks only VISTA-protocol DAOs for the team report.
		    if (StringUtils.equalsNullSafeIgnoreCase(dao.Protocol, "VISTA"))
		    {
			    return dao.getTeamRpt();
		    }
		    return null;
	    }

	    public virtual void setTeamRpts(IPatient patient)
	    {
		    patient.TeamRpts = toTextRecordArray(GetRecordsWithDelegate("teamRpts", patient, null, -1, new GetDomainData(GetTeamRpts)));
	    }

	    public virtual void setTransfers(IPatient patient, ITimeInterval t)
	    {
		    patient.Transfers = toTextRecordArray(getRecords("getTransferMDO", t));
	    }

		/// <summary>
		/// The map is replaced as a whole, and getRecords and GetRecordsWithDelegate read the new
		/// one on their next call.
		/// </summary>
		public virtual IDictionary TransformerFilterMap
	    {
		    get
		    {
			    return transAndFilterMap;
		    }
		    set
		    {
			    transAndFilterMap = value;
		    }
	    }

	    public virtual void setTreatingSpecialties(IPatient patient, ITimeInterval t)
	    {
		    patient.TreatingSpecialties = toTextRecordArray(getRecords("getTreatingSpecialtyMDO", t));
	    }

	    public virtual void setTubeFeedings(IPatient patient, ITimeInterval t)
	    {
		    // Raw list stored, error rows included.
		    patient.TubeFeedings = getRecords("getTubeFeedingMDOs", t);
	    }

	    public virtual void setUnitDoses(IPatient patient, ITimeInterval t)
	    {
		    patient.UnitDoses = getRecords("getUnitDoseMDOs", t);
	    }

	    /// <summary>
	    /// Stops any running segment of the previous timer, ignoring exceptions from it, and then
	    /// starts a new timer under timerName for the coming call.
	    /// </summary>
	    protected virtual void setupTimer(string timerName)
	    {
		    try
		    {
			    if ((callTimer != null) && callTimer.isRunning())
			    {
				    callTimer.stop();
			    }
		    }
		    catch
		    {
		    }
		    callTimer = new StopWatch(timerName);
	    }

        /// <summary>
        /// Asks every DAO, passing the limit, which setVitals fixes at 20000.
        /// </summary>
        protected virtual object GetVitals(IPatient pt, ITimeInterval time, int maxRex, IPatientDataSourceDao dao)
	    {
		    return dao.getVitalsMDOs(pt, time, maxRex);
	    }

	    public virtual void setVitals(IPatient patient, ITimeInterval time)
	    {
			// The vitals query always has a limit of 20000 records.
			IList results = GetRecordsWithDelegate("vitals", patient, time, 20000, new GetDomainData(GetVitals));
		    if (results != null)
		    {
			    // Numbers IObservation entries "0", "1", and so on across all sites, after the
			    // transforms. Error rows and other entries do not take a number.
			    int idCounter = 0;
			    foreach (object row in results)
			    {
				    if (row is IObservation)
				    {
					    ((IObservation)row).Id = idCounter.ToString();
					    idCounter++;
				    }
			    }
		    }
		    patient.Vitals = results;
	    }
	    /// <summary>
	    /// Closes any running segment before opening one named id, so one segment runs at a time.
	    /// It does nothing when callTimer is null, and exceptions are swallowed so timing cannot
	    /// stop data retrieval.
	    /// </summary>
	    protected virtual void timerStart(string id)
	    {
		    if (callTimer != null)
		    {
			    try
			    {
				    if (callTimer.isRunning())
				    {
					    callTimer.stop();
				    }
				    callTimer.start(id);
			    }
			    catch
			    {
			    }
		    }
	    }

	    /// <summary>
	    /// Closes the running segment, if any, and swallows timer exceptions in the same way as
	    /// timerStart.
	    /// </summary>
	    protected virtual void timerStop()
	    {
		    if (callTimer != null)
		    {
			    try
			    {
				    if (callTimer.isRunning())
				    {
					    callTimer.stop();
				    }
			    }
			    catch
			    {
			    }
		    }
	    }

		/// <summary>
		/// Keeps ITextRecord entries and turns error rows into TextRecords with text "ERROR" and a
		/// Facility built from the row's SiteId and Facility; other entries are dropped. For
		/// example, one text record, one error row and one plain row give a two-element array. A
		/// null input, or a list where nothing was kept, gives null rather than an empty array.
		/// </summary>
		protected static ITextRecord[] toTextRecordArray(IList lst)
	    {
		    ITextRecord[] recordArray = null;
		    if (lst != null)
		    {
				IList<ITextRecord> list = new List<ITextRecord>(lst.Count+1);
			    for (int i = 0; i < lst.Count; i++)
			    {
				    if (lst[i] is ITextRecord)
				    {
					    list.Add((ITextRecord)lst[i]);
				    }
				    else if (lst[i] is IMdoRow)
				    {
					    IMdoRow row = (IMdoRow)lst[i];
					    if (row.IsErrorEntry)
					    {
						    TextRecord item = new TextRecord(new Facility(row.SiteId, row.Facility), "ERROR");
						    list.Add(item);
					    }
				    }
			    }
			    if (list.Count > 0)
			    {
				    recordArray = new ITextRecord[list.Count];
				    for (int j = 0; j < list.Count; j++)
				    {
					    recordArray[j] = (ITextRecord)list[j];
				    }
			    }
		    }
		    return recordArray;
	    }

	    /// <summary>
	    /// Each failed check throws ArgumentException and stops setDAOs before any DAO is built.
	    /// user is stored only after the user check passes, so a failure on site or factory still
	    /// leaves the new user in place.
	    /// </summary>
	    protected virtual void validateData(IMultiSiteData data)
	    {
		    if (data == null)
		    {
			    throw new ArgumentException("multi-site data object is null");
		    }
		    if (data.LookupDao == null)
		    {
			    throw new ArgumentException("patient lookup data access object is null");
		    }
		    if ((data.Patient == null) || (data.Patient.Id == null))
		    {
			    throw new ArgumentException("patient or patient ID is null");
		    }
		    if (data.User == null)
		    {
			    throw new ArgumentException("user is null");
		    }
		    user = data.User;
		    if (data.UserSite == null)
		    {
			    throw new ArgumentException("user site is null");
		    }
		    if (data.DaoFactory == null)
		    {
			    throw new ArgumentException("dao factory is null");
		    }
	    }

	    /// <summary>
	    /// Write-only; it must be set before getSiteTable is first called.
	    /// </summary>
	    public virtual ISiteTableDao SiteTableDao
		{
		    set
		    {
			    _siteTableDao = value;
			    return;
		    }
	    }

	    /// <summary>
	    /// Loads one detail item from a single site. Every request field is checked first, and the
	    /// site's DAO is cast to IDetailDao. The result is stored on the patient by site, report
	    /// type and detail id, and the timer is kept under ReportType plus "_detail", so report
	    /// type "notes" gives "notes_detail". Unlike the multi-site calls it uses its own StopWatch
	    /// and leaves callTimer alone.
	    /// </summary>
	    public virtual object SetDetail(IReportRequest req)
	    {
		    AssertIsNotNull(req, "request was null");
		    AssertIsNotNull(req.User, "user was null");
		    AssertIsNotNull(req.SiteId, "siteId was null");
		    AssertIsNotNull(req.Patient, "patient was null");
		    AssertIsNotNull(req.ReportType, "reportType was null");
		    AssertIsNotNull(req.DetailId, "detailId was null");
		    // Casting null gives null, so an unknown site reaches the check below; a DAO that does
		    // not implement IDetailDao throws InvalidCastException here.
		    IDetailDao dao = (IDetailDao)getDAO(req.SiteId);
		    if (dao == null)
		    {
			    throw new ArgumentException("DAO not found for detail request " + req);
		    }
		    StopWatch timer = new StopWatch("GetDetail");
		    timer.start(req.SiteId + ":" + req.ReportType);
		    object detail = dao.GetDetail(req);
		    timer.stop();
		    if (logger.IsDebugEnabled)
		    {
			    logger.Debug(timer);
		    }
		    req.Patient.SetDetail(req.SiteId, req.ReportType, req.DetailId, detail);
		    req.Patient.putPropertyTimer(req.ReportType + "_detail", timer);
		    return detail;
	    }

        protected virtual object GetPathologyStudies(IPatient pt, ITimeInterval time, int maxRex, IPatientDataSourceDao dao)
	    {
		    // Passes a request tagged "pathologyStudies" with the interval; the record limit is
		    // not used.
		    return dao.getPathologyStudies(new ReportRequest(user, "pathologyStudies", pt, time));
	    }

	    public virtual void setPathologyStudies(IPatient patient, ITimeInterval interval)
	    {
		    patient.PathologyStudies = GetRecordsWithDelegate("pathologyStudies", patient, interval, -1, new GetDomainData(GetPathologyStudies));
	    }

	    /// <summary>
	    /// Throws ArgumentException with the given message, used by SetDetail to reject incomplete
	    /// requests.
	    /// </summary>
	    protected virtual void AssertIsNotNull(object item, string message)
	    {
		    if (item == null)
		    {
			    throw new ArgumentException(message);
		    }
	    }

	}
}
