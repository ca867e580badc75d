/*
 * The plain type answers false to all four flags, and each subclass sets one flag to true and
 * keeps the flags its parent set.
 */
namespace veldania.med.mdo
{
	/// <summary></summary>
	public class PlainReportType : IReportType
	{
		/// <summary></summary>
		public virtual bool IsIDNoteParent {
			get { return false; }
		}
		
		/// <summary></summary>
		public virtual bool IsAddendaParent {
			get { return false; }
		}
		
		/// <summary></summary>
		public virtual bool IsAddendum {
			get { return false; }
		}
		
		/// <summary></summary>
		public virtual bool IsInterdisciplinaryNote {
			get { return false; }
		}
	}
	
	/// <summary></summary>
	public class IDNoteReportType : PlainReportType
	{
		/// <summary></summary>
		public override bool IsInterdisciplinaryNote {
			// Every ID note type below inherits this true flag.
			get { return true; }
		}
	}
	
	/// <summary></summary>
	public class IDNoteAddendumReportType : IDNoteReportType
	{
		/// <summary></summary>
		public override bool IsAddendum {
			// Interdisciplinary and addendum are true.
			get { return true; }
		}
	}
	
	/// <summary></summary>
	public class IDNoteParentReportType : IDNoteReportType
	{
		/// <summary></summary>
		public override bool IsIDNoteParent {
			// Interdisciplinary and note-parent are true, and addenda-parent stays false.
			get { return true; }
		}
	}

	/// <summary></summary>
	public class IDNoteParentWithAddendaReportType : IDNoteParentReportType
	{
		/// <summary></summary>
		public override bool IsAddendaParent {
			// Adds addenda-parent to the note-parent flags, so three flags are true.
			get { return true; }
		}
	}
	
	/// <summary></summary>
	public class IDNoteWithAddendaReportType : IDNoteReportType
	{
		/// <summary></summary>
		public override bool IsAddendaParent {
			// Interdisciplinary and addenda-parent are true, but not note-parent.
			get { return true; }
		}
	}
}
