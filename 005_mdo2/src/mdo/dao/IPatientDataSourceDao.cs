/*
 * Declares the full set of patient reads a data source DAO offers, on top of the connection, site,
 * visit and questionnaire contracts it inherits. Most methods take a patient id string (dfn, ptId
 * or pid) and an ITimeInterval; a few take an IPatient, an IUser or an IReportRequest instead.
 * Results come back in three shapes: an ITextRecord holding a report as text, an untyped IList of
 * rows, or a typed array of rows. Callers reading the IList results must cast each element
 * themselves.
 */
using System.Collections;
using System.Collections.Generic;
using veldania.med.mdo.dates;
using veldania.med.mdo.person;
using veldania.med.mdo.site;

namespace veldania.med.mdo.dao
{
	/// <summary>
	/// Reads one patient's data from one source. The domain methods MultiSiteDao reaches by reflection are
	/// declared here, on this interface itself (GetMethod does not search base interfaces).
	/// </summary>
	public interface IPatientDataSourceDao : IConnectable, ISiteAware, IUserPatientVisitable, IHistQuestFormsDao
	{
		/// <summary>
		/// Read-only here. DaoWiring registers its DAOs under "protocol_" plus a protocol name
		/// (VISTA, FHIE, multiSite, CDS, NHIN, DAS).
		/// </summary>
		string Protocol { get; }
		/// <summary>
		/// This is the only settable property, yet the domain methods still take the patient as an
		/// argument.
		/// </summary>
		string LocalPatientId { get; set; }
		ITextRecord getAbnormalMedicineRptMDO(string dfn, ITimeInterval interval);
		IList getActiveIVs(string ptId, ITimeInterval interval);
		IList getActiveOutpatientRx(string ptId, ITimeInterval interval);
		/// <summary>
		/// Takes no patient. getAhReport takes a list of the IAHComponent type returned here,
		/// together with a patient id.
		/// </summary>
		IList<IAHComponent> getAdhocComponents();
		ITextRecord getAdmDischMDO(string dfn, ITimeInterval interval);
		ITextRecord getAdvanceDirectiveMDO(string dfn, ITimeInterval interval);
		IAHCompFile getAHCompFile(string compSegment);
		string getAhReport(string pid, IList<IAHComponent> aComponents);
		/// <summary>
		/// Both methods return arrays of IAHSubComp entries: this one is keyed by a file string,
		/// getAHSubCompPreDef by a segment string.
		/// </summary>
		IAHSubComp[] getAHSubComp(string file);
		IAHSubComp[] getAHSubCompPreDef(string segSub);
		/// <summary>
		/// DaoWiring keys the multi-site InvalidNkaFilter list under "AllergyRptMDOs", which is
		/// this method's name without its get prefix.
		/// </summary>
		IList getAllergyRptMDOs(IPatient patient, ITimeInterval interval);
		IList getAllMedications(string ptId, ITimeInterval interval);
		IRxIV[] getAllRxIVMDOs(string dfn, ITimeInterval interval);
		ITextRecord getAutopsyMDO(string dfn);
		ITextRecord getBloodAvailabilityMDO(string dfn, ITimeInterval interval);
		ITextRecord getBloodBankMDO(string dfn);
		ITextRecord getBloodTransfusionMDO(string dfn, ITimeInterval interval);
		ITextRecord getBriefMedicineRptMDO(string dfn, ITimeInterval interval);
		ITextRecord getChartCopySummaryMDO(string dfn, ITimeInterval interval);
		/// <summary>
		/// One of three reads that take an int alongside the interval; getCurrentOrderMDOs and
		/// getVitalsMDOs are the others, and each names that int differently.
		/// </summary>
		IList getChemHemMDOs(IPatient patient, ITimeInterval interval, int recLimit);
		ITextRecord getClinicalWarningMDO(string dfn, ITimeInterval interval);
		ITextRecord getCompPenMDO(string dfn, ITimeInterval interval);
		IList getConsultsVA(IUser user, IPatient patient, ITimeInterval interval);
		ITextRecord getCrisisNoteMDO(string dfn, ITimeInterval interval);
		IList getCurrentOrderMDOs(string dfn, ITimeInterval interval, int maxRecs);
		ICytology[] getCytologyMDOs(string pid, ITimeInterval interval);
		ITextRecord getCytopathologyMDO(string dfn);
		ITextRecord getDailyOrderSummaryMDO(string dfn);
		/// <summary>
		/// Takes an IPatient with no interval and returns a text record rather than a date value.
		/// </summary>
		ITextRecord getDeceasedDate(IPatient patient);
		IDemographicsRpt[] getDemographicsRptMDOs(string dfn);
		ITextRecord getDieteticProfileMDO(string dfn);
		IDieteticReport[] getDietRptMDOs(string dfn, ITimeInterval interval);
		ITextRecord getDisabilityRptMDO(string dfn, ITimeInterval interval);
		ITextRecord getDischargeDxMDO(string dfn, ITimeInterval interval);
		ITextRecord getDischargeMDO(string dfn, ITimeInterval interval);
		IList getDischSum(IUser user, IPatient patient, ITimeInterval interval);
		ITextRecord getEducationRptMDO(string dfn, ITimeInterval interval);
		IBasicLab[] getElectronMicroscopyMDO(string dfn, ITimeInterval interval);
		ITextRecord getExpandedAdtMDO(string dfn, ITimeInterval interval);
		ITextRecord getFullCaptionedMedicineRptMDO(string dfn, ITimeInterval interval);
		ITextRecord getFullMedicineRptMDO(string dfn, ITimeInterval interval);
		ITextRecord getFutureClinicVisitMDO(string dfn, ITimeInterval interval);
		ITextRecord getGafScoreRptMDO(string dfn, ITimeInterval interval);
		ITextRecord getGenericDieteticRptMDO(string dfn, ITimeInterval interval);
		ITextRecord getHealthFactorRptMDO(string dfn, ITimeInterval interval);
		/// <summary>
		/// Returns a plain string rather than an ITextRecord, as getAhReport does.
		/// </summary>
		string getHealthSummary(string pid, string ID, string title, string sourceSiteId);
		IHealthSummaryList getHealthSummaryList();
		IIcdRpt[] getIcdProcMDOs(string dfn, ITimeInterval interval);
		IIcdRpt[] getIcdSurgeryMDOs(string dfn, ITimeInterval interval);
		ITextRecord getImmunizationRptMDO(string dfn, ITimeInterval interval);
		IInsuranceRpt[] getInsuranceRptMDOs(string dfn);
		ILabOrder[] getLabOrderMDOs(string dfn, ITimeInterval interval);
		ITextRecord getLatestEducationRptMDO(string dfn, ITimeInterval interval);
		ITextRecord getLatestExamRptMDO(string dfn, ITimeInterval interval);
		ITextRecord getMedAdminHxMDO(string dfn, ITimeInterval interval);
		ITextRecord getMedAdminLogMDO(string dfn, ITimeInterval interval);
		IMedProcReport[] getMedProcReportMDOs(IPatient patient, ITimeInterval interval);
		IMicrobiology[] getMicrobiologyMDOs(string pid, ITimeInterval interval);
		INutritionalAssessment[] getNutritionalAssessmentMDOs(string dfn, ITimeInterval interval);
		INutritionalStatus[] getNutritionalStatusMDOs(string dfn, ITimeInterval interval);
		ITextRecord getOpEncounterMDO(string dfn, ITimeInterval interval);
		ITextRecord getOrderSummaryMDO(string dfn, ITimeInterval interval);
		IList getOtherMeds(string ptId, ITimeInterval interval);
		ITextRecord getOutpatientDxRptMDO(string dfn, ITimeInterval interval);
		ITextRecord getOutpatientRxProfileMDO(string dfn);
		ITextRecord getPastClinicVisitMDO(string dfn, ITimeInterval interval);
		/// <summary>
		/// getPatientPage and getTeamRpt take no arguments at all, so what they report on cannot
		/// come from a parameter.
		/// </summary>
		ITextRecord getPatientPage();
		IList getPatientProblemMDOs(IPatient patient, ITimeInterval interval);
		/// <summary>
		/// Takes an IReportRequest in place of separate patient and interval arguments, as
		/// getProgressNotes does.
		/// </summary>
		IList getPathologyStudies(IReportRequest request);
		ITextRecord getProvidedTxRptMDO(string dfn, ITimeInterval interval);
		IList getRadiologyReports(IUser user, IPatient patient, ITimeInterval interval);
		IList getRxopMDOs(IPatient patient, ITimeInterval interval);
		IPatientSensitivity getSensitivity(IPatient patient);
		ITextRecord getSkinTestRptMDO(string dfn, ITimeInterval interval);
		ISuppFeeding[] getSuppFeedingMDOs(string dfn, ITimeInterval interval);
		IList getSurgeryReports(IUser user, IPatient patient);
		IList getSurgicalPathology(IUser user, IPatient patient, ITimeInterval interval);
		ITextRecord getSurgicalPathologyRpt(string dfn);
		ITextRecord getTeamRpt();
		ITextRecord getTransferMDO(string dfn, ITimeInterval interval);
		ITextRecord getTreatingSpecialtyMDO(string dfn, ITimeInterval interval);
		ITubeFeeding[] getTubeFeedingMDOs(string dfn, ITimeInterval interval);
		IUnitDose[] getUnitDoseMDOs(string dfn, ITimeInterval interval);
		IList getVitalsMDOs(IPatient patient, ITimeInterval ITimeInterval, int nrex);
		/// <summary>
		/// Takes no arguments and returns nothing; getSensitivity is the read that returns an
		/// IPatientSensitivity for a patient.
		/// </summary>
		void sendSensitivityBulletin();
		/// <summary>
		/// DaoWiring's DAS header map holds a "ProgressNotes" entry beside the "notes" entry;
		/// "ProgressNotes" matches this method's name without get.
		/// </summary>
		IList getProgressNotes(IReportRequest request);
	}
}
