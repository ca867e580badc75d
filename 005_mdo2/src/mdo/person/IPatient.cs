/*
 * Declares the contract for a patient: person data, identifiers per site and an ICN identity, plus
 * a large set of clinical result holders that callers fill and read. Per-site values go through
 * two kinds of store. SetDetail and GetDetail use three string keys, while setProperty,
 * getProperty and their parameter, sort and timer companions share a property-name key. Processing
 * errors are collected with pushProcessingException and drained with popProcessingException while
 * IsProcessingExceptionsEmpty is false. Some lookups are scoped by site id or facility, such as
 * record flags, deceased date, sensitivity and last-seen date, while the clinical collections are
 * plain settable arrays or untyped lists.
 */
using System;

using veldania.med.garrolor.util.metrics;
using veldania.med.mdo.dao;
using veldania.med.mdo.dates;
using veldania.med.mdo.person;
using veldania.med.mdo.site;

namespace veldania.med.mdo.person
{
    /// <summary>
    /// <p>Title: IPatient.</p>
    /// <p>Description: Interface for patients.</p>
    /// </summary>
    /// <version>1.0</version>
    public interface IPatient
        : IPerson
        , IMultiSiteIdentifiable
        , IIcnIdentifiable

    {
        #region get/set patient properties

        /// <summary>
        /// A detail is addressed by three strings together: site id, property name and detail id.
        /// The value is an untyped object, so callers own the type of what they store.
        /// </summary>
        void SetDetail(string siteId, string propertyName, string detailId, object value);
        /// <summary>
        /// Returns object, so callers must cast it to the type that was stored under the same three
        /// keys.
        /// </summary>
        object GetDetail(string siteId, string propertyName, string detailId);

        /// <summary>
        /// The value and its IPropertyParameters are passed together here, but reading is split:
        /// getProperty returns only the value, and the parameters are reached through
        /// getPropertyParameters under the same property name.
        /// </summary>
        void setProperty(string propertyName, object value, IPropertyParameters parameters);
        object getProperty(string propertyName);
        IPropertyParameters getPropertyParameters(string propName);
        /// <summary>
        /// Takes the same property-name key as getPropertyParameters, so parameters can be replaced
        /// apart from the value.
        /// </summary>
        void putPropertyParameters(string propName, IPropertyParameters parms);
        /// <summary>
        /// Unlike the other report holders, this is an IMdoQueryResult rather than an array or
        /// list.
        /// </summary>
        IMdoQueryResult NwhinReports
        {
            get;
            set;
        }

        /// <summary>
        /// Callers can drain the collected exceptions by calling popProcessingException while this
        /// reports false.
        /// </summary>
        bool IsProcessingExceptionsEmpty
        {
            get;
        }

        /// <summary>
        /// Returns the general Exception type, although pushProcessingException accepts only
        /// PatientProcessingException.
        /// </summary>
        Exception popProcessingException();
        /// <summary>
        /// A timer is stored under a string that is described here as a method name and in
        /// getPropertyTimer as a property name. Callers pair the two calls by passing the same
        /// string.
        /// </summary>
        void putPropertyTimer(string methodName, StopWatch stopWatch);

        StopWatch getPropertyTimer(string property);

        void pushProcessingException(PatientProcessingException ptex);


        /// <summary>
        /// Read-only string form. The facility-scoped getDeceasedDate returns an ITextRecord, and
        /// DeceasedDates is a separate settable array.
        /// </summary>
        string DeceasedDate
        {
            get;
        }


        /// <summary>
        /// getPriorityRecordFlags and getRecordFlags both select flags by site id. setRecordFlags
        /// takes the flags first and the site id second.
        /// </summary>
        IRecordFlag[] getPriorityRecordFlags(string siteId);

        /// <summary>
        /// Non-generic IList: the element type is not fixed by the contract, so readers cast each
        /// item.
        /// </summary>
        System.Collections.IList Appointments
        {
            get; set;
        }

        System.Collections.IList Pcp
        {
            get; set;
        }


        System.Collections.IList Vitals
        {
            get; set;
        }


        /// <summary>
        /// getLastSeenDateFromRemoteData takes a site id, not this object, and returns an IMdoDate.
        /// </summary>
        IRemoteData RemoteData
        {
            get; set;
        }

        IRecordFlag[] getRecordFlags(string siteId);

        ITextRecord getDeceasedDate(IFacility facility);

        /// <summary>
        /// Sensitivity is available three ways: per facility here, as the read-only
        /// HighestSensitivityRecord, and as the settable SensitivityRecords array. Each
        /// IPatientSensitivity carries Level, IsSensitive and IsErrorEntry.
        /// </summary>
        IPatientSensitivity getSensitivityRecord(IFacility facility);

        IMdoDate getLastSeenDateFromRemoteData(string siteId);


        /// <summary>
        /// Arrays have a fixed length, so adding a record means assigning a new array through the
        /// setter.
        /// </summary>
        ITextRecord[] PatientPages
        {
            get; set;
        }

        ITextRecord[] TeamRpts
        {
            get; set;
        }


        /// <summary>
        /// Sort settings are keyed by property name. Each ISortProperty gives a Direction of 1 for
        /// forward, -1 for reverse or 0 for none, plus the PropertyName to order by.
        /// </summary>
        veldania.med.mdo.sort.ISortProperty getSortProperty(string propName);

        void putSortProperty(string propName, veldania.med.mdo.sort.ISortProperty sortProperty);

        IPatientSensitivity HighestSensitivityRecord
        {
            get;
        }


        ITextRecord[] AbnormalMedicineRpts
        {
            get; set;
        }


        System.Collections.IList ActiveIVs
        {
            get; set;
        }


        System.Collections.IList ActiveOutpatientRx
        {
            get; set;
        }


        ITextRecord[] AdmDischs
        {
            get; set;
        }


        ITextRecord[] AdvanceDirectives
        {
            get; set;
        }


        System.Collections.IList AllergyRpts
        {
            get; set;
        }


        System.Collections.IList AllMedications
        {
            get; set;
        }


        System.Collections.IList AllRxIVs
        {
            get; set;
        }


        ITextRecord[] AnatomicPathologySummaries
        {
            get; set;
        }


        ITextRecord[] AutopsyRpts
        {
            get; set;
        }


        ITextRecord[] BloodAvailabilityRpts
        {
            get; set;
        }


        ITextRecord[] BloodBankRpts
        {
            get; set;
        }


        ITextRecord[] BloodBankSummaries
        {
            get; set;
        }


        ITextRecord[] BloodTransfusionRpts
        {
            get; set;
        }


        ITextRecord[] BriefMedicineRpts
        {
            get; set;
        }


        ITextRecord[] ChartCopySummaries
        {
            get; set;
        }


        System.Collections.IList ChemHem
        {
            get; set;
        }


        ITextRecord[] ClinicalWarnings
        {
            get; set;
        }


        ITextRecord[] CompPens
        {
            get; set;
        }


        /// <summary>
        /// Consults and ConsultsVA are separate members, so filling one leaves the other as it is.
        /// </summary>
        System.Collections.IList Consults
        {
            get; set;
        }


        System.Collections.IList ConsultsVA
        {
            get; set;
        }


        ITextRecord[] CrisisNotes
        {
            get; set;
        }


        ITextRecord[] CumulativeLabReports
        {
            get; set;
        }


        System.Collections.IList CurrentOrders
        {
            get; set;
        }


        System.Collections.IList Cytology
        {
            get; set;
        }


        ITextRecord[] CytopathologyRpts
        {
            get; set;
        }


        ITextRecord[] DailyOrderSummaries
        {
            get; set;
        }


        ITextRecord[] DeceasedDates
        {
            get; set;
        }


        /// <summary>
        /// Typed IDemographicsRpt[] rather than ITextRecord[], so its items expose demographics
        /// members directly.
        /// </summary>
        IDemographicsRpt[] DemographicsRpts
        {
            get; set;
        }


        ITextRecord[] DieteticProfiles
        {
            get; set;
        }


        System.Collections.IList DietRpts
        {
            get; set;
        }


        ITextRecord[] DisabilityRpts
        {
            get; set;
        }


        ITextRecord[] DischargeDxs
        {
            get; set;
        }


        ITextRecord[] Discharges
        {
            get; set;
        }


        System.Collections.IList DischSums
        {
            get; set;
        }


        ITextRecord[] EducationRpts
        {
            get; set;
        }


        System.Collections.IList ElectronMicroscopyRpts
        {
            get; set;
        }


        ITextRecord[] EventPatientSummaries
        {
            get; set;
        }


        ITextRecord[] ExpandedAdts
        {
            get; set;
        }


        System.Collections.IList FamilyHistory
        {
            get; set;
        }


        ITextRecord[] FullCaptionedMedicineRpts
        {
            get; set;
        }


        ITextRecord[] FullMedicineRpts
        {
            get; set;
        }


        ITextRecord[] FutureClinicVisits
        {
            get; set;
        }


        ITextRecord[] GafScoreRpts
        {
            get; set;
        }


        ITextRecord[] GenericDieteticRpts
        {
            get; set;
        }


        ITextRecord[] HealthFactorRpts
        {
            get; set;
        }


        System.Collections.IList IcdProx
        {
            get; set;
        }


        System.Collections.IList IcdSurgeries
        {
            get; set;
        }


        System.Collections.IList ImagingReports
        {
            get; set;
        }


        ITextRecord[] ImmunizationRpts
        {
            get; set;
        }


        System.Collections.IList InsuranceRpts
        {
            get; set;
        }


        System.Collections.IList LabOrders
        {
            get; set;
        }


        ITextRecord[] LabStatusSummaries
        {
            get; set;
        }


        ITextRecord[] LabTestSummaries
        {
            get; set;
        }


        ITextRecord[] LatestEducationRpts
        {
            get; set;
        }


        ITextRecord[] LatestExamRpts
        {
            get; set;
        }


        ITextRecord[] MedAdminHxs
        {
            get; set;
        }


        ITextRecord[] MedAdminLogs
        {
            get; set;
        }


        System.Collections.IList MedProcReports
        {
            get; set;
        }


        System.Collections.IList Meds
        {
            get; set;
        }


        System.Collections.IList Microbiology
        {
            get; set;
        }


        ITextRecord[] MicrobiologySummaries
        {
            get; set;
        }


        System.Collections.IList NutritionalAssessments
        {
            get; set;
        }


        System.Collections.IList NutritionalStatuses
        {
            get; set;
        }


        ITextRecord[] OpEncounters
        {
            get; set;
        }


        ITextRecord[] OrderSummaries
        {
            get; set;
        }


        System.Collections.IList OtherHistory
        {
            get; set;
        }


        System.Collections.IList OtherMeds
        {
            get; set;
        }


        ITextRecord[] OutpatientDxRpts
        {
            get; set;
        }


        ITextRecord[] PastClinicVisits
        {
            get; set;
        }


        System.Collections.IList PatientProblems
        {
            get; set;
        }


        System.Collections.IList ProgressNotes
        {
            get; set;
        }


        ITextRecord[] ProvidedTxRpts
        {
            get; set;
        }


        System.Collections.IList Questionnaires
        {
            get; set;
        }


        System.Collections.IList RadiologyReports
        {
            get; set;
        }


        /// <summary>
        /// Counterpart of getRecordFlags: flags are supplied per site id, so setting them for one
        /// site says nothing of another.
        /// </summary>
        void setRecordFlags(IRecordFlag[] flags, string siteId);

        System.Collections.IList Rxop
        {
            get; set;
        }


        ITextRecord[] RxProfiles
        {
            get; set;
        }

        IPatientSensitivity[] SensitivityRecords
        {
            get; set;
        }


        ITextRecord[] SkinTestRpts
        {
            get; set;
        }


        System.Collections.IList SocialHistory
        {
            get; set;
        }


        System.Collections.IList SuppFeedings
        {
            get; set;
        }


        System.Collections.IList SurgeryReports
        {
            get; set;
        }


        /// <summary>
        /// Pathology appears in two shapes: this untyped list and the ITextRecord[]
        /// SurgicalPathologyRpts array.
        /// </summary>
        System.Collections.IList SurgicalPathology
        {
            get; set;
        }

        ITextRecord[] SurgicalPathologyRpts
        {
            get; set;
        }


        ITextRecord[] Transfers
        {
            get; set;
        }


        ITextRecord[] TreatingSpecialties
        {
            get; set;
        }


        System.Collections.IList TubeFeedings
        {
            get; set;
        }

        System.Collections.IList UnitDoses
        {
            get; set;
        }


        /// <summary>
        /// Typed IDomainMessage[] rather than text records.
        /// </summary>
        IDomainMessage[] DomainMessages
        {
            get; set;
        }


        System.Collections.IList PathologyStudies
        {
            get; set;
        }

        /// <summary>
        /// A separate untyped list from ProgressNotes, with its own getter and setter.
        /// </summary>
        System.Collections.IList ProgressNotes2
        {
            get; set;
        }

        #endregion
    }

}
