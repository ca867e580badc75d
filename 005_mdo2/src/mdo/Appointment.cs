/*
 * Holds an appointment row's timestamp, title, text and status over the clinical-data base as
 * non-virtual read-write properties, so subclasses can hide them but not override them. All four
 * fields start null, and ToString is inherited, so the summary lists only the base fields.
 */
using veldania.med.mdo.dates;
using veldania.med.mdo.dao;
using veldania.med.mdo.site;
using veldania.med.mdo.text;

namespace veldania.med.mdo
{
	public class Appointment : AbstractClinicalData , IAppointment , IMdoRow , IFacilityInfoAware , ISiteIdIdentifiable , IProtocolAware , IDetailAware , ITextField , IIdentifiable , IStatusAware
	{
		protected IMdoDate _timestamp;
		protected string _title;
		protected string _text;
		protected string _status;


#region properties

		public IMdoDate Timestamp
		{
			get {
				return this._timestamp;
			}
			set {
				this._timestamp = value;
			}
		}

		
		public string Title
		{
			get {
				return this._title;
			}
			set {
				this._title = value;
			}
		}


		public string Text
		{
			get {
				return this._text;
			}
			set {
				this._text = value;
			}
		}


		public string Status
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
