/*
 * Adapts the VistA data-source DAO to the FHIE context. Each read first clamps its time interval,
 * then fetches report text or delegates to the base class, parses it with a parser from the
 * context map, stamps site and protocol data onto the results, and turns failures into error
 * records instead of throwing. connect checks the hostname, hands the session work to
 * finishConnecting, and sets ready from the code it returns. Sub-DAOs registered with addSubDao
 * add their progress notes to this DAO's results and serve GetDetail requests matched by report
 * protocol. Every instance starts with the same static context object.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using log4net;

using veldania.med.garrolor.util;
using veldania.med.garrolor.util.collections;

using veldania.med.mdo.dao;
using veldania.med.mdo.site;
using veldania.med.mdo.dates;
using veldania.med.mdo.person;

namespace veldania.med.mdo.dao.vista.fhie
{
	/// <summary>
	/// Subclasses supply only finishConnecting; all read, error and sub-DAO logic is shared from
	/// here.
	/// </summary>
	public abstract class AbstractFhieDataDao 
			: AbstractVistaDataSourceDao, IFhieDataSourceDao
	{
		/// <summary>
		/// Null until the first addSubDao call. Entry order is insertion order, which sets the
		/// order of merged progress notes and decides which sub-DAO wins in GetSubDaoIndex when two
		/// share a Protocol.
		/// </summary>
		protected IPatientDataSourceDao[] _subDaos = null;
		
		/// <summary>
		/// Static, so every constructor assigns this same object, and its ParserMap and
		/// detail-available settings are shared by all instances unless _daoContext is replaced.
		/// </summary>
		protected static readonly IVistaDaoContext DEFAULT_CONTEXT = new VistaDaoContext("FHIE");

		/// <summary>
		/// Report-type ids checked by IsDomainReportSuppressed; a null list suppresses nothing.
		/// </summary>
		protected IList _domainSuppressionList = null;
		public virtual IList DomainSuppressionList
		{
			get {return _domainSuppressionList;}
			set {_domainSuppressionList = value;}
		}
		
		/// <summary>
		/// ready stays false until connect receives the success code from finishConnecting.
		/// </summary>
		public AbstractFhieDataDao()
		{
			ready = false;
			_daoContext = DEFAULT_CONTEXT;
		}

		/**
		* this is an internal call in AbstractFhieDataDao
		* logic to finish a connect()
		* this is separated to allow for one-session-per-read-op vs a housekeeping 
		* connection that stays up.
		*/
		public abstract int finishConnecting();
		
		/// <summary>
		/// ready is cleared first, so a throw from the hostname check or from finishConnecting
		/// leaves the DAO not ready. Only a returned code of 14 sets ready; any other code is
		/// passed back with ready false. A null or empty hostname is rejected before any connection
		/// attempt.
		/// </summary>
		public override int connect()
		{
			ready = false;
			if (hostname == null || "".Equals(hostname))
			{
				throw new ArgumentException("FHIE: no domain name");
			}
			int cs = finishConnecting();
			
			ready = (cs == 14);
			return cs;
		}

		/// <summary>
		/// Casts each element to ICytology. A null or empty list yields null rather than an empty
		/// array, and an element of another type throws InvalidCastException.
		/// </summary>
		protected override ICytology[] filterAndCreateCytologyArray(IList cytList)
		{
			if (cytList == null || cytList.Count < 1)
			{
				return null;
			}
			ICytology[] cyt = new ICytology[cytList.Count];
			for (int i = 0; i < cytList.Count; i++)
				cyt[i] = (ICytology)cytList[i];
			return cyt;
		}
		/// <summary>
		/// Same contract as the cytology version, for ISurgicalPathology elements.
		/// </summary>
		protected override ISurgicalPathology[] filterAndCreateSurgPathArray(IList surgPathList)
		{
			if (surgPathList == null || surgPathList.Count < 1)
			{
				return null;
			}
			ISurgicalPathology[] sp = new ISurgicalPathology[surgPathList.Count];
			for (int i = 0; i < surgPathList.Count; i++)
				sp[i] = (ISurgicalPathology)surgPathList[i];
			return sp;
		}
		
		/// <summary>
		/// The patient id comes from _localPatientId and the interval is clamped first. A null
		/// response returns null without parsing. Any exception from fetch, parse or property
		/// stamping is logged and replaced by a one-item list holding an allergy error record.
		/// </summary>
		public override IList getAllergyRptMDOs(IPatient pt, ITimeInterval interval)
		{
			try
			{
				string data = base.getAllergyRptData(_localPatientId, maybeGetAdjustedInterval(interval));
				if (data == null)
				{
					return null;
				}
				IList lst = (IList)getParser("fhie.allergies").parse(data);
				setCommonProperties(lst);
				return lst;
			}
			catch (Exception ex)
			{
				if (logger.IsErrorEnabled) logger.Error("Error retrieving allergies from FHIE", ex);
				return CollectionUtils.getListOfOneItem(ErrorDataHelper.getAllergyError(Site, ex, Protocol));
			}
		}
		
		/// <summary>
		/// Wrapper pattern shared by several methods below: clamp the interval, call the base
		/// implementation, stamp common properties, and on any exception return a single error
		/// record built from Site and Protocol.
		/// </summary>
		public override IList getChemHemMDOs(IPatient pt, ITimeInterval interval, int maxRecs)
		{
			try
			{
				IList lst = base.getChemHemMDOs(pt, maybeGetAdjustedInterval(interval), maxRecs);
				setCommonProperties(lst);
				return lst;
			}
			catch (Exception ex)
			{
				if (logger.IsErrorEnabled) logger.Error("Error retrieving Chem/Hem from FHIE", ex);
				return CollectionUtils.getListOfOneItem(ErrorDataHelper.getChemHemError(Site, ex, Protocol));
			}
		}
		
		/// <summary>
		/// Fetch and parse sit in separate try blocks, so the log shows which step failed. Both
		/// failure paths return a one-element array holding a consult error.
		/// </summary>
		public virtual IConsult[] getConsults(IPatient patient, ITimeInterval timeInt, int maxRecords)
		{
			IList lst = null;
            string data = null;
            try
            {
				data = orwrpReportText("OR CN:CONSULTS (DOD REMOTE DATA ONLY)~CONSLT;ORDV09;0;" + maxRecords.ToString(), LocalPatientId, maybeGetAdjustedInterval(timeInt));
                maybeLogData(logger, data, "getConsults");
            }
            catch (Exception ex)
            {
                if (logger.IsErrorEnabled)
                {
                    logger.Error("error retrieving FHIE consults", ex);
                }
                IConsult[] rtn = new IConsult[1];
                rtn[0] = ErrorDataHelper.getConsultError(Site, ex, Protocol);
                return rtn;
            }
			try
			{
				// The parser is looked up directly in ParserMap, so a missing or failing parser
				// surfaces in this catch as a parse error.
				lst = (IList)((IFormat) _daoContext.ParserMap[ "fhie.consults"]).parse(data);
			}
			catch (Exception ex)
			{
				if (logger.IsErrorEnabled)
				{
                    logger.Error("error parsing FHIE consults", ex);
				}
                IConsult[] rtn = new IConsult[1];
                rtn[0] = ErrorDataHelper.getConsultError(Site, ex, Protocol);
                return rtn;
			}
			
			processDetailAvailable(lst, "consults");
			setCommonProperties(lst);
			// A null parse result returns null once the property passes have run. Otherwise each
			// element is cast to IConsult, and these casts sit outside any catch.
			if (lst == null)
			{
				return null;
			}
			IConsult[] rpts = new IConsult[lst.Count];
			for (int i = 0; i < lst.Count; i++)
			{
				rpts[i] = (IConsult) lst[i];
			}
			return rpts;
		}
		
		public override ICytology[] getCytologyMDOs(string patientId, ITimeInterval interval)
		{
			return base.getCytologyMDOs(patientId, maybeGetAdjustedInterval(interval));
		}
		
		/// <summary>
		/// Uses a compound patient id: _localPatientId, a semicolon, then patientId. Fetch errors
		/// are logged and rethrown to the caller. A null or empty response returns null before
		/// parsing.
		/// </summary>
		protected override IList getCytologyNew(string patientId, ITimeInterval time, int maxSize)
		{
			string s = null;
			try
				{
				s = orwrpReportText("OR_DODCY:CYTOLOGY (DOD REMOTE DATA ONLY);1~CY;ORDV02;48;" + maxSize.ToString(), _localPatientId + ";" + patientId, time);
				}
			catch ( Exception ex )
			{
				logger.Error("error getting new cytology", ex);
				throw ex;
			}
			
			if (s == null || "".Equals(s))
			{
				return null;
			}
			IList cyt = (IList)((IFormat)_daoContext.ParserMap[ "fhie.cytology"]).parse(s);

			// Read once, so every record gets the same flag. Each record then gets the site id,
			// protocol and this flag, and a blank Facility is filled with the site name from
			// SiteHelper.GetSiteNameMF.
			bool detailAvailable = _daoContext.isDetailAvailable("cytology");
			if (cyt != null)
				{
				if (cyt.Count > 0)
					{
					for (int i = 0; i < cyt.Count; i++)
						{
						ICytology aCyt = (ICytology) cyt[i];
						aCyt.SiteId = Site.Id;
						aCyt.Protocol = Protocol;
						aCyt.IsDetailAvailable = detailAvailable;												
						if (aCyt.Facility == null || "".Equals(aCyt.Facility))
						{
							aCyt.Facility = SiteHelper.GetSiteNameMF(Site);
						}
					}
				}
			}
			return cyt;
		}
		
		/// <summary>
		/// The error path returns a one-element IDischSum array, which satisfies the IList return
		/// type.
		/// </summary>
		public override IList getDischSum(IUser user, IPatient patient, ITimeInterval interval)
		{
			try
			{
				IList lst = base.getDischSum(user, patient, maybeGetAdjustedInterval(interval));
				setCommonProperties(lst);
				return lst;
			}
			catch (Exception ex)
			{
				if (logger.IsErrorEnabled) logger.Error("Error retrieving discharge summaries from FHIE", ex);
				IDischSum[] rtn = new IDischSum[1];
				rtn[0] = ErrorDataHelper.getDischSumError(Site, ex, Protocol);
				return rtn;
			}
		}
		
		/// <summary>
		/// These error builders are virtual, so subclasses can change the error records. Each
		/// passes a fresh history object of the matching kind to ErrorDataHelper. ex is null when
		/// no parser was found.
		/// </summary>
		protected virtual IList getErrorFamilyHistList(Exception ex)
		{
			return ErrorDataHelper.getHistoryErrorList(new FamilyHistory(), Site, ex, Protocol);
		}
		
		protected virtual IList getErrorOtherHistoryList(Exception ex)
		{
			return ErrorDataHelper.getHistoryErrorList(new OtherHistory(), Site, ex, Protocol);
		}
		
		protected virtual IList getErrorSocialHistoryList(Exception ex)
		{
			return ErrorDataHelper.getHistoryErrorList(new SocialHistory(), Site, ex, Protocol);
		}
		
		/// <summary>
		/// The result goes through processRecord, which sets Facility only on a non-null record.
		/// </summary>
		public override ITextRecord getExpandedAdtMDO(string dfn, ITimeInterval interval)
		{
			try
			{
				ITextRecord rec = base.getExpandedAdtMDO(dfn, maybeGetAdjustedInterval(interval));
				processRecord(rec);
				return rec;
			}
			catch (Exception ex)
			{
				if (logger.IsErrorEnabled) logger.Error("Error retrieving expanded ADT from FHIE", ex);
				return ErrorDataHelper.getTextError(Site, ex, Protocol);
			}
		}
		
		/// <summary>
		/// The outer catch handles fetch failures. The inner catch handles parse and
		/// property-stamping failures, and it logs the raw data only at debug level. A missing
		/// parser yields the error list with a null exception. getOtherHistories,
		/// getSocialHistories and getQuestionnaires follow the same layout.
		/// </summary>
		public override IList getFamilyHistories(IReportRequest reportRequest)
		{
			IList famHxList = null;
            string data = null;
			try
			{
                // getReportMax turns a non-positive RecordLimit into 10000 before it is appended
                // to the report id.
                data = orwrpReportText("ORDOD FHX:Family History~FAMHX;ORDV09;0;" + getReportMax(reportRequest).ToString(), LocalPatientId, maybeGetAdjustedInterval(reportRequest.TimeInterval));
                maybeLogData(logger, data, "getFamilyHistories");
				IFormat fmtr = getParser("fhie.familyHistory");
				if (fmtr == null)
				{
					return getErrorFamilyHistList(null);
				}
				try
				{
					famHxList = (IList)fmtr.parse(data);
					processDetailAvailable(famHxList, "familyHistory");
					setCommonProperties(famHxList);
					return famHxList;
				}
				catch (Exception ex)
				{
                    if (logger.IsDebugEnabled)
                    {
                        logger.Error("error parsing family history data; request=" + reportRequest + "\n data=" + data, ex);
                    }
                    else
                    {
                        logger.Error("error parsing family history data; request=" + reportRequest, ex);
                    }
					return getErrorFamilyHistList(ex);
				}
			}
			catch (Exception ex)
			{
				logger.Error("error getting family history data; request=" + reportRequest, ex);
				return getErrorFamilyHistList(ex);
			}
		}

		/// <summary>
		/// The array from the base is stamped and returned as is. On error, a one-element array
		/// holds the lab order error.
		/// </summary>
		public override ILabOrder[] getLabOrderMDOs(string dfn, ITimeInterval interval)
		{
			try
			{
				ILabOrder[] recs = base.getLabOrderMDOs(dfn, maybeGetAdjustedInterval(interval));
				setCommonProperties(recs);
				return recs;
			}
			catch (Exception ex)
			{
				if (logger.IsErrorEnabled) logger.Error("Error retrieving lab orders from FHIE", ex);
				ILabOrder[] rtn = new ILabOrder[1];
				rtn[0] = ErrorDataHelper.getLabOrderError(Site, ex, Protocol);
				return rtn;
			}
		}
		
		public override IMicrobiology[] getMicrobiologyMDOs(string dfn, ITimeInterval interval)
		{
			try
			{
				IMicrobiology[] recs = base.getMicrobiologyMDOs(dfn, maybeGetAdjustedInterval(interval));
				setCommonProperties(recs);
				return recs;
			}
			catch (Exception ex)
			{
				if (logger.IsErrorEnabled) logger.Error("Error retrieving micro from FHIE", ex);
				IMicrobiology[] rtn = new IMicrobiology[1];
				rtn[0] = ErrorDataHelper.getMicroError(Site, ex, Protocol);
				return rtn;
			}
		}
		
		public override ITextRecord getOpEncounterMDO(string dfn, ITimeInterval interval)
		{
			try
			{
				ITextRecord rec = base.getOpEncounterMDO(dfn, maybeGetAdjustedInterval(interval));
				processRecord(rec);
				return rec;
			}
			catch (Exception ex)
			{
				if (logger.IsErrorEnabled) logger.Error("Error retrieving outpatient encounters from FHIE", ex);
				return ErrorDataHelper.getTextError(Site, ex, Protocol);
			}
		}

		public override IList getOtherHistories(IReportRequest reportRequest)
		{
			IList othHxList = null;
            string data = null;
			try
			{
                data = orwrpReportText("ORDOD MHX:Other Past Medical History~MEDHX;ORDV09;0;" + getReportMax(reportRequest), LocalPatientId, maybeGetAdjustedInterval(reportRequest.TimeInterval));
                maybeLogData(logger, data, "getOtherHistories");
				IFormat fmtr = getParser("fhie.otherHistory");
                if (fmtr == null)
                {
                    return getErrorOtherHistoryList(null);
                }
                try
                {
                    othHxList = (IList)fmtr.parse(data);
                    processDetailAvailable(othHxList, "otherHistory");
                    setCommonProperties(othHxList);
                    return othHxList;
                }
                catch (Exception ex)
                {
                    if (logger.IsDebugEnabled)
                    {
                        logger.Error("error parsing other history data; request=" + reportRequest + "\n data=" + data, ex);
                    }
                    else
                    {
                        logger.Error("error parsing other history data; request=" + reportRequest, ex);
                    }
                    return getErrorOtherHistoryList(ex);
                }
			}
			catch (Exception ex)
			{
				logger.Error("error getting other history data; request=" + reportRequest, ex);
				return getErrorOtherHistoryList(ex);
			}
		}
		
		/// <summary>
		/// Unlike the other wrappers, the error list also passes through setCommonProperties,
		/// because both paths reach the final two lines.
		/// </summary>
		public override IList getPatientProblemMDOs(IPatient pt, ITimeInterval interval)
		{
			IList lst = null;
			try
			{
				lst = base.getPatientProblemMDOs(pt, maybeGetAdjustedInterval(interval));
			}
			catch (Exception ex)
			{
				if (logger.IsErrorEnabled) logger.Error("error retrieving patientProblemMDOs", ex);
				lst = CollectionUtils.getListOfOneItem(ErrorDataHelper.getProblem( Site, ex, Protocol));
			}
			setCommonProperties(lst);
			return lst;
		}

		/// <summary>
		/// A suppressed report type gives an empty main result, but the sub-DAOs are still queried.
		/// RecordLimit is appended directly here, so getReportMax's 10000 fallback does not apply.
		/// </summary>
		public override IList getProgressNotes(IReportRequest rptRequest)
		{
			string s = null;
            IList rtn = null;
            if (IsDomainReportSuppressed(rptRequest.ReportType))
            {
                rtn = new ArrayList();
            }
            else
            {
                try
                {
                    ITimeInterval timeInt = maybeGetAdjustedInterval(rptRequest.TimeInterval);
                    s = orwrpReportText("OR_DODPN:PROGRESS NOTES~TIUPRG;ORDV04;15;" + rptRequest.RecordLimit, LocalPatientId, timeInt);
                    maybeLogData(logger, s, "getProgressNotes");
                    rtn = (IList)((IFormat)_daoContext.ParserMap["fhie.progressNotes"]).parse(s);
                    processDetailAvailable(rtn, "ProgressNotes");
                    setCommonProperties(rtn);
                }
                catch (Exception ex)
                {
                    if (logger.IsErrorEnabled)
                    {
                        logger.Error("Error retrieving FHIE progress note report:" + s, ex);
                    }
                    rtn = CollectionUtils.getListOfOneItem(ErrorDataHelper.getReportError(Site, ex, Protocol));
                }
            }
            // Main results come first, then each sub-DAO's results in _subDaos order. A failing
            // sub-DAO contributes one report error built with this DAO's Site and Protocol, and
            // the remaining sub-DAOs still run.
            IList rslts = new ArrayList();
            CollectionUtils.addAllNullSafe(rslts, rtn);
            if (_subDaos != null)
            {
                for (int sd = 0; sd < _subDaos.Length; sd++)
                {
                    IList sdRslt = null;
                    try
                    {
                        sdRslt = _subDaos[sd].getProgressNotes(rptRequest);
                    }
                    catch (Exception ex)
                    {
                        logger.Error(string.Format("{0} unhandled exception in subdao for progressNotes", Site.Id), ex);
                        sdRslt = CollectionUtils.getListOfOneItem(ErrorDataHelper.getReportError(Site, ex, Protocol));
                    }
                    CollectionUtils.addAllNullSafe(rslts, sdRslt);
                }
            }
            return rslts;
		}
		
		/// <summary>
		/// Same layout as getFamilyHistories, but errors are built through
		/// ErrorDataHelper.getQuestionnaireErrorList.
		/// </summary>
		public override IList getQuestionnaires(IReportRequest reportRequest)
		{
			IList questList = null;
            string data = null;
			try
			{
                data = orwrpReportText("ORDOD QST:Questionnaires (DOD Remote data only)~QUEST;ORDV09;0;" + getReportMax(reportRequest), LocalPatientId, maybeGetAdjustedInterval(reportRequest.TimeInterval));
                maybeLogData(logger, data, "getQuestionnaires");
                IFormat fmtr = getParser("fhie.questionnaires");
                if (fmtr == null)
                {
                    return ErrorDataHelper.getQuestionnaireErrorList(Site, null, Protocol);
                }
                try
                {
                    questList = (IList)fmtr.parse(data);
                    processDetailAvailable(questList, "questionnaires");
                    setCommonProperties(questList);
                    return questList;
                }
                catch (Exception ex)
                {
                    if (logger.IsDebugEnabled)
                    {
                        logger.Error("error parsing quest data; request=" + reportRequest + "\n data=" + data, ex);
                    }
                    else
                    {
                        logger.Error("error parsing quest data; request=" + reportRequest, ex);
                    }
                    return ErrorDataHelper.getQuestionnaireErrorList(Site, ex, Protocol);
                }
			}
			catch (Exception ex)
			{
				logger.Error("error getting quest data; request=" + reportRequest, ex);
				return ErrorDataHelper.getQuestionnaireErrorList(Site, ex, Protocol);
			}
		}

		public override IList getRadiologyReports(IUser user, IPatient patient, ITimeInterval interval)
		{
			try
			{
				IList lst = base.getRadiologyReports(user, patient, maybeGetAdjustedInterval(interval));
				setCommonProperties(lst);
				return lst;
			}
			catch (Exception ex)
			{
				if (logger.IsErrorEnabled) logger.Error("Error retrieving radiology report from FHIE", ex);
				IRadiologyReport[] rtn = new IRadiologyReport[1];
				rtn[0] = ErrorDataHelper.getRadReportError(Site, ex, Protocol);
				return rtn;
			}
		}
		
		/// <summary>
		/// returns the report max from either the request or this instance.
		/// they desync, don't use props from this instance.
		/// </summary>
		/// <param name="reportReq"></param>
		/// <returns></returns>
		protected virtual int getReportMax(IReportRequest reportReq)
		{
			// Example: a RecordLimit of 0 or -5 gives 10000; 25 gives 25.
			if (reportReq.RecordLimit < 1)
				return 10000;
			return reportReq.RecordLimit; 
		}

		public override IList getRxopMDOs(IPatient pt, ITimeInterval interval)
		{
			try
			{
				IList lst = base.getRxopMDOs(pt, maybeGetAdjustedInterval(interval));
				setCommonProperties(lst);
				return lst;
			}
			catch (Exception ex)
			{
				if (logger.IsErrorEnabled) logger.Error("Error retrieving RXOP from FHIE", ex);
				return CollectionUtils.getListOfOneItem(ErrorDataHelper.getRxopError(Site, ex, Protocol));
			}
		}
		
		public override IList getSocialHistories(IReportRequest reportRequest)
		{
			IList socHxList = null;
            string data = null;
			try
			{
                data = orwrpReportText("ORDOD SHX:Social History~SOCHX;ORDV09;0;" + getReportMax(reportRequest), LocalPatientId, maybeGetAdjustedInterval(reportRequest.TimeInterval));
                maybeLogData(logger, data, "getSocialHistories");
                IFormat fmtr = getParser("fhie.socialHistory");
                if (fmtr == null)
                {
                    return getErrorSocialHistoryList(null);
                }
                try
                {
                    socHxList = (IList)fmtr.parse(data);
                    processDetailAvailable(socHxList, "socialHistory");
                    setCommonProperties(socHxList);
                    return socHxList;
                }
                catch (Exception ex)
                {
                    if (logger.IsDebugEnabled)
                    {
                        logger.Error("error parsing social history data; request=" + reportRequest + "\n data=" + data, ex);
                    }
                    else
                    {
                        logger.Error("error parsing social history data; request=" + reportRequest, ex);
                    }
                    return getErrorSocialHistoryList(ex);
                }
			}
			catch (Exception ex)
			{
				logger.Error("error getting social history data; request=" + reportRequest, ex);
				return getErrorSocialHistoryList(ex);
			}
		}
		
		/// <summary>
		/// Only clamps the interval; any error handling is left to the base implementation.
		/// </summary>
		public override IList getSurgicalPathology(IUser user, IPatient patient, ITimeInterval interval)
		{
			return base.getSurgicalPathology(user, patient, maybeGetAdjustedInterval(interval));
		}
		
		/// <summary>
		/// Same fetch contract as getCytologyNew. Parsing and per-record stamping are done by
		/// ParseHelper.toSurgicalPathology27, using the detail flag for SurgicalPathology.
		/// </summary>
		protected override IList getSurgPathNew(string ptId, ITimeInterval time, int maxSize)
		{
			string s = null;
			try
			{
				s = orwrpReportText("OR_DODSP:Surgical Pathology (DOD Remote data only)~SP;ORDV02;46;" + maxSize.ToString(), _localPatientId + ";" + ptId, time);
			}
			catch ( Exception ex )
			{
				logger.Error("error getting new surgical pathology", ex);
				throw ex;
			}
			
			if (s == null || "".Equals(s))
			{
				return null;
			}
			return ParseHelper.toSurgicalPathology27(s, Protocol, _daoContext.isDetailAvailable("SurgicalPathology"));
		}
		
		/// <summary>
		/// Builds the error from the exception with fixed message and status strings; the last
		/// argument is passed as null.
		/// </summary>
		protected virtual IList getVitalsErrorList(Exception ex)
		{
			return ErrorDataHelper.getVitalsErrorObservation( ex, Site, "FHIE/BHIE error retrieving data", "ERROR", null);
		}
		
		/// <summary>
		/// Errors do not return early. A fetch or parse failure puts a vitals error list into lst,
		/// and that list then goes through processDetailAvailable and setCommonProperties like real
		/// data.
		/// </summary>
		public override IList getVitalsMDOs(IPatient patient, ITimeInterval interval, int maxRecords)
		{
			IList lst = null;
            string data = null;
			try
			{
				data = orwrpReportText("OR_VS:VITAL SIGNS~VS;ORDV04;47;" + maxRecords, LocalPatientId, maybeGetAdjustedInterval(interval));
                maybeLogData(logger, data, "getVitalsMDOs");
				try
				{
					lst = (IList)((IFormat) _daoContext.ParserMap[ "fhie.vitals"]).parse(data);
				}
				catch (Exception ex)
				{
					lst = getVitalsErrorList(ex);
					if (logger.IsDebugEnabled)
					{
						logger.Error("FHIE parse exception:" + data, ex);
					}
					else
					{
						logger.Error("FHIE parse exception", ex);
					}
				}
			}
			catch (Exception ex)
			{
				lst = getVitalsErrorList(ex);
				if (logger.IsDebugEnabled)
				{
					logger.Error("FHIE processing exception:" + data, ex);
				}
				else
				{
					logger.Error("FHIE processing exception", ex);
				}
			}
			processDetailAvailable(lst, "vitals");
			setCommonProperties(lst);
			return lst;
		}

		/// <summary>
		/// Routes by the protocol of the IReport in request.OtherParameters[0]. The matched sub-DAO
		/// must also implement IDetailDao, or the cast throws. With no match, a warning is logged
		/// and null is returned.
		/// </summary>
		public virtual Object GetDetail(IReportRequest request)
		{
			int saIndex = GetSubDaoIndex(request);
			if (saIndex > -1)
			{
				return ((IDetailDao)_subDaos[saIndex]).GetDetail(request);
			}
			logger.Warn(string.Format("{0} no DAO found for request {1}", Site.Id, request));
			return null;
		}

		// A start year before 1975 is moved to 1975; an end year after the current year
		// is moved to two years past the current year.
		protected static ITimeInterval maybeGetAdjustedInterval(ITimeInterval timeInt)
		{
			// timeInt and both of its dates must be non-null, and each Date string needs at least
			// four characters, or Substring throws.
			IMdoDate leftDate = null;
			IMdoDate rightDate = null;
			
			// Years are compared as four-character strings, which orders four-digit years
			// correctly. Example: a FromDate starting with 1950 keeps its remaining characters and
			// gets 1975 in front instead.
			if (timeInt.FromDate.Date.Substring(0, 4).CompareTo("1975") < 0)
			{
				leftDate = new MdoDate("1975" + timeInt.FromDate.Date.Substring(4), timeInt.FromDate.Time);
			}
			
			// Only an end year after the current one changes. With current year Y, an end year of
			// Y+1 and one of Y+9 both become Y+2, while Y itself is kept.
			if (timeInt.ToDate.Date.Substring(0, 4).CompareTo(System.DateTime.Today.Year.ToString()) > 0)
			{
				rightDate = new MdoDate((System.DateTime.Today.Year + 2) + timeInt.ToDate.Date.Substring(4), timeInt.ToDate.Time);
			}
			
			// When neither side changed, the caller's instance is returned. Otherwise a new
			// TimeInterval pairs the adjusted side with the original other side.
			if (leftDate != null || rightDate != null)
			{
				if (leftDate == null)
				{
					leftDate = timeInt.FromDate;
				}
				if (rightDate == null)
				{
					rightDate = timeInt.ToDate;
				}
				timeInt = new TimeInterval(leftDate, rightDate);
			}
			
			return timeInt;
		}
		
		protected override void maybeGetApDataInfo(IList labList, string type)
		{
			// Not implemented in FHIE or BHIE
		}

		/// <summary>
		/// Counts newline characters, not lines: "a\nb" logs 1, and text without a trailing newline
		/// logs one fewer than its visible lines. Nothing is counted unless debug logging is on.
		/// </summary>
		protected static void maybeLogData(ILog logger, string data, string callName)
		{
			if (logger.IsDebugEnabled)
			{
				if (data == null)
				{
					logger.Debug(callName + " - data lines=null");
				}
				else
				{
					int dataLineCount = 0;
					foreach(char c in data.ToCharArray())
					{
						if (c == '\n')
						{
							dataLineCount++;
						}
					}
					logger.Debug(callName + " - data lines=" + dataLineCount);
				}
			}
		}
		
		/// <summary>
		/// Null-safe; stamps this DAO's Site as the record's Facility.
		/// </summary>
		protected virtual void processRecord(ITextRecord textRec)
		{
			if(textRec!=null)
			{
				textRec.Facility = Site;
			}
		}
		
		/// <summary>
		/// Notes with no protocol, or another protocol, are left untouched, so this DAO fills only
		/// its own notes. On failure, the note's Text becomes error text and IsDetailErroredOut is
		/// set.
		/// </summary>
		public override void setProgressNoteText(IReport note)
		{
			if (note == null || note.Protocol == null ||!note.Protocol.Equals(Protocol))
			{
				return;
			}
			try
			{
				base.setProgressNoteText(note);
			}
			catch (Exception ex)
			{
				if (logger.IsErrorEnabled) logger.Error("Error retrieving progress note text from FHIE", ex);
				note.Text = ErrorDataHelper.getReportText(Site, ex, Protocol);
				note.IsDetailErroredOut = true;
			}
		}

		/// <summary>
		/// Allocates an array one longer, copies the existing entries, and puts dao last. The cast
		/// throws InvalidCastException for an object that is not an IPatientDataSourceDao.
		/// </summary>
		public virtual void addSubDao(Object dao)
		{
			IPatientDataSourceDao[] temp = null;
			if (_subDaos == null)
			{
				temp = new IPatientDataSourceDao[1];
			}
			else
			{
				temp = new IPatientDataSourceDao[_subDaos.Length + 1];
			}

			if (_subDaos == null)
			{
				_subDaos = temp;
				_subDaos[0] = (IPatientDataSourceDao) dao;
				return;
			}
			for (int x = 0; x < _subDaos.Length; x++)
			{
				temp[x] = _subDaos[x];
			}
			temp[temp.Length - 1] = (IPatientDataSourceDao) dao;
			_subDaos = temp;
		}

		/// <summary>
		/// True only when reportId is non-null, the list exists, and the list contains reportId.
		/// </summary>
		protected virtual bool IsDomainReportSuppressed(string reportId)
		{
			return reportId != null && DomainSuppressionList != null && DomainSuppressionList.Contains(reportId);
		}

		/// <summary>
		/// Returns the first sub-DAO whose Protocol equals the report's. Returns -1 when there are
		/// no sub-DAOs, when the first extra parameter is not an IReport, when the report has no
		/// protocol, or when nothing matches.
		/// </summary>
		protected virtual int GetSubDaoIndex(IReportRequest request)
		{
			if (_subDaos != null && request != null && request.OtherParameters != null && request.OtherParameters.Length > 0
				&& request.OtherParameters[0] is IReport)
			{
				IReport rpt = (IReport) request.OtherParameters[0];
				if (rpt.Protocol != null)
				{
					for (int x = 0; x < _subDaos.Length; x++)
					{
						if (rpt.Protocol.Equals(_subDaos[x].Protocol))
						{
							return x;
						}
					}
				}
			}
			return -1;
		}
	}
}
