using System;
using veldania.med.garrolor.security;
using veldania.med.mdo.site;

namespace veldania.med.mdo.person
{
	/// <summary>
	/// A user of a site: a person with per-site ids (e.g. the DUZ), a security subject and a domain.
	/// </summary>
	[Serializable]
	public class User : Person, IUser
	{
		protected ISite site;
		/// <summary>
		/// Every user starts with its own DefaultSubject. Subject has no setter, so that instance
		/// is the one kept.
		/// </summary>
		protected ISubject subject = new DefaultSubject();
		protected string domain;

		public User()
		{
		}

		public virtual ISite Site
		{
			get { return site; }
			set { site = value; }
		}

		public virtual ISubject Subject
		{
			get { return subject; }
		}

		public virtual string Domain
		{
			get { return domain; }
			set { domain = value; }
		}

		/// <summary>The user's id at its own site, or null when it has none there.</summary>
		public virtual ISiteIdentifiable PrimarySiteId
		{
			get
			{
				// Returns null when there is no site or no id stored for it. For example, site
				// "500" with id "123" gives SiteIdentifiable("500", "123").
				string id = site == null ? null : getIdForSite(site.Id);
				return id == null ? null : new SiteIdentifiable(site.Id, id);
			}
		}
	}
}
