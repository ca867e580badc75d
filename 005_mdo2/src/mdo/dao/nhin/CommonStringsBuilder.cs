using System;
using veldania.med.mdo.dao;
using veldania.med.mdo.dao.nhin.common;
using veldania.med.mdo.person;
using veldania.med.mdo.site;

namespace veldania.med.mdo.dao.nhin {
    /// <summary>
    /// Common code for generating the NHIN common strings.
    /// </summary>
	public class CommonStringsBuilder : ICommonStringsBuilder
	{
		/// <summary>
        /// Pattern to use for the assigningAuthorityUniqueId values in createDocument requests.  This
		/// pattern has no replacement parameter in it.
		/// </summary>
        protected string homeCommIdPattern;
        /// <summary>
        /// Variant of the createDocument assigningAuthorityUniqueId patterns that does NOT include the
        /// station number.
        /// </summary>
        protected string homeCommIdPatternSansSiteInfo;

		#region Properties
		/// <summary>
        /// Set/get the pattern to use in the createDocument assigningAuthorityUniqueId values.
        /// null if this feature should not be used.  An alternate pattern without 
        /// station (homeCommIdPatternSansSiteInfo)
		/// can be used to include facility info in some queries (which means having a different
		/// pattern in requests which include the facility.)
		/// </summary>
        /// <value>null or a valid string pattern</value>
		public virtual string HomeCommIdPattern
		{
			get
			{
				return homeCommIdPattern;
			}
			set
			{
				homeCommIdPattern = value;
			}
		}
		
		/// <summary>
		/// Variant of the createDocument assigningAuthorityUniqueId patterns that does NOT include the
		/// station number.
		/// </summary>
		/// <value>null or a valid pattern</value>
		public virtual string HomeCommIdPatternSansSiteInfo
		{
			get
			{
				return homeCommIdPatternSansSiteInfo;
			}
			set
			{
				homeCommIdPatternSansSiteInfo = value;
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Build the community name. Typically in the form of "orgName.siteNameOrAbbreviation".
		/// </summary>
		/// <param name="parms">Application parameters.  Not null.</param>
		/// <param name="request">Document query request instance.  Not null.</param>
		/// <param name="includeSiteInfo">
		/// If true then the site name (or long name) will be appended after the organization name separator.
		/// </param>
		/// <returns>The home name.</returns>
        public virtual string GetHomeCommunityName(IParams parms, IReportRequest request, bool includeSiteInfo)
        {
            // parms must not be null. request, its user and the user's site may be null, and then
            // only the organization name is returned.
            string name = parms.ThisOrganizationName;
            //Path to this is a little different, because here we cannot count on the ISite.CheckActive() having been called (reload territory)
            //Also, we need the long name because if you only get a short name you might find the wrong site
            if (includeSiteInfo && request != null && request.User != null && request.User.Site != null)
            {
                // Name is used when present, and LongName only when Name is null or empty. For
                // example, organization "org", separator "." and Name "abc" give "org.abc".
                if (request.User.Site.Name != null && request.User.Site.Name.Length > 0)
                {
                    name = name + parms.OrgNameSeparator + request.User.Site.Name;
                }
                else
                {
                    name = name + parms.OrgNameSeparator + request.User.Site.LongName;
                }
            }
			return name;
		}


		/// <summary>
		/// Build the community id. Will be in the form actually specified in the Params instance
		/// given.  This may be a DNS name, OID, URI, or some other identifier.
		/// </summary>
		/// <param name="parms">Application parameters. Not null.</param>
		/// <param name="request">Document query request instance.  Not null.</param>
		/// <param name="includeSiteInfo">
		/// If true then the site id will be appended to the community id.
		/// </param>
		/// <returns>The home id.</returns>
		public virtual string GetHomeCommunityId(IParams parms, IReportRequest request, bool includeSiteInfo)
		{
            if (parms != null && parms.CommunityId != null)
            {
                string id = null;
                if (includeSiteInfo && request != null && request.User != null && request.User.Site != null)
                {
                    id = MaybeStuffIdInPattern(parms.CommunityId + "." + request.User.Site.Id, HomeCommIdPattern);
                }
                else
                {
                    id = MaybeStuffIdInPattern(parms.CommunityId, HomeCommIdPatternSansSiteInfo);
                }
                return id;
            }
            else {
                // "?" is returned when parms or its CommunityId is null, so callers always receive
                // a string.
                return "?";
            }
		}


        /// <summary>
        /// Determine the purpose of use code
        /// </summary>
        /// <param name="req">local request. Not null.</param>
        /// <returns>Purpose of use code.</returns>
        public virtual string GetPurposeOfUseString(IReportRequest req)
        {
            string channel = null;
            if (req != null && req.User != null)
            {
                channel = UserUtils.getEntryString(req.User.Subject);
            }

            // Only the exact, case-sensitive entry "capriPage" yields Payment. A null request,
            // user or entry yields Treatment.
            if (channel != null && "capriPage".Equals(channel))
            {
                return "Payment";
            }
            else
            {
                return "Treatment";
            }
        }


        /// <summary>
        /// Extract the user's family name from the request (they're reponsible for it.)
        /// </summary>
        /// <param name="req">local request. Not null.</param>
        /// <returns>User's family name.</returns>
        public virtual string GetUserFamilyName(IReportRequest req)
        {
            // req.User and its PrimaryName must not be null.
            return req.User.PrimaryName.LastName;
        }


        /// <summary>
        /// Extract the user's given name from the request (they're reponsible for it.)
        /// </summary>
        /// <param name="req">local request. Not null.</param>
        /// <returns>User's given name.</returns>
        public virtual string GetUserGivenName(IReportRequest req)
        {
            return req.User.PrimaryName.FirstName;
        }


        /// <summary>
        /// Extract the user's middle names (if any) from the request (they're reponsible for it.)
        /// </summary>
        /// <param name="req">local request. Not null.</param>
        /// <returns>User's middle names space delimited (or padded with space).</returns>
        public virtual string GetUserMiddleNames(IReportRequest req)
        {
            if (req.User.PrimaryName.MiddleNames != null)
            {
                // Every name is followed by a space, so ["A","B"] gives "A B " and an empty array
                // gives "".
                System.Text.StringBuilder buf = new System.Text.StringBuilder();
                for (int i = 0; i < req.User.PrimaryName.MiddleNames.Length; i++)
                {
                    buf.Append(req.User.PrimaryName.MiddleNames[i]);
                    buf.Append(' ');
                }
                return buf.ToString();
            }
            else
            {
                // "?" marks absent middle names, as distinct from the empty string returned for an
                // empty array.
                return "?";
            }

        }


		/// <summary>
		/// Stuff the site id in the pattern (if they match.)
		/// </summary>
		/// <param name="id">Site id.  Not null.</param>
		/// <param name="pattern">format string to use to replace site id with.  Format with placeholder {}.
		/// If null then return the id param value.</param>
		/// <returns>The result of applying the value in the param as a Format string.
		/// OR the param id value if either param is null.</returns>
		protected virtual string MaybeStuffIdInPattern(string id, string pattern)
		{
			if (pattern == null)
			{
				return id;
			}
			else
			{
                // String.Format needs the placeholder written as {0}, and any other brace must be
                // doubled or it throws FormatException. A pattern with no {0} returns the pattern
                // unchanged and drops the id.
                return String.Format(pattern, id);
			}
		}
		#endregion
	}
}
