/*
 * Adds a name and status to clinical data for medication rows. Most of the listed interfaces are
 * already declared by AbstractClinicalData, so name and status are the only new members here.
 */
using veldania.med.garrolor.exceptions;
using veldania.med.mdo.dates;
using veldania.med.mdo.dao;
using veldania.med.mdo.site;

namespace veldania.med.mdo
{
	public abstract class AbstractMedication :  AbstractClinicalData,  IBasicMedication,  IMdoRow,   IFacilityInfoAware,   ISiteIdIdentifiable,   IProtocolAware,   IDetailAware,   IIdentifiable,   IStatusAware
	{
		protected string _name;
		protected string _status;
		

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


		public virtual string Status
		{
			get {
				return this._status;
			}
			set {
				this._status = value;
			}
		}
		
#endregion
	}
}
