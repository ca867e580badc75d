/*
 * A serializable holder for a site id, team and provider, filled through the three-argument
 * constructor or the virtual properties.
 */
using System;

namespace veldania.med.mdo
{
    /// <summary>
    /// Description of PCP.
    /// </summary>
    [Serializable]
    public class PCP : IPCP
    {
        #region instance data
        protected string provider;
        protected string siteID;
        protected string team;
        #endregion

        #region constructors
        /// <summary>
        /// Leaves all three fields null.
        /// </summary>
        public PCP()
        {
        }

        /// <summary>
        /// Assigns through the virtual properties rather than the fields, so a subclass override of
        /// a setter also runs during construction.
        /// </summary>
        public PCP(string siteID, string team, string provider)
        {
            this.SiteId = siteID;
            this.Team = team;
            this.Provider = provider;
        }
        #endregion

        #region property setters and accessors

        public virtual string Provider
        {
            get
            {
                return provider;
            }
            set
            {
                this.provider = value;
            }
        }

        public virtual string SiteId
        {
            get
            {
                return siteID;
            }
            set
            {
                this.siteID = value;
            }
        }

        public virtual string Team
        {
            get
            {
                return team;
            }
            set
            {
                this.team = value;
            }
        }
        #endregion
    }//end PCP
}
