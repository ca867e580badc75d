using System.Text;

using veldania.med.mdo.dates;
using veldania.med.mdo.dao;
using veldania.med.mdo.site;

namespace veldania.med.mdo
{
	/// <summary>
	/// Container object for a meta-clincial data.
	/// This design with creation/start/end timestamp and an alternate siteID is used
	/// in several components - making it one object
	/// provides for a consistent model object in reporting
	/// and database interaction.
	/// </summary>
	public abstract class AbstractMetaClinData : AbstractClinicalData
	{
		protected string _alternateSiteId;
		/// <summary>
		/// All timestamps and the alternate id stay null until set.
		/// </summary>
		protected MdoDate _createTimeStamp;
		protected MdoDate _serviceStartTimeStamp;
		protected MdoDate _serviceStopTimeStamp;
		

#region properties

		public virtual MdoDate CreationTimeStamp
		{
			get {
				return _createTimeStamp;
			}
			set {
				this._createTimeStamp = value;
			}
		}


		public virtual MdoDate ServiceStartTimeStamp
		{
			get {
				return _serviceStartTimeStamp;
			}
			set {
				this._serviceStartTimeStamp = value;
			}
		}


		public virtual MdoDate ServiceStopTimeStamp
		{
			get {
				return _serviceStopTimeStamp;
			}
			set {
				this._serviceStopTimeStamp = value;
			}
		}


		public virtual string AlternateSiteId
		{
			get {
				return _alternateSiteId;
			}
			set {
				this._alternateSiteId = value;
			}
		}
#endregion


		public override string ToString ()
		{
			// The base text comes first. After it, only non-null values are appended, in this
			// order, so a record without them prints as its base.
			StringBuilder s = new StringBuilder( base.ToString () );
			if ( AlternateSiteId != null ) {
				s.Append (" altId:"); s.Append (AlternateSiteId);
			}
			if ( CreationTimeStamp != null ) {
				s.Append (" creationTime:"); s.Append (CreationTimeStamp);
			}
			if ( ServiceStartTimeStamp != null ) {
				s.Append (" srvStartTime:"); s.Append (ServiceStartTimeStamp);
			}
			if ( ServiceStopTimeStamp != null ) {
				s.Append (" srvStopTime:"); s.Append (ServiceStopTimeStamp);
			}
			return s.ToString ();
		}
	}
}
