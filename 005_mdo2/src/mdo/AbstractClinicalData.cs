
/*
 * Serves as the base for clinical data rows, adding site, facility, protocol, annotation, a row
 * number and two flags to the inherited id. Properties are plain virtual accessors with no checks.
 * ToString builds a space-separated label:value summary of the row.
 */
using veldania.med.garrolor.exceptions;
using System.Text;
using veldania.med.mdo.dates;
using veldania.med.mdo.dao;
using veldania.med.mdo.site;


namespace veldania.med.mdo
{
	public abstract class AbstractClinicalData :   Identifiable,  IMdoRow,   IFacilityInfoAware,   ISiteIdIdentifiable,   IProtocolAware,   IDetailAware
	{
		/// <summary>
		/// Row id defaults to -1, and ToString always prints it whether or not it was ever set.
		/// </summary>
		protected int rowId = -1;
		protected string siteId;
		protected string facility;
		protected string protocol;
		protected string annotation;
		/// <summary>
		/// Detail availability starts true, so a row reports detail as available until something
		/// clears the flag; the error-entry flag starts false.
		/// </summary>
		protected bool _detailAvailable = true;
		protected bool errorEntry = false;


#region properties

		public virtual string Annotation
		{
			get {
				return annotation;
			}
			set {
				annotation = value;
			}
		}


		public virtual string Facility
		{
			get {
				return facility;
			}
			set {
				facility = value;
			}
		}


		public virtual string Protocol
		{
			get {
				return protocol;
			}
			set {
				protocol = value;
			}
		}


		public virtual int RowId
		{
			get {
				return rowId;
			}
			set {
				rowId = value;
			}
		}


		public virtual string SiteId
		{
			get {
				return siteId;
			}
			set {
				siteId = value;
			}
		}


		/// <summary>
		/// Access to the flag indicating whether a detail report is accessible
		/// in the report throug the report type interface.
		/// </summary>
		public virtual bool IsDetailAvailable
		{
			get {
				return this._detailAvailable;
			}
			set {
				this._detailAvailable = value;
			}
		}



		public virtual bool IsErrorEntry
		{
			get {
				return errorEntry;
			}
			set {
				this.errorEntry = value;
			}
		}

#endregion


		/// <summary>
		/// Each string member is appended only when non-null, so unset values drop out of the
		/// output, while row id and both flags are always written. For example, an instance with
		/// only Id "7" set yields " id:7 rowId:-1 errorEntry:False detailAvailable:True".
		/// </summary>
		public override string ToString ()
		{
			StringBuilder sb = new StringBuilder (); 
			string val = this.Id;
			if (val != null) {
				sb.Append (" id:"); 	sb.Append (val);
			}
			val = this.Facility;
			if (val != null) {
				sb.Append (" facility:"); sb.Append (val);
			}
			val = this.SiteId;
			if (val != null) {
				sb.Append (" siteId:"); sb.Append (val);
			}
			val = this.Protocol;
			if (val != null) {
				sb.Append (" protocol:"); sb.Append (val);
			}
			val = this.Annotation;
			if (val != null) {
				sb.Append (" annotation:"); sb.Append (val);
			}
			sb.Append (" rowId:"); sb.Append (this.RowId);
			sb.Append (" errorEntry:"); sb.Append (this.IsErrorEntry);
			sb.Append (" detailAvailable:"); sb.Append (this.IsDetailAvailable);
			return sb.ToString();
		}
	}
}
