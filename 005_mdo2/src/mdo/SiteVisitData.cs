/*
 * Holds what is known about one site: its id, name, type, last-seen date and last-seen event code.
 * Equality and hashing use SiteId alone, so two entries with the same site id are equal whatever
 * their other values, and they stand for one another in hashed collections. ToString defers to
 * object's default.
 */
using veldania.med.garrolor.util;
using veldania.med.mdo.dates;

namespace veldania.med.mdo
{
    /// <summary>
    /// Description of SiteVisitData.
    /// </summary>
    public class SiteVisitData : ISiteVisitData
    {
        //safe because it is redundant
        protected string _siteId;
        protected IMdoDate _lastSeenDate;
        protected string _name;
        protected string _eventCode;
        protected string _siteType;

        /// <summary>
        /// Leaves every field null.
        /// </summary>
        public SiteVisitData()
        {
        }

        /// <summary>
        /// The constructors chain so that the three-argument form sets the id and name first and
        /// then the date. All of them assign through the virtual properties.
        /// </summary>
        public SiteVisitData(string siteId, string siteName) : this()
        {
            SiteId = siteId;
            Name = siteName;
        }

        public SiteVisitData(string siteId, string siteName, IMdoDate lastVisitDate) : this(siteId, siteName)
        {
            LastSeenDate = lastVisitDate;
        }




        //#############################################
        //             Accessors
        //#############################################


        public virtual IMdoDate LastSeenDate
        {
            get
            {
                return _lastSeenDate;
            }
            set
            {
                _lastSeenDate = value;
            }
        }

        public virtual string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        public virtual string LastSeenEventCode
        {
            get
            {
                return _eventCode;
            }
            set
            {
                _eventCode = value;
            }
        }

        public virtual string SiteType
        {
            get
            {
                return _siteType;
            }
            set
            {
                _siteType = value;
            }
        }

        public virtual string SiteId
        {
            get
            {
                return _siteId;
            }
            set
            {
                _siteId = value;
            }
        }

        public override bool Equals(object obj)
        {
            // Matches any ISiteVisitData implementation with an equal SiteId, not only this class;
            // name, date and event code are ignored.
            return (obj is ISiteVisitData) && BeanUtil.equalsNullSafe(SiteId, ((ISiteVisitData)obj).SiteId);
        }

        public override int GetHashCode()
        {
            // Hashes SiteId alone, which keeps it consistent with Equals.
            return BeanUtil.hashCodeNullSafe(SiteId);
        }

        public override string ToString()
        {
            // Since the base is object, this returns the type name, not any site data.
            return base.ToString();
        }
    }
}
