/*
 * Holds one chemistry or hematology test result: test name, result value, units, reference range,
 * flag, comment, specimen, panel and panel date, location, result id and status, timestamp and an
 * integer sort key. The properties from Comment through Units are virtual. ResultId onward are not
 * virtual, so subclasses cannot override them.
 */
using veldania.med.mdo.dates;
using veldania.med.mdo.dao;
using veldania.med.mdo.site;

namespace veldania.med.mdo
{
	/// <summary>
	/// Test results for chemistry and hematology.
	/// </summary>
	public class ChemHem : AbstractClinicalData, IChemHem
	{
		/// <summary>
		/// String fields start empty, so a row missing some values still reads back empty strings
		/// rather than null; the timestamp stays null until set.
		/// </summary>
		protected string comment = "";
		protected string flag = "";
		protected string name = "";
		protected string refRange = "";
		protected string result = "";
		protected string specimen = "";
		protected IMdoDate timestamp;

		protected string units = "";
		protected string resultId = "";
		protected string resultStatus = "";
		protected string panel = "";
		protected string panelDate = "";
		protected string location = "";
		/// <summary>
		/// The sort key defaults to zero, and nothing in this class assigns it, so ordering depends
		/// on whoever builds the row.
		/// </summary>
		protected int sortKey;

#region properties

		public virtual string Comment
		{
			get {
				return this.comment;
			}
			set {
				this.comment = value;
			}
		}
		
		
		public virtual string Flag
		{
			get {
				return this.flag;
			}
			set {
				this.flag = value;
			}
		}
		
		
		public virtual string Name
		{
			get {
				return this.name;
			}
			set {
				this.name = value;
			}
		}
		
		
		public virtual string RefRange
		{
			get {
				return this.refRange;
			}
			set {
				this.refRange = value;
			}
		}
		
		
		public virtual string Result
		{
			get {
				return this.result;
			}
			set {
				this.result = value;
			}
		}
		
		
		public virtual string Specimen
		{
			get {
				return this.specimen;
			}
			set {
				this.specimen = value;
			}
		}
		
		
		public virtual IMdoDate Timestamp
		{
			get {
				return this.timestamp;
			}
			set {
				this.timestamp = value;
			}
		}
		

		public virtual string Units
		{
			get {
				return this.units;
			}
			set {
				this.units = value;
			}
		}

		
		public string ResultId
		{
			get {
				return resultId;
			}
			set {
				this.resultId = value;
			}
		}

		
		public string ResultStatus
		{
			get {
				return resultStatus;
			}
			set {
				this.resultStatus = value;
			}
		}

		
		public string Panel
		{
			get {
				return panel;
			}
			set {
				this.panel = value;
			}
		}

		
		/// <summary>
		/// The panel date is kept as a string, unlike the IMdoDate timestamp, so it is not parsed
		/// or compared as a date here.
		/// </summary>
		public string PanelDate
		{
			get {
				return panelDate;
			}
			set {
				this.panelDate = value;
			}
		}

		
		public string Location
		{
			get {
				return location;
			}
			set {
				this.location = value;
			}
		}

		
		public int SortKey
		{
			get {
				return sortKey;
			}
			set {
				this.sortKey = value;
			}
		}
#endregion
	}
}
