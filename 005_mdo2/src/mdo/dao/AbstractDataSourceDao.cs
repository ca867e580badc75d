/*
 * Base implementation of IPatientDataSourceDao that gives its query methods defaults. Most getters
 * return null, getLocalPID returns an empty string, getVitalsMDOs returns an empty list,
 * isHealthSummaryProvider returns false, and the set and send methods do nothing. Subclasses
 * override what their source supports and must supply connect, disconnect, LocalPatientId, Source
 * and setupVisitor. Shared state is the site, the IDaoContext that supplies detail availability,
 * the protocol and the parser map, and a logger named after the concrete class.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using veldania.med.garrolor.util;
using veldania.med.garrolor.util.collections;
using veldania.med.mdo;
using veldania.med.mdo.dao;
using veldania.med.mdo.dates;
using veldania.med.mdo.person;
using veldania.med.mdo.site;



namespace veldania.med.mdo.dao {

	public abstract class AbstractDataSourceDao :  IPatientDataSourceDao
	{
        /// <summary>
        /// Data-type keys; every one of these values also appears in DATA_TYPES.
        /// </summary>
        public const String ACTIVE_IVS                = "activeIvs";
        public const String ACTIVE_RX                 = "activeRxop";

        public const String ALL_MEDS                  = "allMeds";
        public const String ALL_RX_IVS                = "allRxIvs";


        public const String ALLERGIES                 = "allergies";
        public const String DIETETIC_REPORT           = "dieteticReport";

        public const String HIST_QUEST                = "histQuest";

        public const String ICD_PROCS                 = "icdProcs";
        public const String ICD_SURGERY               = "icdSurgery";
        public const String INSURANCE                 = "insurance";

        public const String LAB_ORDER                 = "labOrder";

        public const String LABS                      = "labs";
        public const String NUTR_ASSESS               = "nutrAssess";
        public const String NUTRITIONAL_STATUS        = "nutritionalStatus";
        public const String OTHER_MEDS                = "otherMeds";

        public const String SUPP_FEEDINGS             = "suppFeedings";
        public const String TUBE_FEEDINGS             = "tubeFeedings";
        public const String UNIT_DOSE                 = "unitDose";

        /// <summary>
        /// Set through Site. AbstractConnectablePtDataSourceDao reads this field right after its
        /// override calls the base setter.
        /// </summary>
        protected veldania.med.mdo.site.ISite site;
        /// <summary>
        /// Must be set before Protocol or getParser is used, and before processDetailAvailable gets
        /// a non-empty list with a type. Each of these dereferences it without a null check.
        /// </summary>
        protected IDaoContext  _daoContext;
        protected log4net.ILog logger = null;

        /// <summary>
        /// Holds 38 type names, mixing the key constants' values with others such as "vitals" and
        /// "ConsultsVA". Casing varies between entries, for example "labs" and "ProgressNotes".
        /// </summary>
        protected static readonly String[] DATA_TYPES = 
	    	{ "vitals",
			  "allergies",
			  "rxop", 
			  "labs", 
			  "ProgressNotes", 
			  "activeIvs",  
			  "activeRxop", 
			  "allRxIvs", 
			  "micro", 
			  "cytology", 
			  "elecMicro",
			  "SurgicalPathology" ,
			  "RadiologyReports",
			  "labOrder",
			  "DischSums",
			  "problems",
			  "otherMeds",
			  "medications",
			  "icdProcs",
			  "icdSurgery",
			  "currentOrders",
			  "dieteticReport",
			  "nutritionalStatus",
			  "suppFeedings",
			  "tubeFeedings",
			  "nutrAssess",
			  "unitDose",
			  "medProc",
			  "insurance",
			  "ConsultsVA",
			  "SurgeryReports",
			  "allMeds",
			  "histQuest",
			  "consults",
			  "familyHistory",
			  "socialHistory",
			  "otherHistory",
			  "questionnaires"
			};		  

	    public AbstractDataSourceDao() 
	    {
	    	// Uses the runtime type, so each subclass logs under its own class name rather than
	    	// this base class.
	    	logger   = log4net.LogManager.GetLogger(this.GetType());
		}
		
		public IDaoContext DaoContext
		{
			get { return _daoContext; }
			set { _daoContext = value; }
		}
		
        /// <summary>
        /// Unimplemented reports return null, not an empty record, so callers must check the result
        /// before using it.
        /// </summary>
        public virtual ITextRecord getAbnormalMedicineRptMDO(String dfn, ITimeInterval interval) {
            return null;
        }
        public virtual IList getActiveIVs(String ptId, ITimeInterval interval) {
            return null;
        }
	    public virtual IList getActiveOutpatientRx(String ptId, ITimeInterval interval) {
            return null;
        }
        public virtual IList<IAHComponent> getAdhocComponents() {
            return null;
        }
        public virtual ITextRecord getAdmDischMDO(String dfn, ITimeInterval interval) {
            return null;
        }
        public virtual ITextRecord getAdvanceDirectiveMDO(String dfn, ITimeInterval interval) {
            return null;
        }
        public virtual IAHCompFile getAHCompFile(string compSegment) {
            return null;
        }
        public virtual  String getAhReport(String pid, IList<IAHComponent> aComponents) {
            return null;
        }
        public virtual IAHSubComp[] getAHSubComp(String file) {
            return null;
        }
        public virtual IAHSubComp[] getAHSubCompPreDef(String segSub) {
            return null;
        }
        /// <summary>
        /// List-returning defaults such as this one return null, not an empty list.
        /// </summary>
        public virtual IList getAllergyRptMDOs(IPatient patient, ITimeInterval interval) {
            return null;
        }
        public virtual IList getAllMedications(String ptId, ITimeInterval interval) {
            return null;
        }
        public virtual IRxIV[] getAllRxIVMDOs(String dfn, ITimeInterval interval) {
            return null;
        }
        public virtual ITextRecord getAutopsyMDO(String dfn) {
            return null;
        }
        public virtual ITextRecord getBloodAvailabilityMDO(String dfn, ITimeInterval interval) {
            return null;
        }
        public virtual ITextRecord getBloodBankMDO(String dfn) {
            return null;
        }
        public virtual ITextRecord getBloodTransfusionMDO(String dfn, ITimeInterval interval) {
            return null;
        }
        public virtual ITextRecord getBriefMedicineRptMDO(String dfn, ITimeInterval interval) {
            return null;
        }
        public virtual ITextRecord getChartCopySummaryMDO(String dfn, ITimeInterval interval) {
            return null;
        }
        public virtual IList getChemHemMDOs(IPatient patient, ITimeInterval interval, int recLimit) {
            return null;
        }
        public virtual ITextRecord getClinicalWarningMDO(String dfn, ITimeInterval interval) {
            return null;
        }
        public virtual ITextRecord getCompPenMDO(String dfn, ITimeInterval interval) {
            return null;
        }
        /// <summary>
        /// Static, so the two status codes can be read without a DAO instance: 15 for error and 14
        /// for okay.
        /// </summary>
        public static int getConnectionError() { return 15; }
        public static int getConnectionOkay() { return 14;}
        
        public virtual IList getConsultsVA(IUser user, IPatient patient, ITimeInterval interval) {
            return null;
        }
        public virtual ITextRecord getCrisisNoteMDO(String dfn, ITimeInterval interval) {
           return null;
        }
        public virtual IList getCurrentOrderMDOs(String dfn, ITimeInterval interval, int maxRecs) {
            return null;
        }
        public virtual ICytology[] getCytologyMDOs(String pid, ITimeInterval interval) {
            return null;
        }
        public virtual ITextRecord getCytopathologyMDO(String dfn) {
            return null;
        }
        public virtual ITextRecord getDailyOrderSummaryMDO(String dfn) {
            return null;
        }
        public virtual ITextRecord getDeceasedDate(IPatient patient) {
            return null;
        }
        public virtual IDemographicsRpt[] getDemographicsRptMDOs(String dfn) {
            return null;
        }
        public virtual ITextRecord getDieteticProfileMDO(String dfn) {
            return null;
        } 
        public virtual IDieteticReport[] getDietRptMDOs(String dfn, ITimeInterval interval) {
            return null;
        }
        public virtual ITextRecord getDisabilityRptMDO(String dfn, ITimeInterval interval) {
            return null;
        }
        public virtual ITextRecord getDischargeDxMDO(String dfn, ITimeInterval interval) {
            return null;
        }
        public virtual ITextRecord getDischargeMDO(String dfn, ITimeInterval interval) {
            return null;
        }
        public virtual IList getDischSum(IUser user, IPatient patient, ITimeInterval interval) {
            return null;
        }
        public virtual ITextRecord getEducationRptMDO(String dfn, ITimeInterval interval) {
            return null;
        } 
        public virtual IBasicLab[] getElectronMicroscopyMDO(String dfn, ITimeInterval interval)     
        {
            return null;
        }
        public virtual ITextRecord getExpandedAdtMDO(String dfn, ITimeInterval interval) {
            return null;
        }
        public virtual IList getFamilyHistories(IReportRequest reportRequest) {
			return null;
		}			
        public virtual ITextRecord getFullCaptionedMedicineRptMDO(String dfn, ITimeInterval interval) {
            return null;
        }
        public virtual ITextRecord getFullMedicineRptMDO(String dfn, ITimeInterval interval) {
            return null;
        }
        public virtual ITextRecord getFutureClinicVisitMDO(String dfn, ITimeInterval interval) {
            return null;
        }
        public virtual ITextRecord getGafScoreRptMDO(String dfn, ITimeInterval interval) {
            return null;
        }
        public virtual ITextRecord getGenericDieteticRptMDO(String dfn, ITimeInterval interval) {
            return null;
        } 
        public virtual ITextRecord getHealthFactorRptMDO(String dfn, ITimeInterval interval) {
            return null;
        }
        
        /// <summary>
        /// By default this returns null, matching isHealthSummaryProvider, which returns false.
        /// </summary>
        public virtual string getHealthSummary(String pid, String ID, String title, String sourceSiteId) {
        	return null;
        }

        public virtual IHealthSummaryList getHealthSummaryList() {
        	return null;
        }
        
        public virtual  IIcdRpt[] getIcdProcMDOs(String dfn, ITimeInterval interval) {
            return null;
        }
        public virtual IIcdRpt[] getIcdSurgeryMDOs(String dfn, ITimeInterval interval) {
            return null;
        }
        public virtual ITextRecord getImmunizationRptMDO(String dfn, ITimeInterval interval) {
            return null;
        } 
        public virtual IInsuranceRpt[] getInsuranceRptMDOs(String dfn) {
            return null;
        }
        public virtual  ILabOrder[] getLabOrderMDOs(String dfn, ITimeInterval interval) {
            return null;
        }
        public virtual ITextRecord getLatestEducationRptMDO(String dfn, ITimeInterval interval) {
            return null;
        }
        public virtual ITextRecord getLatestExamRptMDO(String dfn, ITimeInterval interval) {
            return null;
        }
        /// <summary>
        /// Returns an empty string rather than null, so string operations on the result do not
        /// throw.
        /// </summary>
        public virtual string  getLocalPID() { 
			return ""; 
		}
        public virtual ITextRecord getMedAdminHxMDO(String dfn, ITimeInterval interval) {
            return null;
        }
        public virtual ITextRecord getMedAdminLogMDO(String dfn, ITimeInterval interval) {
            return null;
        }
        public virtual IMedProcReport[] getMedProcReportMDOs(IPatient patient, ITimeInterval interval) {
            return null;
        }
        public virtual IMicrobiology[] getMicrobiologyMDOs(String pid, ITimeInterval interval) {
            return null;
        }
        public virtual INutritionalAssessment[] getNutritionalAssessmentMDOs(String dfn, ITimeInterval interval) {
             return null;
        }
        public virtual INutritionalStatus[] getNutritionalStatusMDOs(String dfn, ITimeInterval interval) {
             return null;
        } 
        public virtual ITextRecord getOpEncounterMDO(String dfn, ITimeInterval interval) {
            return null;
        }
        public virtual ITextRecord getOrderSummaryMDO(String dfn, ITimeInterval interval) {
             return null;
        }
        public virtual IList getOtherHistories(IReportRequest reportRequest) {
			return null;
		}			
        public virtual IList getOtherMeds(String ptId, ITimeInterval interval) {
            return null;
        }
        public virtual ITextRecord getOutpatientDxRptMDO(String dfn, ITimeInterval interval) {
            return null;
        }
        public virtual ITextRecord getOutpatientRxProfileMDO(String dfn) {
             return null;
        }
        public virtual ITextRecord getPastClinicVisitMDO(String dfn, ITimeInterval interval) {
            return null;
        }
        public virtual ITextRecord getPatientPage() {
            return null;
        }
        public virtual IList getPatientProblemMDOs(IPatient patient, ITimeInterval interval) {
            return null;
        }
        public virtual IPersonClass[] getPersonClassEntries(String ID) {
            return null;
        }

        public virtual IList getPathologyStudies(IReportRequest request) {
        	return null;
        }

        public virtual ITextRecord getProvidedTxRptMDO(String dfn, ITimeInterval interval) {
            return null;
        }
        public virtual IList getQuestionnaires(IReportRequest reportRequest) {
			return null;
		}			
        public virtual IList getRadiologyReports(IUser user, IPatient patient, ITimeInterval interval) {
            return null;
        }
        public virtual IList getRxopMDOs(IPatient patient, ITimeInterval interval) {
            return null;
        } 
        public virtual IPatientSensitivity getSensitivity(IPatient patient) {
            return null;
        }
        public virtual ITextRecord getSkinTestRptMDO(String dfn, ITimeInterval interval) {
            return null;
        }
        public virtual IList getSocialHistories(IReportRequest reportRequest) {
			return null;
		}		
        public virtual ISuppFeeding[] getSuppFeedingMDOs(String dfn, ITimeInterval interval) {
            return null;
        }
        public virtual IList getSurgeryReports(IUser user, IPatient patient) {
            return null;
        }
        public virtual IList getSurgicalPathology(IUser user, IPatient patient, ITimeInterval interval) {
            return null;
        }
        public virtual ITextRecord getSurgicalPathologyRpt(String dfn) {
            return null;
        }
        public virtual ITextRecord getTeamRpt() {
            return null;
        }
        public virtual ITextRecord getTransferMDO(String dfn, ITimeInterval interval) {
            return null;
        }
        public virtual ITextRecord getTreatingSpecialtyMDO(String dfn, ITimeInterval interval) {
             return null;
        }
        public virtual ITubeFeeding[] getTubeFeedingMDOs(String dfn, ITimeInterval interval) {
             return null;
        }
        /// <summary>
        /// getUID returns null and setUID discards its argument, so on this base class a UID that
        /// is set is never read back.
        /// </summary>
        public virtual String getUID() {
            return null;
        }
        public virtual IUnitDose[] getUnitDoseMDOs(String dfn, ITimeInterval interval) {
           return null;
        }
        public virtual String getUserID(String name, Boolean more) {
		 	return null;
		}
		
        /// <summary>
        /// The only list-returning default that is not null: an empty list from CollectionUtils, so
        /// callers can iterate without a null check.
        /// </summary>
        public virtual IList getVitalsMDOs(IPatient patient, ITimeInterval ITimeInterval, int nrex) {
             return CollectionUtils.EmptyListInstance; 
		}
				
        public virtual bool isHealthSummaryProvider() {
           return false;
        }
        public virtual IPatient[] patientLookup(String target) {
            return null;
        }
        /// <summary>
        /// Asks the DAO context once whether detail exists for type, then writes that one answer to
        /// every item. Does nothing for a null or empty list or a null type. Otherwise every item
        /// must be an IMdoRow, or the cast throws InvalidCastException. For example, three rows
        /// with type "labs" and detail available all get IsDetailAvailable true.
        /// </summary>
        protected virtual void processDetailAvailable(IList items, String type) {
			if (items!=null && items.Count>=1 && type != null) {
				bool detailAvailable = _daoContext.isDetailAvailable(type);
                for (int i = 0; i < items.Count; i++) {
                	((IMdoRow)items[i]).IsDetailAvailable = detailAvailable;
                }
            }
        }
        public virtual IPatient selectPatient(String ID) {
            return null;
        }
        /// <summary>
        /// This and the other void defaults here do nothing and leave any passed object unchanged.
        /// </summary>
        public virtual void sendSensitivityBulletin() {
          
        }
        public virtual void setAppointmentText(IAppointment appointment) {
          return;
        }
        public virtual void setImagingReportText(IImagingReport report) {
           return;
        }
        public virtual void setMedicationText(IMedication medication) {
            return;
        }
        public virtual void setPcp (IPatient patient) {
           return;
        }
        public virtual void setProgressNoteText(IReport note) {
          
        }
        public virtual void setProperties(IPatient patient) {
         
        }
        public virtual void setSurgeryReportText(ISurgeryReport rpt) {
          return;
        }
        public virtual void setUID(String uid) {
            return;
        }
        /// <summary>
        /// Each concrete source supplies connect and disconnect; connect reports its outcome as an
        /// int.
        /// </summary>
        public abstract int connect();

        public abstract void disconnect();

        /// <summary>
        /// Abstract properties that every subclass must back with its own storage.
        /// </summary>
        public abstract String LocalPatientId {get; set;}
       

        /// <summary>
        /// Virtual so AbstractConnectablePtDataSourceDao can extend the setter; this version only
        /// stores the value.
        /// </summary>
        public virtual ISite Site {
            get {return this.site;}
            set {this.site = value;}
        }
        public abstract String Source {get; set;}
       
        public abstract void setupVisitor(IUser user, ISite site, IPatient patient);


        public virtual IList getProgressNotes(IReportRequest request) {
        	return null;
        }


        #region IHistQuestFormsDao Members
        /// <summary>
        /// Reads the protocol from the DAO context on every call, so it follows whatever context is
        /// current. The setter accepts and discards any value.
        /// </summary>
        public virtual String Protocol {
        	get { return _daoContext.Protocol; }
        	set {}
        }
        #endregion
        

        /// <summary>
        /// Looks up a named parser in the context's ParserMap. Logs an error and returns null in
        /// three cases: the map is null, the name yields null, or the entry is not an IFormat.
        /// Callers must check for null.
        /// </summary>
        protected virtual veldania.med.garrolor.util.IFormat getParser(String parserName) {

			if (_daoContext.ParserMap == null) {
				logger.Error("parser map is null");
				return null;
			}
			
			Object parser = _daoContext.ParserMap[parserName];
			if (parser == null) {
				logger.Error("parser '" + parserName  + "' not found");
				return null;
			}
			
			if (!(parser is veldania.med.garrolor.util.IFormat)) {
				// Logs the entry object itself, not the requested name.
				logger.Error("parser '" + parser   + "' is not a Format type");
				return null;
			}
			return ((veldania.med.garrolor.util.IFormat)parser);
        }
		
        /// <summary>
        /// Follows InnerException links to the innermost exception. For example, an outer exception
        /// wrapping A, which wraps B, yields B. Null returns null, and an exception with no inner
        /// one is returned as is.
        /// </summary>
        protected virtual Exception GetRootException(Exception ex){
        	if (ex==null) return null;
        	while (ex.InnerException!=null){
        		ex = ex.InnerException;
        	}
        	return ex;
        }
	}
}
