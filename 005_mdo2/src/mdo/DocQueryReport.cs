namespace veldania.med.mdo
{
	using veldania.med.mdo.dates;
	
	/// <summary>This is the object that represents our browse & search results!</summary>
	public class DocQueryReport : AbstractNamedIdentifiable, IDocQueryReport
	{
		/// <summary> Was this an error entry?</summary>
		/// <returns> boolean
		/// </returns>
		/// <param name="errorEntry">
		/// </param>
		public virtual bool IsErrorEntry {
			// Plain holder for one browse or search result; nothing here is validated or derived.
			// The error flag stays false until a caller marks the entry as an error.
			get { return _errorEntry; }
			set { _errorEntry = value; }
		}
		
		/// <summary> What are the classifications?  String value</summary>
		/// <returns> String[]
		/// </returns>
		/// <param name="classification">
		/// </param>
		public virtual string[] ClassificationNames {
			// The array is stored and returned by reference, so later changes by the caller show
			// through. It stays null until set.
			get { return _classifications; }
			set { _classifications = value; }
		}
		
		/// <summary> What was the creation date?</summary>
		/// <returns> MdoDate
		/// </returns>
		/// <param name="creationDate">
		/// </param>
		public virtual MdoDate CreationTimeStamp {
			get { return _creationTime; }
			set { _creationTime = value; }
		}
		
		/// <summary> What was the service start time?</summary>
		/// <returns> MdoDate
		/// </returns>
		/// <param name="serviceStart">
		/// </param>
		public virtual MdoDate ServiceStartTimeStamp {
			get { return _svcStartTime; }
			set { _svcStartTime = value; }
		}
		
		/// <summary> What was the service stop time?</summary>
		/// <returns> MdoDate
		/// </returns>
		/// <param name="serviceStop">
		/// </param>
		public virtual MdoDate ServiceStopTimeStamp {
			get { return _svcEndTime; }
			set { _svcEndTime = value; }
		}
		
		/// <summary> Alternate site ID</summary>
		/// <returns> String
		/// </returns>
		/// <param name="siteId">
		/// </param>
		public virtual string AlternateSiteId {
			get { return _altSiteId; }
			set { _altSiteId = value; }
		}
		
		protected bool _errorEntry = false;
		
		protected string[] _classifications;
		
		/// <summary>
		/// The three timestamps are independent, and no ordering between service start and stop is
		/// enforced here.
		/// </summary>
		protected MdoDate _creationTime;
		
		protected MdoDate _svcStartTime;
		
		protected MdoDate _svcEndTime;
		
		protected string _altSiteId;
	}
}
