using veldania.med.garrolor.util;
using veldania.med.mdo.person;
using veldania.med.mdo.site;
namespace veldania.med.mdo.dao {
	/// <summary>
	/// Carries the factory, lookup dao, patient, remote provider, user and user's site a multi-site
	/// query runs with. All are set once in the constructor and exposed read-only.
	/// </summary>
	public class MultiSiteData : IMultiSiteData
	{
        #region Protected Constructors
        /// <summary>
		/// Hide constructor from callers in different packages.
		/// </summary>
		private MultiSiteData()
		{
		}
		#endregion


		#region Fields
		/// <summary>
		/// Factory for creating sub-objects.
		/// </summary>
		protected IDaoFactory _factory;
		/// <summary>
		/// Lookup dao to use to update remote sites.
		/// </summary>
        protected IPatientDataSourceDao _dao;
		/// <summary>
		/// The patient.
		/// </summary>
        protected IPatient _patient;
		/// <summary>
		/// Provider for remote site query data.
		/// </summary>
		protected IRemoteSitesProvider _remoteProvider;
		/// <summary>
		/// This user.
		/// </summary>
        protected IUser _user;
		/// <summary>
		/// The user's facility.
		/// </summary>
		protected ISite _userSite;
		#endregion


		#region Constructors
		/// <summary>
		/// Create a new MultiSiteData with the provided information.
		/// </summary>
		/// <param name="factory">Factory for creating sub-objects.</param>
		/// <param name="lookupDao">Lookup dao to use to update remote sites.</param>
		/// <param name="patient">The patient.  This defines the information being retrieved.</param>
		/// <param name="remoteProvider">Provider for remote site query data.</param>
		/// <param name="user">This user.</param>
		/// <param name="userSite">User's facility.</param>
		public MultiSiteData(IDaoFactory factory, IPatientDataSourceDao lookupDao, IPatient patient, IRemoteSitesProvider remoteProvider, IUser user, ISite userSite)
		: this()
		{
			_factory = factory;
			_dao = lookupDao;
			_patient = patient;
			_remoteProvider = remoteProvider;
			_user = user;
			_userSite = userSite;
		}
		#endregion


		#region Properties
		public IDaoFactory DaoFactory
		{
			get
			{
				return _factory;
			}
		}


		/// <summary>
		/// Lookup dao to use to update remote sites.
		/// </summary>
        public IPatientDataSourceDao LookupDao
		{
			get
			{
				return _dao;
			}
		}


		/// <summary>
		/// The patient.  Use this to define the information to return.
		/// </summary>
		public IPatient Patient
		{
			get
			{
				return _patient;
			}
		}


		/// <summary>
		/// Provider for remote site query data.
		/// </summary>
		public IRemoteSitesProvider RemoteDataProvider
		{
			get
			{
				return _remoteProvider;
			}
		}


		/// <summary>
		/// This user.
		/// </summary>
		public IUser User
		{
			get
			{
				return _user;
			}
		}


		/// <summary>
		/// The user's facility.
		/// </summary>
		public ISite UserSite
		{
			get
			{
				return _userSite;
			}
		}
		#endregion

        #region Methods
         /// <summary>
        /// Test that this instance is equal to another (analytically that is.)  True if all the contents of this instance are equal to
        /// the param instance.
        /// </summary>
        /// <param name="obj">Instance to test this against.</param>
        /// <returns>True if all the contents of this instance are equal to the param instance.</returns>
        public override bool Equals(object obj)
        {
            // Any IMultiSiteData can compare equal, not only this class, so equality holds across
            // implementations that carry the same values.
            if (!(obj is IMultiSiteData)) { return false; }
            IMultiSiteData msd = (IMultiSiteData)obj;

            // DaoFactory and RemoteDataProvider take no part in equality, so two instances that
            // differ only in those compare equal.
            return (BeanUtil.equalsNullSafe(Patient, msd.Patient)
                && BeanUtil.equalsNullSafe(User, msd.User)
                && BeanUtil.equalsNullSafe(UserSite, msd.UserSite)
                && BeanUtil.equalsNullSafe(LookupDao, msd.LookupDao));
        }


        /// <summary>
        /// Create an hash code for this instance.  Generated from the hashCodes of all the sub-objects.
        /// </summary>
        /// <returns>An hash code for this instance.</returns>
        public override int GetHashCode()
        {
            // Sums the same four members that Equals compares, so equal instances always get equal
            // hash codes. The addition is order-independent and wraps on overflow in the default
            // unchecked context.
            return (BeanUtil.hashCodeNullSafe(Patient)
                + BeanUtil.hashCodeNullSafe(User)
                + BeanUtil.hashCodeNullSafe(UserSite)
                + BeanUtil.hashCodeNullSafe(LookupDao));
        }
        #endregion
    }
}
