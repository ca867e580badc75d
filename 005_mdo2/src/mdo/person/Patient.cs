using System;
using System.Collections;
using System.Text;

using Spring.Collections;

using veldania.med.garrolor.text;
using veldania.med.garrolor.util;
using veldania.med.garrolor.util.metrics;
using veldania.med.mdo.dao;
using veldania.med.mdo.dates;
using veldania.med.mdo.site;
using veldania.med.mdo.sort;

namespace veldania.med.mdo.person
{
		/// <summary>
		/// The class that represents a Patient identified by an ICN
		/// </summary>
		[Serializable()]
		public class Patient : Person, IXmlConvertable, IPatient, IPerson, IMultiSiteIdentifiable, IIcnIdentifiable, IIdentifiable
		{
			/// <summary>
			/// The sort and timer maps must exist here because their methods lock on them, and
			/// locking on null throws. Id starts empty rather than null.
			/// </summary>
			public Patient() : base()
			{
				wrapper = new BeanWrapper(this);
				sortPropertyMap = new Hashtable(5);
				propertyTimerMap = new Hashtable();
				_id = "";
			}
			#region public
			/// <summary>
			/// ID property getter
			/// </summary>
			public virtual string Id
			{
				get { return _id; }
				set { _id = value; }
			}

			public override bool Equals(Object other)
			{
				// Equal only to an IPatient whose Person part, Id and FullIcn are all equal. Null
				// Id or ICN values compare null-safely.
				if ( other is IPatient == false ) {
					return false;
				} else {
					IPatient otherPatient = (IPatient) other;

					return (base.Equals(otherPatient) &&
						BeanUtil.equalsNullSafe(Id, otherPatient.Id) &&
						BeanUtil.equalsNullSafe(FullIcn, otherPatient.FullIcn));
				}
			}

			/// <summary>
			/// AbnormalMedicineRpts property getter
			/// </summary>
			public virtual veldania.med.mdo.dao.ITextRecord[] AbnormalMedicineRpts
			{
				get { return this.abnormalMedicineRpts; }
				set { this.abnormalMedicineRpts = value; }
			}

			/// <summary>
			/// ActiveIVs property getter
			/// </summary>
			public virtual IList ActiveIVs
			{
				get { return _activeIvs; }
				set { _activeIvs = value; }
			}

			/// <summary>
			/// ActiveOutpatientRx property getter
			/// </summary>
			public virtual IList ActiveOutpatientRx
			{
				get { return _activeMeds; }
				set { _activeMeds = value; }
			}

			/// <summary>
			/// AdmDischs property getter
			/// </summary>
			public virtual veldania.med.mdo.dao.ITextRecord[] AdmDischs
			{
				get { return this.admDischs; }
				set { this.admDischs = value; }
			}

			/// <summary>
			/// AdvanceDirectives property getter
			/// </summary>
			public virtual veldania.med.mdo.dao.ITextRecord[] AdvanceDirectives
			{
				get { return this.advanceDirectives; }
				set { this.advanceDirectives = value; }
			}

			/// <summary>
			/// AllergyRpts property getter
			/// </summary>
			public virtual IList AllergyRpts
			{
				get { return this.allergyRpts; }
				set { this.allergyRpts = value; }
			}

			/// <summary>
			/// AllMedications property getter
			/// </summary>
			public virtual IList AllMedications
			{
				get { return _allMeds; }
				set { _allMeds = value; }
			}

			/// <summary>
			/// AllRxIVs property getter
			/// </summary>
			public virtual IList AllRxIVs
			{
				get { return allRxIVs; }
				set { allRxIVs = value; }
			}

			/// <summary>
			/// AnatomicPathologySummaries property getter
			/// </summary>
			public virtual veldania.med.mdo.dao.ITextRecord[] AnatomicPathologySummaries
			{
				get { return this.anatomicPathologySummaries; }
				set { this.anatomicPathologySummaries = value; }
			}

			/// <summary>
			/// AnatomicPathologySummary property getter
			/// @deprecated
			/// </summary>
			public virtual ITextRecord AnatomicPathologySummary
			{
				// Throws when anatomicPathologySummaries is null or empty. The setter replaces the
				// whole array with one element and discards any others.
				get { return this.anatomicPathologySummaries[0]; }
				set
				{
					this.anatomicPathologySummaries = new ITextRecord[1];
					this.anatomicPathologySummaries[0] = value;
				}
			}


			/// <summary>
			/// Get Appointment by siteID and ID.
			/// NOTE: Appointments must be retrieved before calling this method.
			/// </summary>
			/// <returns> IAppointment
			/// </returns>
			public virtual IAppointment getAppointment(string siteID, string ID)
			{
				// A linear search that returns the first appointment with both ids equal,
				// case-sensitive. Each entry must be an IAppointment with non-null SiteId and Id.
				// A null list gives null.
				if (appointments != null)
				{
					for (int i = 0; i < appointments.Count; i++)
					{
						IAppointment appt = (IAppointment)appointments[i];
						if (appt.SiteId.Equals(siteID) && appt.Id.Equals(ID))
						{
							return appt;
						}
					}
				}
				return null;
			}

			/// <summary>
			/// Appointments property getter
			/// <see cref="veldania.med.mdo.person.Patient.getAppointment"/>
			/// </summary>
			public virtual IList Appointments
			{
				get { return appointments; }
				set { this.appointments = value; }
			}

			/// <summary>
			/// AutopsyRpts property getter
			/// </summary>
			public virtual veldania.med.mdo.dao.ITextRecord[] AutopsyRpts
			{
				get { return this.autopsyRpts; }
				set { this.autopsyRpts = value; }
			}

			/// <summary>
			/// BloodAvailabilityRpts property getter
			/// </summary>
			public virtual veldania.med.mdo.dao.ITextRecord[] BloodAvailabilityRpts
			{
				get { return this.bloodAvailabilityRpts; }
				set { this.bloodAvailabilityRpts = value; }
			}

			/// <summary>
			/// BloodBankRpts property getter
			/// </summary>
			public virtual veldania.med.mdo.dao.ITextRecord[] BloodBankRpts
			{
				get { return this.bloodBankRpts; }
				set { this.bloodBankRpts = value; }
			}

			/// <summary>
			/// BloodBankSummaries property getter
			/// </summary>
			public virtual veldania.med.mdo.dao.ITextRecord[] BloodBankSummaries
			{
				get { return this.bloodBankSummaries; }
				set { this.bloodBankSummaries = value; }
			}

			/// <summary>
			/// BloodBankSummary property getter
			/// @deprecated
			/// </summary>
			public virtual veldania.med.mdo.dao.ITextRecord BloodBankSummary
			{
				// Same single-element rule as AnatomicPathologySummary.
				get { return this.bloodBankSummaries[0]; }
				set
				{
					this.bloodBankSummaries = new ITextRecord[1];
					this.bloodBankSummaries[0] = value;
				}
			}

			/// <summary>
			/// BloodTransfusionRpts property getter
			/// </summary>
			public virtual veldania.med.mdo.dao.ITextRecord[] BloodTransfusionRpts
			{
				get { return this.bloodTransfusionRpts; }
				set { this.bloodTransfusionRpts = value; }
			}

			/// <summary>
			/// BriefMedicineRpts property getter
			/// </summary>
			public virtual veldania.med.mdo.dao.ITextRecord[] BriefMedicineRpts
			{
				get { return this.briefMedicineRpts; }
				set { this.briefMedicineRpts = value; }
			}

			/// <summary>
			/// ChartCopySummaries property getter
			/// </summary>
			public virtual veldania.med.mdo.dao.ITextRecord[] ChartCopySummaries
			{
				get { return this.chartCopySummaries; }
				set { this.chartCopySummaries = value; }
			}

			/// <summary>
			/// ChemHem property getter
			/// </summary>
			public virtual IList ChemHem
			{
				get { return this.chemHem; }
				set { this.chemHem = value; }
			}

			/// <summary>
			/// ClinicalWarnings property getter
			/// </summary>
			public virtual veldania.med.mdo.dao.ITextRecord[] ClinicalWarnings
			{
				get { return this.clinicalWarnings; }
				set { this.clinicalWarnings = value; }
			}

			/// <summary>
			/// CompPens property getter
			/// </summary>
			public virtual veldania.med.mdo.dao.ITextRecord[] CompPens
			{
				get { return this.compPens; }
				set { this.compPens = value; }
			}

			/// <summary>
			/// Consults property getter
			/// </summary>
			public virtual IList Consults
			{
				get { return this.consults; }
				set { this.consults = value; }
			}

			/// <summary>
			/// ConsultsVA property getter
			/// </summary>
			public virtual IList ConsultsVA
			{
				get { return this.consultsVA; }
				set { this.consultsVA = value; }
			}

			/// <summary>
			/// CrisisNotes property getter
			/// </summary>
			public virtual veldania.med.mdo.dao.ITextRecord[] CrisisNotes
			{
				get { return this.crisisNotes; }
				set { this.crisisNotes = value; }
			}

			/// <summary>
			/// CumulativeLabReport property getter
			/// @deprecated
			/// </summary>
			public virtual ITextRecord CumulativeLabReport
			{
				// Same single-element rule as AnatomicPathologySummary.
				get { return this.cumulativeLabReports[0]; }
				set
				{
					this.cumulativeLabReports = new ITextRecord[1];
					this.cumulativeLabReports[0] = value;
				}
			}

			/// <summary>
			/// CumulativeLabReports property getter
			/// </summary>
			public virtual veldania.med.mdo.dao.ITextRecord[] CumulativeLabReports
			{
				get { return this.cumulativeLabReports; }
				set { this.cumulativeLabReports = value; }
			}

			/// <summary>
			/// CurrentOrders property getter
			/// </summary>
			public virtual IList CurrentOrders
			{
				get { return currentOrders; }
				set { this.currentOrders = value; }
			}

			/// <summary>
			/// Cytology property getter
			/// </summary>
			public virtual IList Cytology
			{
				get { return cytology; }
				set { this.cytology = value; }
			}

			/// <summary>
			/// CytopathologyRpts property getter
			/// </summary>
			public virtual veldania.med.mdo.dao.ITextRecord[] CytopathologyRpts
			{
				get { return this.cytopathologyRpts; }
				set { this.cytopathologyRpts = value; }
			}

			/// <summary>
			/// DailyOrderSummaries property getter
			/// </summary>
			public virtual veldania.med.mdo.dao.ITextRecord[] DailyOrderSummaries
			{
				get { return this.dailyOrderSummaries; }
				set { this.dailyOrderSummaries = value; }
			}

			/// <summary>
			/// DeceasedDate property getter
			/// gets the first non-empty date from the deceased dates
			/// </summary>
			public virtual string DeceasedDate
			{
				get
				{
					// The first record with non-empty Text wins. A record whose Text is null also
					// ends the search, which then yields null.
					for(int i=0;deceasedDates != null && i<deceasedDates.Length;i++)
					{
						if(deceasedDates[i] != null && !"".Equals(deceasedDates[i].Text))
						{
							return deceasedDates[i].Text;
						}
					}
					return null;
				}
			}

			/// <summary>
			/// </summary>
			/// <param name="site">
			///            the Site to find the deceased date for
			/// </param>
			/// <returns> the deceased date reported for the given site, null
			/// if the site is null or the site id is not found.
			/// </returns>
			public virtual ITextRecord getDeceasedDate(IFacility site)
			{
				if (site != null && deceasedDates != null)
				{
					for(int i=0;i<deceasedDates.Length;i++)
					{
						// Site ids compare ignoring case. The site needs an Id, and each non-null
						// record needs a Facility with an Id.
						if(deceasedDates[i] != null && site.Id.ToLower().Equals(deceasedDates[i].Facility.Id.ToLower()))
						{
							return deceasedDates[i];
						}
					}
				}
				return null;
			}	

			/// <summary>
			/// DeceasedDates property getter
			/// </summary>
			public virtual veldania.med.mdo.dao.ITextRecord[] DeceasedDates
			{
				get { return this.deceasedDates; }
				set { this.deceasedDates = value; }
			}

			/// <summary>
			/// DemographicsRpts property getter
			/// </summary>
			public virtual IDemographicsRpt[] DemographicsRpts
			{
				get { return this.demographicsRpts; }
				set { this.demographicsRpts = value; }
			}

			/// <summary>
			/// DieteticProfiles property getter
			/// </summary>
			public virtual veldania.med.mdo.dao.ITextRecord[] DieteticProfiles
			{
				get { return this.dieteticProfiles; }
				set { this.dieteticProfiles = value; }
			}

			/// <summary>
			/// DietRpts property getter
			/// </summary>
			public virtual IList DietRpts
			{
				get { return this.dietRpts; }
				set { this.dietRpts = value; }
			}

			/// <summary>
			/// DisabilityRpts property getter
			/// </summary>
			public virtual veldania.med.mdo.dao.ITextRecord[] DisabilityRpts
			{
				get { return this.disabilityRpts; }
				set { this.disabilityRpts = value; }
			}

			/// <summary>
			/// DischargeDxs property getter
			/// </summary>
			public virtual veldania.med.mdo.dao.ITextRecord[] DischargeDxs
			{
				get { return this.dischargeDxs; }
				set { this.dischargeDxs = value; }
			}

			/// <summary>
			/// Discharges property getter
			/// </summary>
			public virtual veldania.med.mdo.dao.ITextRecord[] Discharges
			{
				get { return this.discharges; }
				set { this.discharges = value; }
			}

			/// <summary>
			/// DischSums property getter
			/// </summary>
			public virtual IList DischSums
			{
				get { return this.dischSums; }
				set { this.dischSums = value; }
			}

			/// <summary>
			/// DomainMessages property getter
			/// </summary>
			public virtual IDomainMessage[] DomainMessages
			{
				get { return this.domainMessages; }
				set { this.domainMessages = value; }
			}

			/// <summary>
			/// EducationRpts property getter
			/// </summary>
			public virtual veldania.med.mdo.dao.ITextRecord[] EducationRpts
			{
				get { return this.educationRpts; }
				set { this.educationRpts = value; }
			}

			/// <summary>
			/// ElectronMicroscopyRpts property getter
			/// </summary>
			public virtual IList ElectronMicroscopyRpts
			{
				get { return electronMicroscopyRpts; }
				set { this.electronMicroscopyRpts = value; }
			}

			/// <summary>
			/// EventPatientSummaries property getter
			/// </summary>
			public virtual veldania.med.mdo.dao.ITextRecord[] EventPatientSummaries
			{
				get { return this.eventPatientSummaries; }
				set { this.eventPatientSummaries = value; }
			}

			/// <summary>
			/// ExpandedAdts property getter
			/// </summary>
			public virtual veldania.med.mdo.dao.ITextRecord[] ExpandedAdts
			{
				get { return this.expandedAdts; }
				set { this.expandedAdts = value; }
			}

			/// <summary>
			/// FamilyHistory property getter
			/// </summary>
			public virtual IList FamilyHistory
			{
				get { return this.famHist; }
				set { this.famHist = value; }
			}

			/// <summary>
			/// FullCaptionedMedicineRpts property getter
			/// </summary>
			public virtual veldania.med.mdo.dao.ITextRecord[] FullCaptionedMedicineRpts
			{
				get { return this.fullCaptionedMedicineRpts; }
				set { this.fullCaptionedMedicineRpts = value; }
			}

			/// <summary>
			/// FullIcn property getter
			/// </summary>
			public virtual string FullIcn
			{
				get { return _icn; }
				set { _icn = value; }
			}

			/// <summary>
			/// FullMedicineRpts property getter
			/// </summary>
			public virtual veldania.med.mdo.dao.ITextRecord[] FullMedicineRpts
			{
				get { return fullMedicineRpts; }
				set { fullMedicineRpts = value; }
			}

			/// <summary>
			/// FutureClinicVisits property getter
			/// </summary>
			public virtual veldania.med.mdo.dao.ITextRecord[] FutureClinicVisits
			{
				get { return this.futureClinicVisits; }
				set { this.futureClinicVisits = value; }
			}

			/// <summary>
			/// GafScoreRpts property getter
			/// </summary>
			public virtual veldania.med.mdo.dao.ITextRecord[] GafScoreRpts
			{
				get { return this.gafScoreRpts; }
				set { this.gafScoreRpts = value; }
			}

			/// <summary>
			/// GenericDieteticRpts property getter
			/// </summary>
			public virtual veldania.med.mdo.dao.ITextRecord[] GenericDieteticRpts
			{
				get { return this.genericDieteticRpts; }
				set { this.genericDieteticRpts = value; }
			}
			
			public override int GetHashCode()
			{
				// Must stay in step with Equals, so it uses the same fields: base, id and ICN. The
				// sum wraps on overflow in the default unchecked context.
				return (base.GetHashCode() + 
					BeanUtil.hashCodeNullSafe(_id) +
					BeanUtil.hashCodeNullSafe(_icn)); 
			}

			/// <summary>
			/// HealthFactorRpts property getter
			/// </summary>
			public virtual veldania.med.mdo.dao.ITextRecord[] HealthFactorRpts
			{
				get { return this.healthFactorRpts; }
				set { this.healthFactorRpts = value; }
			}

			/// <summary>
			/// HighestSensitivityRecord property getter
			/// </summary>
			public virtual IPatientSensitivity HighestSensitivityRecord
			{
				get
				{
					if (sensitivityRecords == null)
					{
						return null;
					}

					int highestLevel = -1;//highest sensitivity level, undefined to start
					int highestRecordSite = -1;//index of the record with the highest sensitivity level

					for (int i = 0; i < sensitivityRecords.Length; i++)
					{
						if (sensitivityRecords[i] != null)
						{
							int recordLevel = sensitivityRecords[i].Level;
							// The test is strictly greater, so the first of equal levels wins:
							// levels 0, 2, 2 pick index 1.
							if (recordLevel > highestLevel)
							{
								highestLevel = recordLevel;
								highestRecordSite = i;
							}
						}
					}

					//sensitively level 0 is not considerd sensitive
					if (highestLevel < 1)
					{
						return null;
					}

					return sensitivityRecords[highestRecordSite];
				}
			}

			/// <summary>
			/// IcdProx property getter
			/// </summary>
			public virtual IList IcdProx
			{
				get { return this.icdProx; }
				set { this.icdProx = value; }
			}

			/// <summary>
			/// IcdSurgeries property getter
			/// </summary>
			public virtual IList IcdSurgeries
			{
				get { return this.icdSurgeries; }
				set { this.icdSurgeries = value; }
			}

			/// <summary>
			/// Get ImagingReport by siteID and rptID.
			/// NOTE: ImagingReports must be retrieved before calling this method.
			/// </summary>
			/// <returns> IImagingReport
			/// </returns>
			public virtual IImagingReport getImagingReport(string siteID, string rptID)
			{
				if (imagingReports != null)
				{
					for (int i = 0; i < imagingReports.Count; i++)
					{
						IImagingReport report = (IImagingReport)imagingReports[i];
						// Same search rule as getAppointment, matching SiteId and Id.
						if (report.SiteId.Equals(siteID) && report.Id.Equals(rptID))
						{
							return report;
						}
					}

				}
				return null;
			}



			/// <summary>
			/// ImagingReports property getter
			/// </summary>
			public virtual IList ImagingReports
			{
				get { return imagingReports; }
				set { this.imagingReports = value; }
			}

			/// <summary>
			/// ImmunizationRpts property getter
			/// </summary>
			public virtual veldania.med.mdo.dao.ITextRecord[] ImmunizationRpts
			{
				get { return this.immunizationRpts; }
				set { this.immunizationRpts = value; }
			}

			/// <summary>
			/// InsuranceRpts property getter
			/// </summary>
			public virtual IList InsuranceRpts
			{
				get { return this.insuranceRpts; }
				set { this.insuranceRpts = value; }
			}

			/// <summary>
			/// LabOrders property getter
			/// </summary>
			public virtual IList LabOrders
			{
				get { return this.labOrders; }
				set { this.labOrders = value; }
			}

			/// <summary>
			/// LabStatusSummaries property getter
			/// </summary>
			public virtual veldania.med.mdo.dao.ITextRecord[] LabStatusSummaries
			{
				get { return this.labStatusSummaries; }
				set { this.labStatusSummaries = value; }
			}

			/// <summary>
			/// LabStatusSummary property getter
			/// @deprecated
			/// </summary>
			public virtual veldania.med.mdo.dao.ITextRecord LabStatusSummary
			{
				// Same single-element rule as AnatomicPathologySummary.
				get { return this.labStatusSummaries[0]; }
				set
				{
					this.labStatusSummaries = new ITextRecord[1];
					this.labStatusSummaries[0] = value;
				}
			}

			/// <summary>
			/// LabTestSummaries property getter
			/// </summary>
			public virtual veldania.med.mdo.dao.ITextRecord[] LabTestSummaries
			{
				get { return this.labTestSummaries; }
				set { this.labTestSummaries = value; }
			}

			/// <summary>
			/// LabTestSummary property getter
			/// @deprecated
			/// </summary>
			public virtual veldania.med.mdo.dao.ITextRecord LabTestSummary
			{
				// Same single-element rule as AnatomicPathologySummary.
				get { return this.labTestSummaries[0]; }
				set
				{
					this.labTestSummaries = new ITextRecord[1];
					this.labTestSummaries[0] = value;
				}
			}

			/// <summary>
			/// gets the date of the last time the patient was seen at 
			/// the provided site id.
			/// </summary>
			/// <param name="siteId"> - site id to find the last-seen date</param>
			/// <returns> the last seen date or null if none is defined</returns>
			public virtual IMdoDate getLastSeenDateFromRemoteData(string siteId)
			{
				// Each missing link yields null. The ContainsKey test keeps a null or unknown site
				// from reaching the lookup.
				if (siteId == null || _remoteData == null || _remoteData.LastSeenDateMap == null || !_remoteData.LastSeenDateMap.ContainsKey(siteId))
				{
					return null;
				}
				return (IMdoDate) _remoteData.LastSeenDateMap[siteId];
			}

			/// <summary>
			/// LatestEducationRpts property getter
			/// </summary>
			public virtual veldania.med.mdo.dao.ITextRecord[] LatestEducationRpts
			{
				get { return this.latestEducationRpts; }
				set { this.latestEducationRpts = value; }
			}

			/// <summary>
			/// LatestExamRpts property getter
			/// </summary>
			public virtual veldania.med.mdo.dao.ITextRecord[] LatestExamRpts
			{
				get { return this.latestExamRpts; }
				set { this.latestExamRpts = value; }
			}

			/// <summary>
			/// MedAdminHxs property getter
			/// </summary>
			public virtual veldania.med.mdo.dao.ITextRecord[] MedAdminHxs
			{
				get { return this.medAdminHxs; }
				set { this.medAdminHxs = value; }
			}

			/// <summary>
			/// MedAdminLogs property getter
			/// </summary>
			public virtual veldania.med.mdo.dao.ITextRecord[] MedAdminLogs
			{
				get { return this.medAdminLogs; }
				set { this.medAdminLogs = value; }
			}

			/// <summary>
			/// Get Medication by siteID and pharmacyID.
			/// NOTE: Meds must be retrieved before calling this method.
			/// </summary>
			/// <returns> Medication
			/// </returns>
			public virtual IMedication getMedication(string siteID, string pharmacyID)
			{
				if (meds != null)
				{
					for (int i = 0; i < meds.Count; i++)
					{
						IMedication med = (IMedication)meds[i];
						// Same search rule as getAppointment, matching SiteId and PharmacyId.
						if (med.SiteId.Equals(siteID) && med.PharmacyId.Equals(pharmacyID))
						{
							return med;
						}
					}
				}
				return null;
			}

			/// <summary>
			/// MedProcReports property getter
			/// </summary>
			public virtual IList MedProcReports
			{
				get { return medProcReports; }
				set { this.medProcReports = value; }
			}

			/// <summary>
			/// Medications property getter
			/// </summary>
			public virtual IList Meds
			{
				get { return meds; }
				set { this.meds = value; }
			}

			/// <summary>
			/// Microbiology property getter
			/// </summary>
			public virtual IList Microbiology
			{
				get { return microbiology; }
				set { this.microbiology = value; }
			}

			/// <summary>
			/// MicrobiologySummaries property getter
			/// </summary>
			public virtual veldania.med.mdo.dao.ITextRecord[] MicrobiologySummaries
			{
				get { return this.microbiologySummaries; }
				set { this.microbiologySummaries = value; }
			}

			/// <summary>
			/// MicrobiologySummary property getter
			/// @deprecated
			/// </summary>
			public virtual veldania.med.mdo.dao.ITextRecord MicrobiologySummary
			{
				// Same single-element rule as AnatomicPathologySummary.
				get { return this.microbiologySummaries[0]; }
				set
				{
					this.microbiologySummaries = new ITextRecord[1];
					this.microbiologySummaries[0] = value;
				}
			}

			/// <summary>
			/// NWHIN results property getter
			/// </summary>
			public virtual IMdoQueryResult NwhinReports
			{
				get { return _nwhinReports; }
				set { _nwhinReports = value; }
			}

			/// <summary>
			/// NutritionalAssessments property getter
			/// </summary>
			public virtual IList NutritionalAssessments
			{
				get { return this.nutritionalAssessments; }
				set { this.nutritionalAssessments = value; }
			}

			/// <summary>
			/// NutritionalStatuses property getter
			/// </summary>
			public virtual IList NutritionalStatuses
			{
				get { return this.nutritionalStatuses; }
				set { this.nutritionalStatuses = value; }
			}

			/// <summary>
			/// OpEncounters property getter
			/// </summary>
			public virtual veldania.med.mdo.dao.ITextRecord[] OpEncounters
			{
				get { return this.opEncounters; }
				set { this.opEncounters = value; }
			}

			/// <summary>
			/// OrderSummaries property getter
			/// </summary>
			public virtual veldania.med.mdo.dao.ITextRecord[] OrderSummaries
			{
				get { return this.orderSummaries; }
				set { this.orderSummaries = value; }
			}

			/// <summary>
			/// OtherHistory property getter
			/// </summary>
			public virtual IList OtherHistory
			{
				get { return this.otherHist; }
				set { this.otherHist = value; }
			}

			/// <summary>
			/// OtherMedications property getter
			/// </summary>
			public virtual IList OtherMeds
			{
				get { return _otherMeds; }
				set { _otherMeds = value; }
			}

			/// <summary>
			/// OutpatientDxRpts property getter
			/// </summary>
			public virtual veldania.med.mdo.dao.ITextRecord[] OutpatientDxRpts
			{
				get { return this.outpatientDxRpts; }
				set { this.outpatientDxRpts = value; }
			}

			/// <summary>
			/// PastClinicVisits property getter
			/// </summary>
			public virtual veldania.med.mdo.dao.ITextRecord[] PastClinicVisits
			{
				get { return this.pastClinicVisits; }
				set { this.pastClinicVisits = value; }
			}

			/// <summary>
			/// PatientPages property getter
			/// </summary>
			public virtual veldania.med.mdo.dao.ITextRecord[] PatientPages
			{
				get { return this.patientPages; }
				set { this.patientPages = value; }
			}

			/// <summary>
			/// PatientProblems property getter
			/// </summary>
			public virtual IList PatientProblems
			{
				get { return this.patientProblems; }
				set { this.patientProblems = value; }
			}

			/// <summary>
			/// Pcp property getter
			/// </summary>
			public virtual IList Pcp
			{
				get { return pcp; }
				set { this.pcp = value; }
			}

			/// <summary>
			/// priority record flags for the patient at the given site id location
			/// </summary>
			public virtual IRecordFlag[] getPriorityRecordFlags(string siteId)
			{
				IRecordFlag[] flags = getRecordFlags(siteId);
				// Returns null, never an empty array, when the site has no flags or none of them
				// is high priority.
				if (flags == null || flags.Length < 1)
				{
					return null;
				}

				IList tmp = new LinkedList();
				for (int i = 0; i < flags.Length; i++)
				{
					// Site order is kept: flags A(high), B, C(high) give A, C.
					if (flags[i].IsHighPriority)
					{
						tmp.Add(flags[i]);
					}
				}

				if (tmp.Count < 1)
				{
					return null;
				}
				IRecordFlag[] priorityFlags = new IRecordFlag[tmp.Count];
				for (int i = 0; i < priorityFlags.Length; i++)
				{
					priorityFlags[i] = (IRecordFlag) tmp[i];
				}
				return priorityFlags;
			}

			/// <summary>
			/// gets Progress Note by siteID and noteID;
			/// NOTE: ProgressNotes must be retrieved before calling this method
			/// </summary>
			/// <returns> Progress Note report</returns>
			public virtual IReport getProgressNote(string siteID, string noteID)
			{
				if (notes != null)
				{
					for (int i = 0; i < notes.Count; i++)
					{
						IReport note = (IReport)notes[i];
						// Same search rule as getAppointment, matching SiteId and Id.
						if (note.SiteId.Equals(siteID) && note.Id.Equals(noteID))
						{
							return note;
						}
					}

				}
				return null;
			}

			/// <summary>
			/// ProgressNotes property getter
			/// </summary>
			public virtual IList ProgressNotes
			{
				get { return notes; }
				set { this.notes = value; }
			}

			/// <summary>
			/// Property getter
			/// </summary>
			/// <param name="propertyName"> property to get</param>
			/// <returns> value of property</returns>
			public virtual object getProperty(string propertyName)	
			{
				return wrapper.getProperty(propertyName);
			}

			/// <summary>
			/// returns the parameters that were used to acquire the property with
			/// the given name.
			/// </summary>
			/// <param name="propName"> name of the property to get the parameters for </param>
			/// <returns> </returns>
			public virtual IPropertyParameters getPropertyParameters(string propName)
			{
				// Locked because setProperty and putPropertyParameters change the map. An unknown
				// name gives null, and a null name throws, since the map is a Hashtable.
				lock (propertyParameterMap)
				{
					return (IPropertyParameters) propertyParameterMap[propName];
				}
			}

			/// <summary>
			/// gets the timer that sent off the service call to get the property with
			/// the given property name
			/// </summary>
			/// <param name="propName"> name of the property to get the timer for </param>
			/// <returns> </returns>
			public virtual StopWatch getPropertyTimer(string propName)
			{
				// Same locking rule as the parameters. putPropertyTimer stopped the timer before
				// storing it.
				lock (propertyTimerMap)
				{
					return (StopWatch) propertyTimerMap[propName];
				}
			}

			/// <summary>
			/// ProvidedTxRpts property getter
			/// </summary>
			public virtual veldania.med.mdo.dao.ITextRecord[] ProvidedTxRpts
			{
				get { return this.providedTxRpts; }
				set { this.providedTxRpts = value; }
			}

			/// <summary>
			/// Questionnaires property getter
			/// </summary>
			public virtual IList Questionnaires
			{
				get { return this.questionnaires; }
				set { this.questionnaires = value; }
			}

			/// <summary>
			/// get RadiologyReports
			/// </summary>
			/// <returns> ArrayList</returns> of RadiologyReport 
			public virtual IList RadiologyReports
			{
				get { return this.radiologyReports; }
				set { this.radiologyReports = value; }
			}

			/// <summary>
			/// returns all record flags that were defined for this patient
			/// </summary>
			/// <returns> </returns>
			public virtual IRecordFlag[] RecordFlags
			{
				get
				{
					// Null only when no site flags were ever set. Otherwise the result is an
					// array, possibly empty.
					if (flagSiteMap == null)
					{
						return null;
					}

					// Two passes: the first counts so the result array is sized exactly, and the
					// second copies. Order follows hashtable enumeration, not site order.
					IEnumerator enumer = flagSiteMap.Values.GetEnumerator();

					//first figure out how many flags there are
					int count = 0;
					IRecordFlag[] flags;
					while (enumer.MoveNext())
					{
						flags = (IRecordFlag[])enumer.Current;

						if (flags != null)
						{
							count += flags.Length;
						}
					}

					//now create the array and populate it
					IRecordFlag[] totalFlags = new IRecordFlag[count];
					enumer = flagSiteMap.Values.GetEnumerator();
					count = 0;
					while (enumer.MoveNext())
					{
						IRecordFlag[] currentFlags = (IRecordFlag[])enumer.Current;

						if (currentFlags != null)
						{
							for (int i = 0; i < currentFlags.Length; i++)
							{
								totalFlags[count] = currentFlags[i];
								count++;
							}
						}
					}
					return totalFlags;
				}
			}

			/// <summary>
			/// returns the record flags associated with this patient at the site that
			/// is represented by the site id
			/// </summary>
			/// <param name="siteId"> </param>
			/// <returns> </returns>
			public virtual IRecordFlag[] getRecordFlags(string siteId)
			{
				if (flagSiteMap == null)
				{
					return null;
				}
				// An unknown site gives null. A null site id throws from the Hashtable that
				// setRecordFlags creates.
				return (IRecordFlag[]) flagSiteMap[siteId];
			}

			/// <summary>
			/// RemoteData property getter 
			/// </summary>
			public virtual IRemoteData RemoteData
			{
				get { return _remoteData; }
				set { _remoteData = value; }
			}

			/// <summary>
			/// Rxop property getter
			/// </summary>
			public virtual IList Rxop
			{
				get { return rxop; }
				set { this.rxop = value; }
			}

			/// <summary>
			/// RxProfiles property getter
			/// </summary>
			public virtual veldania.med.mdo.dao.ITextRecord[] RxProfiles
			{
				get { return this.rxProfiles; }
				set { this.rxProfiles = value; }
			}

			/// <summary>
			/// Gets the sensitive patient information record from the given site,
			/// only if the site defines that sensitive patient information
			/// is available. Otherwise, a null record is returned.
			/// </summary>
			/// <param name="site"> </param>
			/// <returns> </returns>
			public virtual IPatientSensitivity getSensitivityRecord(IFacility site)
			{
				//get local reference to sens recs to avoid concurrentModificationExcs
				IPatientSensitivity[] locSensRecs = sensitivityRecords;

				if (site == null || site.Id == null || locSensRecs == null)
				{
					return null;
				}
				for (int i = 0; i < locSensRecs.Length; i++)
				{
					// Site ids compare ignoring case, and the first match wins.
					if (locSensRecs[i] != null && locSensRecs[i].SiteId != null && StringUtils.equalsNullSafeIgnoreCase(site.Id, locSensRecs[i].SiteId))
					{
						return locSensRecs[i];
					}
				}
				return null;
			}

			/// <summary>
			/// Gets the array of PatientSensitivity records or null
			/// if no sensitivity records exist for this particular patient.
			/// Generally, the HighestSensitivityRecord should be used for
			/// making sensitivity decisions.
			/// </summary>
			/// <returns> the sensitivityRecord </returns>
			public virtual IPatientSensitivity[] SensitivityRecords
			{
				get { return sensitivityRecords; }
				set { sensitivityRecords = value; }
			}

			/// <summary>
			/// property getter for skin test records
			/// </summary>
			public virtual veldania.med.mdo.dao.ITextRecord[] SkinTestRpts
			{
				get { return skinTestRpts; }
				set { this.skinTestRpts = value; }
			}

			/// <summary>
			/// SocialHistory property getter
			/// </summary>
			public virtual IList SocialHistory
			{
				get { return this.socHist; }
				set { this.socHist = value; }
			}

			/// <summary>
			/// gets the sort property with the given name
			/// </summary>
			/// <param name="prop"> property name for which the sort property is to be returned</param>
			/// <returns> </returns>
			public virtual ISortProperty getSortProperty(string prop)
			{
				// Null when the property was never set or was reset by setProperty.
				return (ISortProperty) sortPropertyMap[prop];
			}

			/// <summary>
			/// SuppFeedings property getter
			/// </summary>
			public virtual IList SuppFeedings
			{
				get { return this.suppFeedings; }
				set { this.suppFeedings = value; }
			}

			/// <summary>
			/// Get surgeryReport by siteID and rptID.
			/// NOTE: SurgeryReports must be retrieved before calling this method
			///
			/// </summary>
			/// <returns> ISurgeryReport
			/// </returns>
			public virtual ISurgeryReport getSurgeryReport(string siteID, string rptID)
			{
				if (surgeryReports != null)
				{
					for (int i = 0; i < surgeryReports.Count; i++)
					{
						ISurgeryReport report = (ISurgeryReport)surgeryReports[i];
						// Same search rule as getAppointment, matching SiteId and IEN.
						if (report.SiteId.Equals(siteID) && report.IEN.Equals(rptID))
						{
							return report;
						}
					}

				}
				return null;
			}

			/// <summary>
			/// SurgeryReports property getter
			/// </summary>
			public virtual IList SurgeryReports
			{
				get { return surgeryReports; }
				set { this.surgeryReports = value; }
			}

			/// <summary>
			/// SurgicalPathology property getter
			/// </summary>
			public virtual IList SurgicalPathology
			{
				get { return surgicalPathology; }
				set { this.surgicalPathology = value; }
			}

			/// <summary>
			/// SurgicalPathologyRpts property getter
			/// </summary>
			public virtual veldania.med.mdo.dao.ITextRecord[] SurgicalPathologyRpts
			{
				get { return this.surgicalPathologyRpts; }
				set { this.surgicalPathologyRpts = value; }
			}

			/// <summary>
			/// TeamRpts property getter
			/// </summary>
			public virtual veldania.med.mdo.dao.ITextRecord[] TeamRpts
			{
				get { return this.teamRpts; }
				set { this.teamRpts = value; }
			}

			/// <summary>
			/// Transfers property getter
			/// </summary>
			public virtual veldania.med.mdo.dao.ITextRecord[] Transfers
			{
				get { return this.transfers; }
				set { this.transfers = value; }
			}

			/// <summary>
			/// TreatingSpecialties property getter
			/// </summary>
			public virtual veldania.med.mdo.dao.ITextRecord[] TreatingSpecialties
			{
				get { return this.treatingSpecialties; }
				set { this.treatingSpecialties = value; }
			}

			/// <summary>
			/// TubeFeedings property getter
			/// </summary>
			public virtual IList TubeFeedings
			{
				get { return this.tubeFeedings; }
				set { this.tubeFeedings = value; }
			}

			/// <summary>
			/// UnitDoses property getter
			/// </summary>
			public virtual IList UnitDoses
			{
				get { return this.unitDoses; }
				set { this.unitDoses = value; }
			}

			/// <summary>
			/// Vitals property getter
			/// </summary>
			public virtual IList Vitals
			{
				get { return this.vitals; }
				set { this.vitals = value; }
			}
			#endregion	

			#region protected
			protected IList _activeIvs;
			protected IList _activeMeds;
			protected IList _allMeds;
			protected string _icn;
			protected IMdoQueryResult _nwhinReports;
			protected IList _otherMeds;
			protected IRemoteData _remoteData;
			protected ITextRecord[] abnormalMedicineRpts;
			protected ITextRecord[] admDischs;
			protected ITextRecord[] advanceDirectives;
			protected IList allergyRpts;
			protected IList allRxIVs;
			protected ITextRecord[] anatomicPathologySummaries;
			protected IList appointments;
			protected ITextRecord[] autopsyRpts;
			protected ITextRecord[] bloodAvailabilityRpts;
			protected ITextRecord[] bloodBankRpts;
			protected ITextRecord[] bloodBankSummaries;
			protected ITextRecord[] bloodTransfusionRpts;
			protected ITextRecord[] briefMedicineRpts;
			protected ITextRecord[] chartCopySummaries;
			protected IList chemHem;
			protected ITextRecord[] clinicalWarnings;
			protected ITextRecord[] compPens;
			protected IList consults;
			protected IList consultsVA;
			private ITextRecord[] crisisNotes;
			private ITextRecord[] cumulativeLabReports;
			private IList currentOrders;
			private IList cytology;
			private ITextRecord[] cytopathologyRpts;
			private ITextRecord[] dailyOrderSummaries;
			private ITextRecord[] deceasedDates;
			private IDemographicsRpt[] demographicsRpts;
			private ITextRecord[] dieteticProfiles;
			private IList dietRpts;
			private ITextRecord[] disabilityRpts;
			private ITextRecord[] dischargeDxs;
			private ITextRecord[] discharges;
			private IList dischSums;
			private ITextRecord[] educationRpts;
			private IList electronMicroscopyRpts;
			private ITextRecord[] eventPatientSummaries;
			private ITextRecord[] expandedAdts;
			protected IList famHist;
			protected IDictionary flagSiteMap;
			private ITextRecord[] fullCaptionedMedicineRpts;
			private ITextRecord[] fullMedicineRpts;
			private ITextRecord[] futureClinicVisits;
			private ITextRecord[] gafScoreRpts;
			private ITextRecord[] genericDieteticRpts;
			private ITextRecord[] healthFactorRpts;
			private IList icdProx;
			private IList icdSurgeries;
			private IList imagingReports;
			private ITextRecord[] immunizationRpts;
			private IList insuranceRpts;
			private IList labOrders;
			private ITextRecord[] labStatusSummaries;
			private ITextRecord[] labTestSummaries;
			private ITextRecord[] latestEducationRpts;
			private ITextRecord[] latestExamRpts;
			private ITextRecord[] medAdminHxs;
			private ITextRecord[] medAdminLogs;
			protected IList medProcReports;
			private IList meds;
			private IList microbiology;
			private ITextRecord[] microbiologySummaries;
			private IList notes;
			protected IList nutritionalAssessments;
			protected IList nutritionalStatuses;
			private ITextRecord[] opEncounters;
			private ITextRecord[] orderSummaries;
			public IList otherHist;
			private ITextRecord[] outpatientDxRpts;
			private ITextRecord[] pastClinicVisits;
			private ITextRecord[] patientPages;
			private IList patientProblems;
			private IList pcp;
			protected IDictionary propertyTimerMap;
			private ITextRecord[] providedTxRpts;
			protected IList questionnaires;
			private IList radiologyReports;
			private IList rxop;
			private ITextRecord[] rxProfiles;
			private IPatientSensitivity[] sensitivityRecords;
			private ITextRecord[] skinTestRpts;
			protected IList socHist;
			protected IDictionary sortPropertyMap;
			private IList suppFeedings;
			private IList surgeryReports;
			private IList surgicalPathology;
			private ITextRecord[] surgicalPathologyRpts;
			private ITextRecord[] teamRpts;
			private ITextRecord[] transfers;
			private ITextRecord[] treatingSpecialties;
			private IList tubeFeedings;
			private IList unitDoses;
			private IList vitals;
			protected IBeanWrapper wrapper;
			protected string _id; 
			protected IDomainMessage[] domainMessages;
			protected IDictionary _detailMap;
			protected IList _pathologyStudies;
			protected IList _progNotes2;
			protected IList processingExceptionList = new LinkedList();
			protected IDictionary propertyParameterMap = new Hashtable();
			/// <summary>
			/// tells whether there are no stored processing exceptions for
			/// this patient.
			/// </summary>
			/// <returns> </returns>
			public virtual bool IsProcessingExceptionsEmpty
			{
				get
				{
					// Monitor locks are re-entrant, so popProcessingException can read this while
					// it already holds the same lock.
					lock (processingExceptionList)
					{
						return (processingExceptionList.Count == 0);
					}
				}
			}

			/// <summary>
			/// pops the top processing exception from the top of the stack. Null
			/// is returned if there are no stored processing exceptions.
			/// </summary>
			/// <returns> </returns>
			public virtual Exception popProcessingException()
			{
				lock (processingExceptionList)
				{
					if (IsProcessingExceptionsEmpty)
					{
						return null;
					}
					// Oldest first: push appends and pop removes index 0, so exceptions come back
					// in push order. The cast holds because push accepts only
					// PatientProcessingException.
					PatientProcessingException e = (PatientProcessingException) processingExceptionList[0];
					processingExceptionList.RemoveAt(0);
					return e;
				}
			}

			/// <summary>
			/// pushes the processing exception onto the stack
			/// </summary>
			/// @param processingException 
			public virtual void pushProcessingException(PatientProcessingException exception)
			{
				lock (processingExceptionList)
				{
					processingExceptionList.Add(exception);
				}
			}

			/// <summary>
			/// associates the given parameters with the property with the given name.
			/// </summary>
			/// <param name="propName"> property name for which the given parameters are defined </param>
			/// <param name="parms"> </param>
			public virtual void putPropertyParameters(string propName, IPropertyParameters parms)
			{
				lock (propertyParameterMap)
				{
					// Remove then Add, because Hashtable.Add throws on an existing key. Null
					// parameters are stored as a value.
					if (propertyParameterMap.Contains(propName))
					{
						propertyParameterMap.Remove(propName);
					}
					propertyParameterMap.Add(propName, parms);
				}

			}

			/// <summary>
			/// associates the given timer with the property with the given name.
			/// </summary>
			/// <param name="propName"> property name for which the given parameters are defined </param>
			/// <param name="parms"> </param>
			public virtual void putPropertyTimer(string propName, StopWatch timer)
			{
				// A running timer is stopped before it is stored, so the stored reading is final.
				// This happens outside the lock, and a null timer is stored as it is.
				if (timer != null && timer.isRunning())
				{
					timer.stop();
				}

				lock (propertyTimerMap)
				{
					if (propertyTimerMap.Contains(propName))
					{
						propertyTimerMap.Remove(propName);
					}
					propertyTimerMap.Add(propName, timer);
				}

			}

			/// <summary>
			/// sort properties are used to store an object that is used as index
			/// into a sorting algorithm. For instance, the sort property related to
			/// consult sorting may be the ConsultIndexGenerator instance. It returns
			/// a String given the particular consult the generator is initialized with.
			/// </summary>
			/// <param name="property"> property which is to be sorted</param>
			/// <param name="sortProp"> </param>
			public virtual void putSortProperty(string property, ISortProperty sortProp)
			{
				lock (sortPropertyMap)
				{
					// Same replace rule as the parameters. A null sort property is stored and read
					// back as null.
					if (sortPropertyMap.Contains(property))
					{
						sortPropertyMap.Remove(property);
					}
					sortPropertyMap.Add(property, sortProp);
				}
			}

			/// <summary>
			/// sets the given parameter value
			/// </summary>
			/// <param name="propertyName"> name of the property to be associated with the value </param>
			/// <param name="value"> </param>
			/// <param name="parameters"> </param>
			public virtual void setProperty(string propertyName, object value, IPropertyParameters parameters)
			{
				// The wrapper runs first. If it throws, the parameters and sort property keep
				// their old values.
				wrapper.setProperty(propertyName, value);
				lock (propertyParameterMap)
				{
					if (propertyParameterMap.Contains(propertyName))
					{
						propertyParameterMap.Remove(propertyName);
					}
					propertyParameterMap.Add(propertyName, parameters);
				}

				//if we set something then we need a new sort property
				putSortProperty(propertyName, null);
			}



			/// <summary>
			/// sets especific flags for a patient for a given site id
			/// NOTE: we do not need the date because the siteId will imply
			/// this information.
			/// This is contrary to the PatientSensitivity info for which
			/// we need the corresspondin date, which is always unique.
			/// </summary>
			public virtual void setRecordFlags(IRecordFlag[] flags, string siteId)
			{
				// Created on first use and not locked, unlike the other maps.
				if (flagSiteMap == null)
				{
					flagSiteMap = new Hashtable();
				}

				// Replaces any flags set earlier for the site. A null site id throws from the
				// Hashtable.
				if (flagSiteMap.Contains(siteId))
				{
					flagSiteMap.Remove(siteId);
				}

				flagSiteMap.Add(siteId, flags);
			}

			public override string ToString()
			{
				StringBuilder buf = new StringBuilder(base.ToString());

				// ICN and then Id are appended only when they are present.
				if (FullIcn != null)
				{
					maybeAddComma(buf);
					buf.Append("ICN (full):");
					buf.Append(FullIcn);
				}

				if(Id != null) {
					maybeAddComma(buf);
					buf.Append("ID:");
					buf.Append(Id);
				}
				return buf.ToString();
			}

			/// <summary>
			/// precond notes != null
			/// </summary>
			/// <returns></returns>
			public virtual string toXml() {
				// Builds the XML by concatenation in a fixed order: names, NationalId, DOB,
				// Gender, Medications, ProgressNotes. PrimaryName must be set.
				string patient = "<Patient>\n";

				// attributes
				string lastName = "  <LastName>" + XmlTemplateHelper.escapeXml(PrimaryName.LastName) + "</LastName>\n";
				lastName += "  <FirstName>" + XmlTemplateHelper.escapeXml(PrimaryName.FirstName) + "</FirstName>\n";
				string id = "";
				// A missing NationalId leaves an empty element.
				if (NationalId != null) 
				{
					id = NationalId.RawNationalId;
				}
				string nid = "  <NationalId>" + id + "</NationalId>\n";
				string dob = "  <DOB>" + MdoDateUtil.toDateTimeStringOrBlank(DOB, "MM/dd/yyyy") + "</DOB>\n";
				string gen = "  <Gender>" + Gender + "</Gender>\n";

				// children
				string _meds = "";
				if(meds != null) {
					for(int i = 0;i < meds.Count;i++) {
						// Entries that are not IMedication are skipped. Each medication needs an
						// Order.
						if(meds[i] is IMedication) {
							IMedication m = (IMedication)meds[i];
							_meds += "    <Medication>\n";
							_meds += "      <Name>" + XmlTemplateHelper.escapeXml(m.Name) + "</Name>\n";
							_meds += "      <Status>" + XmlTemplateHelper.escapeXml(m.Status) + "</Status>\n";
							// The Inpatient element is written only when the visit type has text.
							if(m.VisitType != null && m.VisitType.Text != null) {
								_meds += "      <Inpatient>" + XmlTemplateHelper.escapeXml(m.VisitType.Text) + "</Inpatient>\n";
							}
							string instructions = m.Order.Text;
							if(instructions != null && !("".Equals(instructions))) {
								_meds += "      <Instructions>" + XmlTemplateHelper.escapeXml(instructions) + "</Instructions>\n";
							}
							_meds += "    </Medication>\n";
						}
					}
				}
				// The wrapper element is written only when at least one medication was.
				if(!"".Equals(_meds)) {
					_meds = "<Medications>\n" + _meds + "</Medications>\n";
				}

				string _notes = "";
				if(notes != null) {
					for(int i = 0;i < notes.Count;i++) {
						if(notes[i] is IReport)
						{
							IReport n = (IReport)notes[i];
							string text = n.Text;
							// Notes with empty text are skipped. The others need an Author.
							if(text != null && !("".Equals(text))) {
								_notes += "    <ProgressNote>\n";
								// A missing Timestamp is passed on as an empty string.
								_notes += "      <Date>" + MdoDateUtil.toDateTimeString(n.Timestamp == null ? "" : n.Timestamp.ToString()) + "</Date>\n";
								_notes += "      <Author>" + XmlTemplateHelper.escapeXml(n.Author.Signature) + "</Author>\n";
								_notes += "      <Text>\n" + XmlTemplateHelper.escapeXml(n.Text) + "\n</Text>\n";
								_notes += "    </ProgressNote>\n";
							}
						}
					}
				}
				if(!"".Equals(_notes)) {
					_notes = "  <ProgressNotes>\n" + _notes + "</ProgressNotes>\n";
				}

				// concat them
				return patient + lastName + nid + dob + gen + _meds + _notes + "</Patient>\n";
			}


			/// <summary>
			/// method sets the value for a detail identified by a detail ID along with
			/// a site ID and the name of the property for which this detail is being set.
			/// The detail ID is an arbitrary value so different patient properties use
			/// primary keys to their corresponding tables are used while others use strings.
			/// 
			/// NOTE: The detail property is used exclusively during patient construction
			/// at the MdoQueryService level. It is not used after construction.
			/// 
			/// </summary>
			/// <param name="siteId"> </param>
			/// <param name="propertyName"> </param>
			/// <param name="detailId"> </param>
			/// <param name="value"> </param>
			public virtual void SetDetail(string siteId, string propertyName, string detailId, object value)
			{
				// All three key parts are required here, while GetDetail returns null for a null
				// part instead of throwing.
				AssertIsNotNull(siteId, "siteId cannot be null");
				AssertIsNotNull(propertyName, "propertyName cannot be null");
				AssertIsNotNull(detailId, "detailId cannot be null");

				string detailKey = GetDetailKey(siteId, propertyName, detailId);

				if (_detailMap == null)
				{
					_detailMap = new Hashtable();
				}

				// Remove first, because Hashtable.Add rejects an existing key.
				if (_detailMap.Contains(detailKey))
				{
					_detailMap.Remove(detailKey);
				}

				// A null value deletes the detail: the old entry was removed above and nothing is
				// added.
				if (value != null)
				{
					_detailMap.Add(detailKey, value);
				}
			}


			/// <summary>
			/// returns the value of the detail or null if the detail is not defined
			/// </summary>
			/// <param name="siteId"> </param>
			/// <param name="propertyName"> </param>
			/// <param name="detailId"> </param>
			public virtual object GetDetail(string siteId, string propertyName, string detailId)
			{
				if (siteId != null && propertyName != null && detailId != null && _detailMap != null)
				{
					string detailKey = GetDetailKey(siteId, propertyName, detailId);
					if (_detailMap.Contains(detailKey))
					{
						return _detailMap[detailKey];
					}
				}
				return null;
			}

			/// <summary>
			/// PathologyStudies property getter
			/// </summary>
			public virtual IList PathologyStudies
			{
				get { return _pathologyStudies; }
				set { _pathologyStudies = value; }
			}

			/// <summary>
			/// ProgressNotes2 property getter
			/// </summary>
			/// @deprecated Use <seealso cref="ProgressNotes"/> instead.
			public virtual IList ProgressNotes2 
			{
				get { return _progNotes2; }
				set { _progNotes2 = value; }
			}

			/// <summary>
			/// Convenience method for creating a hash lookup map key from 3 strings.
			/// </summary>
			/// <param name="s1"> </param>
			/// <param name="s2"> </param>
			/// <param name="s3"> </param>
			/// <returns> </returns>
			protected virtual string GetDetailKey(string s1, string s2, string s3)
			{
				// Tab-separated, so ("ab","c","d") and ("a","bc","d") give different keys as long
				// as no part contains a tab. For example, ("a","b","c") gives "a\tb\tc".
				return s1 + "\t" + s2 + "\t" + s3;
			}

			/// <summary>
			/// Throws an ArgumentException with the given message when the item is null.
			/// </summary>
			/// <param name="item"> </param>
			/// <param name="message"> </param>
			protected virtual void AssertIsNotNull(object item, string message)
			{
				if (item == null)
				{
					throw new System.ArgumentException(message);
				}
			}
			#endregion
		}
}
