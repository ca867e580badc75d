using veldania.med.mdo.text;
using veldania.med.mdo;

namespace veldania.med.mdo
{
	/// <summary>
	/// This report of note.
	/// </summary>
	public class AddendumReportType : IReportType
	{
		/// <summary>
		/// Gets a flag indicating if this report type is a
		/// parent of an ID Note.
		/// </summary>
		public bool IsIDNoteParent
		{
			// Every flag is constant: only IsAddendum is true, so this type never parents ID notes
			// or addenda.
			get {
				return false;
			}
		}
		
		
		/// <summary>
		/// Gets a flag indicating if this report type is a
		/// parent of an Addenda.
		/// </summary>
		public bool IsAddendaParent
		{
			get {
				return false;
			}
		}
		
		
		/// <summary>
		/// Gets a flag indicating whether this is an addendum type.
		/// </summary>
		public bool IsAddendum
		{
			get {
				return true;
			}
		}


		public bool IsInterdisciplinaryNote
		{
			get {
				return false;
			}
		}
	}
}
