/*
 * Models one allergy report row on top of the clinical-data base. It adds reactants, type,
 * observation type, message, text, status and a timestamp, plus two detail-tracking flags.
 * Assigning Text also marks the row as checked for detail, so callers can tell whether a detail
 * lookup has already been done. ToString extends the base summary with every non-null field and
 * both flags.
 */
using System;
using System.Text;

using veldania.med.mdo.dates;
using veldania.med.mdo.dao;
using veldania.med.mdo.site;
using veldania.med.mdo.text;

namespace veldania.med.mdo
{
	public class AllergyRpt : AbstractClinicalData , IAllergyRpt , IMdoRow , IFacilityInfoAware , ISiteIdIdentifiable , IProtocolAware , IDetailAware , IIdentifiable , IDetailErrorAware , ITextField , IDetailCheckable , IStatusAware
	{
		protected string _status;
		protected IMdoDate _timestamp;
		/// <summary>
		/// This flag is set either directly or as a side effect of assigning Text, and it stays
		/// false on a new instance.
		/// </summary>
		protected bool checkedForDetail;
		protected bool detailErrored;
		protected string message;
		protected string observationType;
		protected string reactants;
		protected string text;
		protected string type;


#region properties

		public virtual string Text
		{
			get {
				return this.text;
			}
			set {
				this.text = value;
				// Any assignment, even null, counts as having checked for detail, which lets
				// callers skip a repeat lookup once text has been fetched.
				checkedForDetail = true;
			}
		}
		
		
		public string Message
		{
			get {
				return this.message;
			}
			set {
				this.message = value;
			}
		}
		
		
		public string ObservationType
		{
			get {
				return this.observationType;
			}
			set {
				this.observationType = value;
			}
		}
		
		
		public string Reactants
		{
			get {
				return this.reactants;
			}
			set {
				this.reactants = value;
			}
		}
		
		
		public IMdoDate Timestamp
		{
			get {
				return this._timestamp;
			}
			set {
				this._timestamp = value;
			}
		}
		
		
		public string Type
		{
			get {
				return this.type;
			}
			set {
				this.type = value;
			}
		}
		

		public bool IsDetailErroredOut
		{
			get {
				return this.detailErrored;
			}
			set {
				this.detailErrored = value;
			}
		}

		/// <summary>
		/// Accessor to the checkedForDetail property.
		/// </summary>
		/// <returns>The checked-for-detail flag.</returns>
		/// <remarks>
		/// This is useful as external code (such as command beans) may want to check
		/// to determine whether or not additional work needs to be done (hit the Dao to
		/// find the data) or alert the user to the unavailability of additoinal detail.
		/// </remarks>
		public bool IsCheckedForDetail
		{
			get {
				return this.checkedForDetail;
			}
			set {
				this.checkedForDetail = value;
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

		/// <summary>
		/// Output begins with ALLERGY= followed by the base summary. For example, a row with only
		/// Type "drug" set gives "ALLERGY= rowId:-1 errorEntry:False detailAvailable:True type:drug
		/// checkedForDetail:False detailErrored:False".
		/// </summary>
		public override string ToString ()
		{
			StringBuilder sb = new StringBuilder (); 
			sb.Append ("ALLERGY="); sb.Append (base.ToString ());
			if ( Reactants != null ) {
				sb.Append (" reactants:"); sb.Append (Reactants);
			}
			if ( Type != null ) {
				sb.Append (" type:"); sb.Append (Type);
			}
			if ( Timestamp != null ) {
				sb.Append (" timestamp:"); sb.Append (Timestamp);
			}
			if ( ObservationType != null ) {
				sb.Append (" observationType:"); sb.Append (ObservationType);
			}
			if ( Text != null ) {
				sb.Append (" text:"); sb.Append (Text);
			}
			if ( Message != null ) {
				sb.Append (" message:"); sb.Append (Message);
			}
			// Status is written with only a leading space and no label, so it appears as a bare
			// value just before the two flags.
			if ( Status != null ) {
				sb.Append (" "); sb.Append (Status);
			}
			sb.Append (" checkedForDetail:"); sb.Append (IsCheckedForDetail);
			sb.Append (" detailErrored:"); sb.Append (IsDetailErroredOut);
			return sb.ToString ();
		}
	}
}
