/*
 * Holds the settings for an NwHIN service call: the service URL, network credentials, community
 * id, this organization's name and a separator string for organization names. Certificate policy
 * handling comes from the AbstractCertificatePolicyAware base.
 */
using System.Net;
using veldania.med.garrolor.security;

namespace veldania.med.mdo.dao.nhin
{
    public class Params : AbstractCertificatePolicyAware, IParams
    {
        protected string _url;
        protected ICredentials _credentials;
        protected string _commId;
        /// <summary>
        /// Both have defaults that the properties below can replace.
        /// </summary>
        protected string _organizationName = "Contoso Health Agency";
        protected string _orgNameSeparator = " - ";

        public virtual ICredentials NetworkCredentials
        {
            get { return _credentials; }
            set { _credentials = value; }
        }
        
        public virtual string ServiceUrl
        {
            get { return _url; }
            set { _url = value;}
        }
	
        public virtual string ThisOrganizationName
        {
            get { return _organizationName; }
            set { _organizationName = value; }
        }
    
        public virtual string OrgNameSeparator
        {
            get { return _orgNameSeparator; }
            set { _orgNameSeparator = value; }
        }
	
        public virtual string CommunityId
        {
            get { return _commId; }
            set { _commId = value; }
        }
    }
}
