namespace veldania.med.mdo
{
	/// <summary>A plain report that has addenda.</summary>
	public class PlainReportTypeWithAddenda : PlainReportType
	{
		/// <summary></summary>
		public override bool IsAddendaParent {
			// This is a constant, so every report of this type counts as an addenda parent.
			get { return true; }
		}
	}
}
