using System.Collections;
using veldania.med.mdo.dates;

namespace veldania.med.mdo.dao.nhin {
    /// <summary>
    /// Inversion of control DAO params implementation.
    /// </summary>
    public class NhinDaoParams : INhinDaoParams {
        #region Fields
        /// <summary>
        /// Flag indicating ALWAYS use facility info from the parent.
        /// </summary>
        protected bool _forceFacilityFromParent;
        /// <summary>
        /// Map of domain name to DAO params for that domain.  Not null on success.
        /// </summary>
        protected IDictionary _queryTypeParamsMap;
        #endregion


        #region Constructors
        /// <summary>
        /// protocol string to use when returning this DAO instance from getDaoParams(String)
        /// </summary>
        protected string _protocol = "NHIN";

        /// <summary>
        /// Name to use for the remote facility when the remote facility can't be determined.
        /// </summary>
        protected string _defaultFacilityName = "NwHIN";
        #endregion


        #region Methods
        /// <summary>
        /// Get the IQueryTypeParams for the DAO for the type given.
        /// </summary>
        /// <param name="domainName">Phrase identifying the domain to get.</param>
        /// <param name="interval">Not null.</param>
        /// <param name="maxRecs">The maximum number of records to retrieve per query.  Zero to use the
        /// default.</param>
        /// <returns>The DaoParams instance that describes the parameters for getting this
        /// domain from the DAOs associated with this instance.  OR null if no such information 
        /// (or no connection parameters.)</returns>
        public virtual IQueryTypeParams getParamsForDomain(string domainName, ITimeInterval interval, int maxRecs) {
            // A map that was never set and an unknown domain name both give null rather than an
            // exception, so callers must check the result.
            if (_queryTypeParamsMap == null || !_queryTypeParamsMap.Contains(domainName)) {
                return null;
            }
            // Every value in the map must be an IQueryTypeParams; any other value fails this cast
            // with InvalidCastException.
            return (IQueryTypeParams)_queryTypeParamsMap[domainName];
            //Don't currently use dates or maxRecs
        }


        /// <summary>
        /// Get the IQueryTypeParams for the DAO for the type given.
        /// </summary>
        /// <param name="domainName">Phrase identifying the domain to get.</param>
        /// <param name="interval">Not null.</param>
        /// <returns>The DaoParams instance that describes the parameters for getting this
        /// domain from the DAOs associated with this instance.  OR null if no such information 
        /// (or no connection parameters.)</returns>
        public virtual IQueryTypeParams getParamsForDomain(string domainName, ITimeInterval interval) {
            // Passes 100000 rather than zero. The three-argument method in this class ignores both
            // interval and maxRecs, so the number matters only to overrides.
            return getParamsForDomain(domainName, interval, 100000);
        }
        #endregion



        #region Properties
        /// <summary>
        /// Set the param query type map of "type" to DaoParams
        /// </summary>
        /// <value>a dictionary instance of Params for this DAO keyed by string "type".  NEVER null on success.</value>
        public virtual IDictionary QueryTypeParamDictionary {
            set {
                // Only the reference is kept. Entries later added to or removed from the caller's
                // dictionary change what getParamsForDomain finds, and assigning null makes every
                // lookup return null.
                _queryTypeParamsMap = value;
            }
        }


        /// <summary>
        /// Set the force facility info from parent.  That is, when the facility info can be
        /// derived from the parent (typically the "PATIENT" static param parent.) then use only that
        /// information to derive facility specific info, regardless of what is in the query.
        /// </summary>
        /// <value>true to always use facility from parent, false otherwise.</value>
        public virtual bool ForceFacilityFromParent {
            set {
                _forceFacilityFromParent = value;
            }
            get {
                // False unless set. This class only stores the flag; it never acts on it.
                return _forceFacilityFromParent;
            }
        }


        /// <summary>
        /// Get default facility name.  Used when the actual remote facility name can't be found
        /// in other params settings.
        /// </summary>
        public virtual string DefaultFacilityName {
            get {
                // Starts as "NwHIN"; the setter accepts any value, including null.
                return _defaultFacilityName;
            }
            set {
                _defaultFacilityName = value;
            }
        }



        /// <summary>
        /// Set/get the protocol string to use in DaoFactory.getDaoParams(String)
        /// </summary>
        public virtual string Protocol {
            get {
                // Starts as "NHIN"; the setter accepts any value, including null.
                return _protocol;
            }
            set {
                _protocol = value;
            }
        }
        #endregion
    } //end of class NhinDaoParams
}
