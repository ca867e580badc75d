/*
 * Declares a note-based report with title, location, report type, original report ID, image
 * presence and count, and a tree path. It combines the header, text, linking, error and
 * detail-check contracts.
 */
using veldania.med.mdo.site;
using veldania.med.mdo.dates;
using veldania.med.mdo.text;
using veldania.med.mdo.dao;

namespace veldania.med.mdo
{
	public interface IReport: INoteHeader, IDetailErrorAware, ITextField,ILinkedReport, IDetailCheckable
	{
		string Title { get; }
		string Location { get; }
		IReportType ReportType { get; set; }
	    string OriginalReportID { get; }
	    bool IsImagePresent { get; }
	    int ImageCount { get; }
	    string TreePath { get; }
	}
}
