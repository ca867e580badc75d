using System.Collections;
using veldania.med.mdo.person;

namespace veldania.med.mdo.dao.vista
{
	/// <summary>
	/// The data only a VistA site gives: alerts, the primary care provider, appointments, imaging reports,
	/// medications, person classes and the text summaries.
	/// </summary>
	public interface IVistaDataSourceDao : IPatientDataSourceDao
	{
		IList getAlerts();
		IPersonClass[] getPersonClassEntries(string id);
		ITextRecord getAnatomicPathologySummary();
		/// <summary>
		/// Returns raw caret-delimited records. ParseHelper.toAppointments turns records of this
		/// shape into IAppointment objects.
		/// </summary>
		string[] getAppointmentRecords();
		ITextRecord getBloodBankSummary();
		/// <summary>
		/// The offset is passed through as given. This interface does not fix its unit.
		/// </summary>
		ITextRecord getCumulativeReport(int dateOffset);
		/// <summary>
		/// Returns raw records of the shape ParseHelper.toImagingReports reads.
		/// </summary>
		string[] getImagingReportRecords();
		ITextRecord getLabStatusSummary(int dateOffset);
		ITextRecord getLabTestSummary(int dateOffset);
		/// <summary>
		/// Returns objects, unlike the string[] record methods.
		/// </summary>
		IList getMedicationMDOs();
		ITextRecord getMicrobiologySummary(int dateOffset);
		string[] getPcpRecords();
	}
}
