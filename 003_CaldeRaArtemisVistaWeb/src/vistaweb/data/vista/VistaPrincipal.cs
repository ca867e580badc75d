using System;

using veldania.med.garrolor.security;
using veldania.med.garrolor.text;

namespace veldania.med.vistaweb.data.vista 
{
	/// <summary>
	/// Represents a user of a VISTA system.
	/// </summary>
	public class VistaPrincipal : veldania.med.garrolor.security.IPrincipal
	{
		protected String _siteId;
		protected String _value;
	
		private VistaPrincipal() 
		{
		}

		public VistaPrincipal(string siteId, String value) : this()
		{
			_siteId = siteId;
			_value = value;
		}

		public virtual String Name
		{
			// Built from the site only, so principals of different users at one site share this
			// name; a null site gives "vista:".
			get { return "vista:" + _siteId; }
		}

		public virtual string SiteId
		{
			get { return _siteId; }
		}

		public virtual string SiteName
		{
			// Value pieces: 1 national ID, 2 user name, 3 site name, 5 DUZ; no property here reads
			// piece 4.
			get { return StringUtils.piece(_value, "^", 3); }
		}

		public virtual string UserDuz
		{
			get { return StringUtils.piece(_value, "^", 5); }
		}

		public virtual string UserName
		{
			get { return StringUtils.piece(_value, "^", 2); }
		}

		public virtual string UserNationalId
		{
			get { return StringUtils.piece(_value, "^", 1); }
		}

		/// <value>
		/// the "^"-delimited string value of this principal.
		/// </value>
		public virtual string Value
		{
			get { return _value; }
		}

		/// <summary>
		/// Determines if the given principal is a VISTA principal.
		/// </summary>
		/// <param name="prin">The principal to check</param>
		/// <returns>true if the principal is a VistaPrincipal</returns>
		public static bool isVistaPrincipal(IPrincipal prin)
		{
			// Returns false for null.
			return (prin is VistaPrincipal)? true : false;
		}
	}
}
