/*
 * Declares a linked imaging report and note header that adds an integer case number and a status.
 */
using veldania.med.mdo.dao;

namespace veldania.med.mdo
{
	public interface IImagingReport : IReport, ILinkedReport, INoteHeader
	{
		int CaseNum
		{
            set;
            get;
		}
		string Status
		{
			set;
			get;
		}
	}
}
