using veldania.med.mdo.text;
using veldania.med.mdo.dates;

namespace veldania.med.mdo
{
	/// <summary>
	/// Models the contents of the sixty-two report item containing captial electronic document
	/// information from the SIE/VistA system.
	/// </summary>
	/// <remarks>
	/// <para>
	/// Contents generally come from the ^TIU(8925) database global.  This object is a model for the 
	/// relevant pieces of the information which drive the 62 feature; such as the reported text,
	/// keywords for the document, processing or editorial state of the document, the identity of
	/// the author, protected status, the category of the report, visit and encounter information (visit level,
	/// procedure, diagnosis, discharge summary flag) to name a few.
	/// </para>
	/// <para>
	/// Also of note is the inheritence of a flag to indicate whether the full report is available
	/// from this one particular selected title indicator.
	/// </para>
	/// </remarks>
	public class C62Report : ReportDetail, IC62Report, ITextField
	{
		/// <summary>
		/// Every field starts null and nothing is parsed or checked here; values are whatever the
		/// caller sets.
		/// </summary>
		protected string _representation;
		protected string _btext;
		protected string _author;
		protected IMdoDate _docTimeStamp;
		protected string _docTitle;
		protected IMdoDate _dateofNote;
		protected string _docClass;
		protected IMdoDate _dateSigned;

#region properties

		public virtual IMdoDate DateSigned
		{
			get {
				return _dateSigned;
			}
			set {
				this._dateSigned = value;
			}
		}


		public virtual string DocClass
		{
			get {
				return _docClass;
			}
			set {
				this._docClass = value;
			}
		}


		public virtual IMdoDate DocTimeStamp
		{
			get {
				return _docTimeStamp;
			}
			set {
				this._docTimeStamp = value;
			}
		}
		
		
		/// <summary>
		/// Name of the Author
		/// </summary>
		public virtual string Author
		{
			get {
				return _author;
			}
			set {
				this._author = value;
			}
		}
				

		/// <summary>
		/// Name of Document
		/// </summary>
		public virtual string DocTitle
		{
			get {
				return _docTitle;
			}
			set {
				this._docTitle = value;
			}
		}
		
		
		/// <remarks>
		/// Synonymous with "Reference Date"
		/// </remarks>
		public virtual IMdoDate DateOfNote
		{
			get {
				return _dateofNote;
			}
			set {
				this._dateofNote = value;
			}
		}

		
		/// <summary>
		/// Gets the var representation of the contents of the report (12:32h9:14:291cp^A+2)
		/// Synonymous with "Represenation"
		/// </summary>
		public virtual string Representation
		{
			get {
				return _representation;
			}
			set {
				this._representation = value;
			}
		}


		/// <summary>
		/// Gets the user friendly version of the text of the report.
		/// </summary>
		/// <remarks>
		/// Synonymous with "Text"
		/// </remarks>
		public virtual string Text
		{
			// Text and Representation are separate fields; setting one does not change the other.
			get {
				return _btext;
			}
			set {
				this._btext = value;
			}
		}


#endregion
	}
}
