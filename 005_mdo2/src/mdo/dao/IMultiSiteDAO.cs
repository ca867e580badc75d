/*
 * Serves patient data across several sites through an array of patient data DAOs, each of which
 * can also be looked up by site ID. setDAOs receives the bundle declared in IMultiSiteData, and
 * setup progress and failure are exposed through separate members. Nearly all set methods take a
 * patient and return nothing; SetDetail is the only one that returns a value. Connections can be
 * closed all at once or for all but a chosen list of sites, and the whole object is cancellable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using veldania.med.garrolor.util.metrics;
using veldania.med.mdo.dates;
using veldania.med.mdo.person;

namespace veldania.med.mdo.dao
{
    public interface IMultiSiteDAO : ICancellable,IPatientDetailDao
	{
		/// <summary>
		/// This is counted separately from SiteCount, which is declared further down, and nothing
		/// in the interface requires the two counts to match.
		/// </summary>
		int DaoCount { get; }

        /// <summary>
        /// Holds the whole set of patient data DAOs; getDAO offers a lookup of a single DAO by site
        /// ID string.
        /// </summary>
        IPatientDataSourceDao[] DAOs { get; }

        IExceptionSite[] ExceptionSites { get; }

	    /// <summary>
	    /// Pairs with getLastCallTimer, which hands back a StopWatch.
	    /// </summary>
	    void clearLastCallTimer();

		/// <summary>
		/// disconnectAllExcept below is the narrower form: it takes an array of site IDs whose
		/// connections are to be kept.
		/// </summary>
		void disconnectAll();

        void disconnectAllExcept(string[] siteIdsToKeep);

        /// <summary>
        /// Each AH method is keyed by a site ID string. This one returns IAHComponent entries, the
        /// same element type getAhReport accepts in its component list.
        /// </summary>
        IAHComponent[] getAdhocComponents(string siteId);

        IAHCompFile getAHCompFile(string compName, string siteID);

		/// <summary>
		/// Identifies the patient by a pid string rather than an IPatient, takes the chosen
		/// components as a generic list, and returns the report as text records.
		/// </summary>
		ITextRecord[] getAhReport(string pid, IList<IAHComponent> aComponents, string siteId);

        /// <summary>
        /// getAHSubComp takes a file name and getAHSubCompPreDef takes a segSub string; both work
        /// on a single site.
        /// </summary>
        IAHSubComp[] getAHSubComp(string file, string siteID);

        IAHSubComp[] getAHSubCompPreDef(string segSub, string siteId);

        /// <summary>
        /// Takes no patient or site and returns a non-generic list, so callers must cast each
        /// element.
        /// </summary>
        IList getAlerts();

		IPatientDataSourceDao getDAO(String siteID);

        /// <summary>
        /// Like getAhReport, this takes the patient as a pid string; the summary is chosen by ID
        /// and title for one site, and getHealthSummaryList returns that site's IHealthSummaryList.
        /// </summary>
        ITextRecord[] getHealthSummaries(string pid, string summaryID, string title, string siteId);

        IHealthSummaryList getHealthSummaryList(string siteId);

		StopWatch getLastCallTimer();

		/// <summary>
		/// Pairs with isReportPersonClassPossible, which takes the same IReport argument and
		/// returns a bool.
		/// </summary>
		IPersonClass[] getPersonClassEntries(IReport report);

		/// <summary>
		/// Setup state is spread over this exception, isDaoSetupDone and IsDaoSetupRunning, so a
		/// caller has to read them together to tell a finished, running or failed setup apart.
		/// </summary>
		Exception SetupException { get; }

		int SiteCount { get; }

        /// <summary>
        /// Returns the site list as a single string, not as an array.
        /// </summary>
        String getSiteList();	
	
        bool isDaoSetupDone();

        bool IsDaoSetupRunning { get; }

		bool isReportPersonClassPossible(IReport report);

		void sendSensitivityBulletins();

        /// <summary>
        /// Nearly all set methods that follow take a patient, most of them with an ITimeInterval,
        /// and return void, so they hand nothing back to the caller.
        /// </summary>
        void setAbnormalMedicineRpts(IPatient patient, ITimeInterval t);

        void setActiveIVs(IPatient patient, ITimeInterval interval);

        void setActiveOutpatientRx(IPatient patient, ITimeInterval interval);

        void setAdmDischs(IPatient patient, ITimeInterval t);

        void setAdvanceDirectives(IPatient patient, ITimeInterval t);

        void setAllergyRpts(IPatient patient, ITimeInterval t);

        void setAllMedications(IPatient patient, ITimeInterval interval);

        void setAllRxIVs(IPatient patient, ITimeInterval t);

        void setAnatomicPathologySummaries(IPatient patient);

        void setAppointments(IPatient patient);

        void setAutopsyRpts(IPatient patient);

        void setBloodAvailabilityRpts(IPatient patient, ITimeInterval t);

        void setBloodBankRpts(IPatient patient);

        void setBloodBankSummaries(IPatient patient);

        void setBloodTransfusionRpts(IPatient patient, ITimeInterval t);

        void setBriefMedicineRpts(IPatient patient, ITimeInterval t);

        void setChartCopySummaries(IPatient patient, ITimeInterval t);

        /// <summary>
        /// This is one of four set methods with a record cap: maxPerSite here, recLimit in
        /// setConsults, maxRecs in setCurrentOrders and n in setProgressNotes.
        /// </summary>
        void setChemHem(IPatient patient, ITimeInterval timeInterval, int maxPerSite);

        void setClinicalWarnings(IPatient patient, ITimeInterval t);

        void setCompPens(IPatient patient, ITimeInterval t);

        void setConsults(IPatient patient, ITimeInterval interval, int recLimit);

        void setCrisisNotes(IPatient patient, ITimeInterval t);

        void setCumulativeLabReports(IPatient patient, ITimeInterval interval);

        void setCurrentOrders(IPatient patient, ITimeInterval t, int maxRecs);

        void setCytology(IPatient patient, ITimeInterval t);

        void setCytopathologyRpts(IPatient patient);

        void setDailyOrderSummaries(IPatient patient);

        /// <summary>
        /// Unlike the other set methods, this takes no patient. It receives the IMultiSiteData
        /// bundle of factory, lookup DAO, patient, remote sites provider, user and user site.
        /// </summary>
        void setDAOs(IMultiSiteData data);

        void setDeceasedDates(IPatient patient);

        void setDemographicsRpts(IPatient patient);

        void setDieteticProfiles(IPatient patient);

        void setDietRpts(IPatient patient, ITimeInterval t);

        void setDisabilityRpts(IPatient patient, ITimeInterval t);

        void setDischargeDxs(IPatient patient, ITimeInterval t);

        void setDischarges(IPatient patient, ITimeInterval t);

        void setDischSums(IPatient patient, ITimeInterval t);

        void setEducationRpts(IPatient patient, ITimeInterval t);

        void setElectronMicroscopyRpts(IPatient patient, ITimeInterval t);

        void setExpandedAdts(IPatient patient, ITimeInterval t);

        void setFamilyHistory(IPatient patient, ITimeInterval interval);

        /// <summary>
        /// A non-generic map that can be set as well as read, so callers must cast its keys and
        /// values.
        /// </summary>
        IDictionary TransformerFilterMap { get; set; }

        void setFullCaptionedMedicineRpts(IPatient patient, ITimeInterval t);

        void setFullMedicineRpts(IPatient patient, ITimeInterval t);

        void setFutureClinicVisits(IPatient patient, ITimeInterval t);

        void setGafScoreRpts(IPatient patient, ITimeInterval t);

        void setGenericDieteticRpts(IPatient patient, ITimeInterval t);

        void setHealthFactorRpts(IPatient patient, ITimeInterval t);

        void setIcdProx(IPatient patient, ITimeInterval t);

        void setIcdSurgeries(IPatient patient, ITimeInterval t);

        void setImagingReports(IPatient patient);

        void setImmunizationRpts(IPatient patient, ITimeInterval t);

        void setInsuranceRpts(IPatient patient);

        void setLabOrders(IPatient patient, ITimeInterval t);

        void setLabStatusSummaries(IPatient patient, ITimeInterval interval);

        void setLabTestSummaries(IPatient patient, ITimeInterval interval);

        void setLatestEducationRpts(IPatient patient, ITimeInterval t);

        void setLatestExamRpts(IPatient patient, ITimeInterval t);

        void setMedAdminHxs(IPatient patient, ITimeInterval t);

        void setMedAdminLogs(IPatient patient, ITimeInterval t);

        void setMedProcReports(IPatient patient, ITimeInterval t);

        void setMeds(IPatient patient);

        void setMicrobiology(IPatient patient, ITimeInterval t);

        void setMicrobiologySummaries(IPatient patient, ITimeInterval interval);

        /// <summary>
        /// Takes a specific report instead of a time interval.
        /// </summary>
        void setNhinReportDetail(IPatient patient, IReport report);

        void setNwhinReports(IPatient patient, ITimeInterval interval);

        void setNutritionalAssessments(IPatient patient, ITimeInterval t);

        void setNutritionalStatuses(IPatient patient, ITimeInterval t);

        void setOpEncounters(IPatient patient, ITimeInterval t);

        void setOrderSummaries(IPatient patient, ITimeInterval t);

        void setOtherHistory(IPatient patient, ITimeInterval interval);

        void setOtherMeds(IPatient patient, ITimeInterval interval);

        void setOutpatientDxRpts(IPatient patient, ITimeInterval t);

        void setPastClinicVisits(IPatient patient, ITimeInterval t);

        void setPatientPages(IPatient patient);

        void setPatientProblems(IPatient patient, ITimeInterval t);

        void setPcp(IPatient patient);

        void setProgressNotes(IPatient patient, ITimeInterval t, int n);

        void setProvidedTxRpts(IPatient patient, ITimeInterval t);

        void setQuestionnaires(IPatient patient, ITimeInterval interval);

        void setRadiologyReports(IPatient patient, ITimeInterval t);

        void setRecordFlags(IPatient patient);

        /// <summary>
        /// An overload of the method above that also takes a single site ID string.
        /// </summary>
        void setRecordFlags(IPatient patient, String siteId);

        void setRxop(IPatient patient, ITimeInterval t);

        void setRxProfiles(IPatient patient);

        void setSensitivityRecords(IPatient patient);

        void setSkinTestRpts(IPatient patient, ITimeInterval t);

        void setSocialHistory(IPatient patient, ITimeInterval interval);

        void setSuppFeedings(IPatient patient, ITimeInterval t);

        void setSurgeryReports(IPatient patient);

        void setSurgicalPathology(IPatient patient, ITimeInterval t);

        void setSurgicalPathologyRpts(IPatient patient);

        void setTeamRpts(IPatient patient);

        void setTransfers(IPatient patient, ITimeInterval t);

        void setTreatingSpecialties(IPatient patient, ITimeInterval t);

        void setTubeFeedings(IPatient patient, ITimeInterval t);

        void setUnitDoses(IPatient patient, ITimeInterval t);

        void setVitals(IPatient patient, ITimeInterval t);

        /// <summary>
        /// The only set member that returns a value: an untyped object produced from a report
        /// request, with the same shape as GetDetail in IDetailDao.
        /// </summary>
        object SetDetail(IReportRequest req);

        void setPathologyStudies(IPatient patient, ITimeInterval interval);
    }
}
