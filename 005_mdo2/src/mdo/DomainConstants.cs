/*
 * Shared string and integer constants used across the data objects. Request parameter keys are
 * camel-cased names, and the domain identifiers are the keys by which a data domain is requested.
 * The integer values encode a traversal direction and a three-state status. All members are
 * compile-time constants, so callers in other assemblies embed the values when they are compiled.
 */
namespace veldania.med.mdo
{
	/// <summary> Names of request parameters, data domain identifiers and
	/// miscellaneous values shared by the data objects.
	/// </summary>
	public class DomainConstants
	{
		#region Constants

		/// <summary>
		/// Keys for request parameters. Each value is the literal parameter name, so changing a
		/// string changes what callers must send or look up.
		/// </summary>
		public const string PATIENT_ID = "patientId";
		public const string FROM_DATE = "fromDate";
		public const string TO_DATE = "toDate";
		public const string MAX_RECORDS = "maxRecords";
		public const string USER_ID = "userId";
		public const string USER_SITE_ID = "userSiteId";
		public const string USER_PURPOSE_OF_USE = "userPurposeOfUse";
		public const string MACHINE_NAME = "machineName";
		/// <summary>
		/// The upper-case ERROR literal, kept apart from the parameter keys.
		/// </summary>
		public const string ERROR = "ERROR";

		/// <summary>
		/// Short text codes for patient or medication categories, compared as exact strings.
		/// </summary>
		public const string INPATIENT = "In";
		public const string OUTPATIENT = "Out";
		public const string IV = "IV";
		public const string UNIT_DOSE = "Unit Dose";
		public const string RX = "Rx";
		public const string NON_VA = "Non-VA";
	
		// Identifiers of the data domains that can be requested.

		#region Domains
		public const string ALERTS = "alerts";
		/// <summary>
		/// Domain identifiers are not all cased the same way (for example allRxIVs, ConsultsVA,
		/// DischSums, ProgressNotes). Each must stay exactly as written, since it is matched as a
		/// literal key.
		/// </summary>
		public const string ALL_RX_IVS = "allRxIVs";
		public const string ANATOMIC_PATH_SUMMARIES = "anatomicPathSummaries";
		public const string APPOINTMENTS = "appointments"; 
		public const string BLOOD_BANK_SUMMARIES = "bloodBankSummaries";
		public const string CHEM_HEM = "chemHem";
		public const string CONSULTS = "consults";
		public const string CONSULTS_VA = "ConsultsVA";
		public const string CUMULATIVE_LAB_REPORTS = "cumulativeLabReports";
		public const string CURRENT_ORDERS = "currentOrders";
		public const string CYTOLOGY = "cytology";
		public const string DISC_SUM = "DischSums";
		public const string ELEC_MICRO = "elecMicro";
		public const string FAMILY_HISTORY = "familyHistory";
		public const string IMAGING_REPORTS = "imagingReports";
		public const string LAB_STATUS_SUMMARIES = "labStatusSummaries";
		public const string LAB_TEST_SUMMARIES = "labTestSummaries";
		public const string MED_PROC = "medProc";
		public const string MEDICATIONS = "medications";
		public const string MICRO = "micro";
		public const string MICRO_SUMMARIES = "microSummaries";
		public const string NWHIN_REPORTS = "NwhinReports";
		public const string OTHER_HISTORY = "otherHistory"; 
		public const string PATHOLOGY_STUDIES = "pathologyStudies";
		public const string PATIENT_PAGES = "patientPages";
		public const string PROBLEMS = "problems";
		public const string PCP = "pcp";
		public const string PROGRESS_NOTES = "ProgressNotes";
		public const string PROGRESS_NOTES_TEXT = "ProgressNotesText";
		public const string PROGRESS_NOTES_2 = "progressNotes2";
		public const string QUESTIONNAIRES = "questionnaires";
		public const string RADIOLOGY_REPORTS = "RadiologyReports";
		public const string RXOP = "rxop";
		public const string SOCIAL_HISTORY = "socialHistory";
		public const string SURGERY_REPORTS = "SurgeryReports";
		public const string SURG_PATH = "SurgicalPathology";
		public const string TEAM_REPORTS = "teamRpts";
		public const string VITALS = "vitals";
		public const string TRANSFORM_AND_FILTER = "transformAndFilter";
		#endregion // Domains

		// Miscellaneous
		public const int FORWARD_DIRECTION = 1;
		/// <summary>
		/// Direction values are +1 and -1, so a caller can multiply by them to flip an ordering.
		/// </summary>
		public const int REVERSE_DIRECTION = - 1;
		/// <summary>
		/// Status codes run 0 to 2, in the order active, pending, inactive.
		/// </summary>
		public const int ACTIVE = 0;
		public const int PENDING = 1;
		public const int INACTIVE = 2;  
		#endregion // Constants
	}
}
