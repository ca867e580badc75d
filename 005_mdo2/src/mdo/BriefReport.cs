/*
 * Adds a name to the meta-clinical data base for brief report rows.
 */
using veldania.med.garrolor.exceptions;
using veldania.med.mdo.dates;
using veldania.med.mdo.dao;
using veldania.med.mdo.site;

namespace veldania.med.mdo
{
	public class BriefReport : AbstractMetaClinData , IBriefReport , IMdoRow , IFacilityInfoAware , ISiteIdIdentifiable , IProtocolAware , IDetailAware , INamedIdentifiable , IAltSiteIdAware , IServiceTimeStampable , IIdentifiableMutable , IIdentifiable
	{
		protected string _name;


#region properties

		public virtual string Name
		{
			get {
				return this._name;
			}
			set {
				this._name = value;
			}
		}
		#endregion


		/// <summary>
		/// The name is appended only when it is set, so an unnamed report prints exactly the base
		/// summary with its alternate site id and timestamps.
		/// </summary>
		public override string ToString ()
		{
			return ( this.Name == null ? base.ToString() : base.ToString() + " name:" + this.Name );
		}
	}
}
