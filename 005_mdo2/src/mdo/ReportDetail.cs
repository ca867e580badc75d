/*
 * Adds a media type string and an untyped report object to clinical data. The object is stored as
 * given, so callers must cast it back to whatever type they placed there.
 */
using veldania.med.mdo.dao;
using veldania.med.mdo.site;

namespace veldania.med.mdo
{
	public class ReportDetail : AbstractClinicalData , IReportDetail , IMdoRow , IFacilityInfoAware , ISiteIdIdentifiable , IProtocolAware , IDetailAware , IIdentifiable
	{
		protected string _mediaType;
		protected object _reportObject;


#region properties

		public string MediaType
		{
			get {
				return this._mediaType;
			}
			set {
				this._mediaType = value;
			}
		}


		public object ReportObject
		{
			get {
				return this._reportObject;
			}
			set {
				this._reportObject = value;
			}
		}
#endregion
	}
}
