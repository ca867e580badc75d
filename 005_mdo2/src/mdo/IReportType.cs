/*
 * Exposes read-only flags that classify a report among notes, addenda and interdisciplinary notes.
 */
namespace veldania.med.mdo
{
	public interface IReportType
	{
		bool IsIDNoteParent { get; }
		bool IsAddendaParent { get; }
        bool IsAddendum { get; }
        bool IsInterdisciplinaryNote { get; }
    }
}
