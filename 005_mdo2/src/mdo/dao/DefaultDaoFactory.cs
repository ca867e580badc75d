/*
 * Builds data-access objects for a site by looking up, in the Spring application context, the
 * object named "protocol_" plus a data source's protocol. The site's HIS data source picks the
 * main object; getPatientDataDao also attaches objects for the site's other data sources as
 * sub-objects. Each factory method optionally tags the object with a logging id before it is used.
 * getMultiSiteDao builds a multi-site object and configures it either inline or on a thread-pool
 * worker, depending on IsUseThreadpool. ApplicationContext must be set, normally by Spring through
 * IApplicationContextAware, before any factory method runs.
 */
using System;
using System.Collections;
using System.Threading;
using veldania.med.mdo.person;
using veldania.med.mdo.site;
using Spring.Context;

using ILog = log4net.ILog ;
using LogManager = log4net.LogManager ;

namespace veldania.med.mdo.dao
{
	public class DefaultDaoFactory : IDaoFactory, IApplicationContextAware
	{
        public const string PATIENT = "patient";
        /// <summary>
        /// Prefix for the context object names; getPatientDataDao spells the same "protocol_"
        /// literal out directly.
        /// </summary>
        public const string PROTOCOL = "protocol_";
        public const string SITE = "site";
        public const string USER = "user";

		protected IApplicationContext context;
		protected ILog patientLogger;
		protected ILog siteLogger;
		protected ILog userLogger;
        /// <summary>
        /// Off by default, so getMultiSiteDao configures the multi-site object synchronously unless
        /// told otherwise.
        /// </summary>
        protected bool useThreadpool = false;  

		public DefaultDaoFactory()
		{
			// Logger names use the runtime type name, so a subclass gets its own loggers, for
			// example "DefaultDaoFactory.user" for this class.
			userLogger = LogManager.GetLogger(GetType().Name + "." + USER);
			siteLogger = LogManager.GetLogger(GetType().Name + "." + SITE);
			patientLogger = LogManager.GetLogger(GetType().Name + "." + PATIENT);
		}

        public DefaultDaoFactory(bool useTp)
        {
            userLogger = LogManager.GetLogger(GetType().Name + "." + USER);
            siteLogger = LogManager.GetLogger(GetType().Name + "." + SITE);
            patientLogger = LogManager.GetLogger(GetType().Name + "." + PATIENT);
            IsUseThreadpool = useTp;
        }

		#region IApplicationContextAware Members

		public virtual IApplicationContext ApplicationContext
		{
			get { return context; }

			set { context = value; }
		}

		#endregion

        /// <summary>
        /// Returns the site's data sources whose Modality, lowercased, is not "his"; a null
        /// Modality counts as "" and is kept. For modalities "HIS", null and "lab" the result holds
        /// the last two. Returns null rather than an empty array when the site, its sources or the
        /// filtered list is empty.
        /// </summary>
        protected static IDataSource[] getDataSourcesSansHis(ISite site)
        {
            if (site == null)
            {
                return null;
            }

            IDataSource[] dsrcs = site.DataSources;

            if (dsrcs == null)
            {
                return null;
            }

            IList aList = null;

            for (int i = 0; i < dsrcs.Length; i++)
            {
                string mode = dsrcs[i].Modality;
            
                if (mode == null)
                {
                    mode = "";
                }

                if (! "his".Equals(mode.ToLower()))
                {
                    if (aList == null)
                    {
                        // The list is created lazily, so a site with only HIS sources falls
                        // through to the null return below.
                        aList = new ArrayList(5);
                    }

                    aList.Add(dsrcs[i]);
                }
            }

            if (aList == null || aList.Count < 1)
            {
                return null;
            }

            IDataSource[] nrsrcs = new IDataSource[aList.Count];

            aList.CopyTo(nrsrcs, 0);

            return nrsrcs;
        }

        /// <summary>
        /// Rejects a null site, a missing HIS source or a null protocol with ArgumentException, so
        /// every factory method that uses it fails before touching the context.
        /// </summary>
        protected virtual string getHisProtocol(ISite site)
        {
            if (site == null)
            {
                throw new ArgumentException("site cannot be null");
            }
            IDataSource hisSource = site.HIS;
            if (hisSource == null)
            {
                throw new ArgumentException("no source for site " + site.Id);
            }
            if (hisSource.Protocol == null)
            {
                throw new ArgumentException("invalid protocol '" + hisSource.Protocol + "' for site " + site.Id);
            }
            return hisSource.Protocol;
        }

		public virtual ILoginDao getLoginDao(ISite site)
		{
			ILoginDao result;

			result = (ILoginDao)this.ApplicationContext.GetObject(PROTOCOL + getHisProtocol(site));
			// Site is assigned before connect so the connection is made against this site.
			result.Site = site;
 
            // Setup debugging *before* hitting the connect (to pickup DB calls
            // on connect).
            maybeSetupDebugging(result, site);

            result.connect();
			return result;
		}



        /// <summary>
        /// These static helpers only cast, relying on the context object for a protocol
        /// implementing several interfaces at once; a mismatch throws InvalidCastException.
        /// </summary>
        public static IPatientLookupDao getLookupDaoFromLoginDao(ILoginDao loginDao)
        {
            return (IPatientLookupDao)loginDao;
        }

        public virtual IMultiSiteDAO getMultiSiteDao(IUser user, IPatientLookupDao ptLookupDao, IPatient patient)
    	{
			IMultiSiteDAO dao;
			MultiSiteData mdata;
 
			dao = (IMultiSiteDAO)this.context.GetObject(PROTOCOL + "multiSite");
			// The lookup object is cast to both IPatientDataSourceDao and IRemoteSitesProvider, so
			// it must implement both. The multi-site data keeps a reference to this factory.
			mdata = new MultiSiteData(this, (IPatientDataSourceDao)ptLookupDao, patient, (IRemoteSitesProvider)ptLookupDao, user, user.Site);

            // Set up the dao object.
			SetMultiDaoOperation smdo =
				new SetMultiDaoOperation(getUniqueId(user, ptLookupDao, patient), dao, mdata);

			// see if we use a threadpool to load the daos.
            if (! useThreadpool)
            {
                // Runs the setup on the calling thread with null state, so the object is fully
                // configured when returned.
                smdo.run(null);
                return dao;
            }

            // using multipleThreads.
            ThreadPool.QueueUserWorkItem(smdo.run);
			// Returned straight after queuing, so the caller may get the object before the queued
			// setup has finished.
			return dao;
		}


        public static IPatientDataSourceDao getPatientDaoFromLoginDao(ILoginDao loginDao)
        {
            return(IPatientDataSourceDao)loginDao;
        }


        public static IPatientDataSourceDao getPatientDaoFromLookupDao(IPatientLookupDao ptLookupDao)
        {
            return (IPatientDataSourceDao) ptLookupDao;
        }

        /**
         * Gets a dao and registers the subdaos associated with the input site's
         * data sources.
         */
        public virtual IPatientDataSourceDao getPatientDataDao(IUser user, ISite site, IPatient patient)
    	{
    	    IPatientDataSourceDao dao = (IPatientDataSourceDao) this.context.GetObject("protocol_" + getHisProtocol(site));

            //LOGGING
    	    maybeSetupDebugging(dao, site, user, patient);

			// Visitor setup follows the logging id so any logging during setup already carries it.
			dao.setupVisitor(user, site, patient);

            // setup all the subdaos required for this patient/site.
            if (dao is ISubDaoAware)
            {
                IDataSource[] dsrcs = getDataSourcesSansHis(site);
                
                if (dsrcs != null && dsrcs.Length > 0)
                {
                    for (int i = 0; i < dsrcs.Length; i++)
                    {
                        // Data sources whose protocol has no object definition in the context are
                        // skipped without error.
                        if (this.ApplicationContext.ContainsObjectDefinition("protocol_" + dsrcs[i].Protocol))
                        {
                            object anObj = this.ApplicationContext.GetObject("protocol_" + dsrcs[i].Protocol);

                            if (anObj != null)
                            {
                                if (anObj is IUserPatientVisitable)
                                {
                                    ((IUserPatientVisitable)anObj).setupVisitor(user, site, patient);
                                }

                                if (anObj is ISourceAware)
                                {
                                    ((ISourceAware)anObj).Source = dsrcs[i].Source;
                                }

                                ((ISubDaoAware)dao).addSubDao(anObj);
                            }
                        }
                    }
                }
            }

            return dao;
        }


		public virtual IPatientLookupDao getPatientLookupDao(IUser user, ISite site)
		{
			IPatientLookupDao result;
 			result = (IPatientLookupDao)this.context.GetObject(PROTOCOL + getHisProtocol(site));

            //LOGGING
            maybeSetupDebugging(result, site, user);

			result.setupVisitor(user, site);

			return result;
		}

        public static IRemoteSitesProvider getRemoteSitesDaoFromLookupDao(IPatientLookupDao ptDao)
        {
            return (IRemoteSitesProvider) ptDao;
        }

		/// <summary>
		/// Concatenates ids with no separators, using nine zeros when the national id is null.
		/// Primary site "500", no national id, user site "501", lookup site "502" and patient "77"
		/// give "50000000000050150277". User, its PrimarySiteId and Site, the lookup object's Site
		/// and the patient must all be non-null.
		/// </summary>
		protected static string getUniqueId(IUser user, IPatientLookupDao dao, IPatient patient)
		{
            System.Text.StringBuilder uIdBuf = new System.Text.StringBuilder();

            // append the user's home site
            uIdBuf.Append(user.PrimarySiteId.Id);

            // append the user national Id.
            if (user.NationalId != null)
            {
                uIdBuf.Append(user.NationalId.RawNationalId);
            }
            else
            {
                uIdBuf.Append("000000000");
            }

            // append the user's primary (select) site.
            uIdBuf.Append(user.Site.Id);

            // append lookup dao site id.
            uIdBuf.Append(dao.Site.Id);

            // append patient id.
            uIdBuf.Append(patient.Id);

			return uIdBuf.ToString();
		}


		public virtual IUserDao getUserLookupDao(IUser user, ISite site)
		{
			IUserLookupDao result;

            result = (IUserLookupDao)this.context.GetObject(PROTOCOL + getHisProtocol(site));
            result.Site = site;

            //LOGGING
            maybeSetupDebugging(result, site, user);

            result.setupVisitor(user, site);
			
			return result;
		}

        public static IUserLookupDao getUserLookupDaoFromLoginDao(ILoginDao loginDao)
        {
            return (IUserLookupDao)loginDao;
        }


		protected virtual void initDaos()
		{

		}

		protected virtual void maybeSetupDebugging(object dao, ISite site)
		{
			maybeSetupDebugging(dao, site, null, null);
		}

        protected virtual void maybeSetupDebugging(object dao, ISite site, IUser user)
        {
            maybeSetupDebugging(dao, site, user, null);
        }

		/// <summary>
		/// Picks at most one id in the order patient, user, site. Each is used only when its logger
		/// has debug enabled and the value is present. With patient debug off but user debug on,
		/// the session id taken from the user is used even when a patient is passed.
		/// </summary>
		protected virtual void maybeSetupDebugging(object dao, ISite site, IUser user, IPatient patient)
		{
            if (patientLogger.IsDebugEnabled && patient != null)
            {
                maybeSetupLoggingId(dao, patient.Id);
            }
            else if (userLogger.IsDebugEnabled && user != null)
            {
                maybeSetupLoggingId(dao, UserUtils.getSessionIdFromPrincipal(user));
            }
            else if (siteLogger.IsDebugEnabled && site != null)
            {
                maybeSetupLoggingId(dao, site.Id);
            }
		}

        protected virtual void maybeSetupLoggingId(object dao, string anId)
        {
            // Objects that are not ILoggingIdAware, and null ids, are ignored silently.
            if (anId != null && dao is ILoggingIdAware)
            {
                ((ILoggingIdAware)dao).LoggingId = anId ;
            }
        }

        public virtual bool IsUseThreadpool
        {
            get { return useThreadpool; }
            set { this.useThreadpool = value; }
        }
	}
}
