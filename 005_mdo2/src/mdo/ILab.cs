/*
 * Extends IBasicLab with read/write Diagnosis, ClinicalHx, Releaser, Pathologist, Miscellaneous,
 * ReportModified and SrReportModified strings. ICytology builds on this interface.
 */
namespace veldania.med.mdo
{
	public interface ILab : IBasicLab
	{
		string Diagnosis
		{
        get;set;
		}
		string ClinicalHx
		{
        get;set;
		}
		string Releaser
		{
        get;set;
		}
		string Pathologist
		{
        get;set;
		}
		string Miscellaneous
		{
        get;set;
		}
		string ReportModified
		{
        get;set;
		}
		string SrReportModified
		{
        get;set;
		}
	}
}
