using veldania.med.mdo.dates;
using veldania.med.mdo.site;

namespace veldania.med.mdo.person
{
	/// <summary>
	/// A person class (provider type) a user holds at a site from one date to another.
	/// </summary>
	public class PersonClass : IPersonClass
	{
		protected ISite site;
		protected IMdoDate effectiveDate;
		protected IMdoDate expirationDate;
		protected string classValue;

		/// <summary>
		/// Each property stores and returns the value as given; a new instance has all four unset.
		/// </summary>
		public virtual ISite Site
		{
			get { return site; }
			set { site = value; }
		}

		public virtual IMdoDate EffectiveDate
		{
			get { return effectiveDate; }
			set { effectiveDate = value; }
		}

		public virtual IMdoDate ExpirationDate
		{
			get { return expirationDate; }
			set { expirationDate = value; }
		}

		public virtual string Value
		{
			get { return classValue; }
			set { classValue = value; }
		}
	}
}
