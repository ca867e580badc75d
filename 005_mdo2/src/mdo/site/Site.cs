/*
 * Describes a site as a facility with a moniker, a region id, data sources and sub-sites; HIS and
 * the lookups scan the data-source array and match modality or protocol without regard to letter
 * case.
 */
using System;

namespace veldania.med.mdo.site
{
    /// <summary>
    /// A site: a facility of a region with its data sources and sub-sites. Its HIS is the data source whose
    /// modality is "his".
    /// </summary>
    [Serializable]
    public class Site : Facility, ISite
    {
        protected string _moniker;
        protected string _regionId;
        /// <summary>
        /// Starts empty, not null, so HIS and the lookups have an array to scan before DataSources
        /// is set; setting it to null makes them throw.
        /// </summary>
        protected IDataSource[] _dataSources = new IDataSource[0];
        /// <summary>
        /// No default, so SubSites is null until it is set.
        /// </summary>
        protected IFederatedFacility[] _subSites;

        public Site(string id, string name) : base(id, name)
        {
        }

        public virtual string Moniker
        {
            get { return _moniker; }
            set { _moniker = value; }
        }

        public virtual string RegionID
        {
            get { return _regionId; }
            set { _regionId = value; }
        }

        public virtual IDataSource[] DataSources
        {
            get { return _dataSources; }
            set { _dataSources = value; }
        }

        public virtual IFederatedFacility[] SubSites
        {
            get { return _subSites; }
            set { _subSites = value; }
        }

        public virtual IDataSource HIS
        {
            get
            {
                // Returns the first source whose modality is "his" in any letter case, e.g. "HIS"
                // or "His"; null when none matches.
                foreach (IDataSource source in _dataSources)
                {
                    if ("his".Equals(source.Modality, StringComparison.OrdinalIgnoreCase))
                    {
                        return source;
                    }
                }
                return null;
            }
        }

        public virtual bool hasModality(string modality)
        {
            foreach (IDataSource source in _dataSources)
            {
                if (String.Equals(modality, source.Modality, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        public virtual IDataSource[] getDataSourceByProtocol(string protocol)
        {
            // Keeps every source whose protocol equals the argument ignoring case, in array order;
            // an empty array when none match.
            return Array.FindAll(_dataSources, delegate(IDataSource source) { return String.Equals(protocol, source.Protocol, StringComparison.OrdinalIgnoreCase); });
        }
    }
}
