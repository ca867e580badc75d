/*
 * Abstract data-access base that reads a patient's clinical reports from a VistA server through an
 * IVistaConnection and turns the raw reply text into MDO objects. setupVisitor must run first: it
 * sets up the session, loads the user's properties and Duz, and resolves the patient's local id,
 * which most report methods then read from _localPatientId rather than from their patient
 * argument. Most report getters send a report id string through orwrpReportText, treat an empty
 * reply as no data (null), and pass the text to ParseHelper or a parser from the DAO context along
 * with a per-report detail flag. Smaller lookups read single MUMPS global nodes through the XWB
 * GET VARIABLE VALUE call, quoting subscripts with toMumpsSubscript. The server version is fetched
 * once and cached; it decides whether pathology and cytology use the older report, which
 * maybeGetApDataInfo enriches node by node, or the newer one.
 */
using System;
using System.Collections;
using System.IO;
using System.Text.RegularExpressions;
using veldania.med;
using veldania.med.garrolor.exceptions;
using veldania.med.garrolor;
using veldania.med.garrolor.security;
using veldania.med.garrolor.text;
using veldania.med.garrolor.util;
using veldania.med.garrolor.util.collections;
using veldania.med.mdo;
using veldania.med.mdo.dao;
using veldania.med.mdo.dates;
using veldania.med.mdo.person;
using veldania.med.mdo.site;
using veldania.med.mdo.version;
using log4net;

namespace veldania.med.mdo.dao.vista {
//*****************************************************************
/// <summary>
/// This class is responsible for all communications with a Vista system for 
/// obtaining MDO data.
/// </summary>
public abstract class AbstractVistaDataSourceDao : AbstractConnectablePtDataSourceDao , IDuzUser, ILoggingIdAware, IPatientDetailDao, IServerVersionable {
      /// <summary>
      /// Fetches the server's problem list in one call, then sets IsAcute on every problem in
      /// probs, true only when isAcute finds an exact match. Each problem is compared against every
      /// fetched row, so the cost grows with the product of both list sizes.
      /// </summary>
      public virtual void annotateAcuteProblems(IList probs, string dfn) {
            IList acuteProbs = getProblemData(dfn);
            for (int i = 0; i < probs.Count; i++) {
                bool acute = false;
                PatientProblem prob = (PatientProblem)probs[i];
                if (isAcute(prob, acuteProbs)) {
                    acute = true;
                }
                prob.IsAcute = acute;
            }
        }
        /// <summary>
        /// Any exception from the connection's disconnect is swallowed, so ready is cleared even
        /// when the connection fails to close cleanly.
        /// </summary>
        public override void disconnect() {
            if (vistaConnection != null) {
                try {
                    vistaConnection.disconnect();
                } catch {
                }
            }
            ready = false;
        }

        protected virtual ICytology[] filterAndCreateCytologyArray(IList cytList) {
            return ParseHelper.filterCytology(cytList);
        }

        protected virtual ISurgicalPathology[] filterAndCreateSurgPathArray(IList surgPathList) {
            return ParseHelper.filterSurgPath(surgPathList);
        }
 
        /// <summary>
        /// Reads the sixth ^-delimited piece ($P) of the zero node ^LR(LRdfn,type,date,0). It is
        /// the same piece that maybeGetApDataInfo takes as parts[5] from the getARP result.
        /// </summary>
        private string getAccession(string LRdfn, string date, string type) {
            IVistaMessage message = getMessageFactory().newMessageInstance("XWB GET VARIABLE VALUE");
            
            // Every subscript goes through toMumpsSubscript, so non-numeric values are quoted
            // before they are placed in the M expression that the server evaluates.
            string param = "$P($G(^LR(" + toMumpsSubscript(LRdfn) + "," + toMumpsSubscript(type) + "," + toMumpsSubscript(date)
                + ",0)),\"^\",6)";

            message.addParameter(Constants.INPUT_PARAMETER.REFERENCE, param);

            return vistaConnection.call(message.buildMessage());

        }
        /// <summary>
        /// ptId is not used; the query runs against _localPatientId, which setupVisitor sets. An
        /// empty reply returns null, but a reply that parses to nothing returns the shared empty
        /// list, so callers can tell no report text from no IV records.
        /// </summary>
        public override IList getActiveIVs(string ptId, ITimeInterval interval) {
            try {
                string rex = orwrpReportText("OR_IVA:ACTIVE IV~RXAV;ORDV06;0;10000", _localPatientId, interval);
                if ("".Equals(rex)) {
                    return null;
                }
                RxIV[] rxIVs = ParseHelper.toRxIV(rex, Protocol, _daoContext.isDetailAvailable(AbstractDataSourceDao.ACTIVE_IVS));
                if (rxIVs == null || rxIVs.Length < 1) {
                    return CollectionUtils.EmptyListInstance;
                }
                // The parsed array is copied into an ArrayList because processDetailAvailable
                // works on an IList.
                IList rxIvs = new ArrayList(rxIVs.Length);
                for (int i = 0; i < rxIVs.Length; i++) {
                    rxIvs.Add(rxIVs[i]);
                }
                processDetailAvailable(rxIvs, AbstractDataSourceDao.ACTIVE_IVS);
                return rxIvs;
            } catch (Exception e) {
                logger.Error(Site.Id + " active outpatient RX error for " + _localPatientId + " " + interval, e);
                return ErrorDataHelper.getRxIvErrorList(e, Protocol, Site);
            }
        }

        /// <summary>
        /// Like getActiveIVs, this ignores ptId and uses _localPatientId, and it returns a parsed
        /// error list on failure instead of throwing.
        /// </summary>
        public override IList getActiveOutpatientRx(string ptId, ITimeInterval interval) {
            try {
                string rex = orwrpReportText("OR_RXA:ACTIVE OUTPATIENT~RXA;ORDV06;0;10000", _localPatientId, interval);
                if ("".Equals(rex)) {
                    return null;
                }
                return ParseHelper.toRxop(rex, interval, Protocol, _daoContext.isDetailAvailable(AbstractDataSourceDao.ACTIVE_RX));
            } catch (Exception e) {
                logger.Error(Site.Id + " active outpatient RX error for " + _localPatientId + " " + interval, e);
                return ParseHelper.getRxopErrorList(e, interval, Protocol, Site);
            }
        }


        /// <summary>
        /// Returns the raw allergy report text, or null when orwrpReportText returns an empty
        /// (already trimmed) reply.
        /// </summary>
        public virtual string getAllergyRptData(string aPatientId, ITimeInterval interval) {
            string rex = orwrpReportText("OR_BADR:ALLERGIES~ADR;ORDV01;73;50", aPatientId, interval);
            if ("".Equals(rex)) {
                return null;
            }
            return rex;
        }

        /// <summary>
        /// The patient's id for this site comes from pt.getIdForSite(Site.Id), so the patient must
        /// already have a site id recorded, as getDFN does during setupVisitor.
        /// </summary>
        public override IList getAllergyRptMDOs(IPatient pt, ITimeInterval interval) {
            string rex = getAllergyRptData(pt.getIdForSite(Site.Id), interval);
            if (rex == null) {
                return null;
            }
            return ParseHelper.toAllergyRpts(rex, Protocol, _daoContext.isDetailAvailable(AbstractDataSourceDao.ALLERGIES));
        }

        /// <summary>
        /// Returns the whole zero node $G(^LR(LRdfn,type,date,0)). $G gives an empty string when
        /// the node is undefined, so the caller receives "" rather than an error.
        /// </summary>
        private string getARP(string LRdfn, string date, string type) {
            IVistaMessage message = getMessageFactory().newMessageInstance("XWB GET VARIABLE VALUE");

            string param = "$G(^LR(" + toMumpsSubscript(LRdfn) + "," + toMumpsSubscript(type) + "," + toMumpsSubscript(date)
                + ",0))";

            message.addParameter(Constants.INPUT_PARAMETER.REFERENCE, param);

            return vistaConnection.call(message.buildMessage());
        }

        /// <summary>
        /// Casts vistaConnection straight to the message factory rather than going through
        /// getMessageFactory, so the null-connection check there does not apply here.
        /// </summary>
        public virtual string getBseToken() {
           
            IVistaMessage message = ((IVistaMessageFactory)vistaConnection).newMessageInstance("XUS SET VISITOR");

            return vistaConnection.call(message.buildMessage());
        }

        /// <summary>
        /// maxRecs becomes the last ';' field of the report id. For example, maxRecs 25 yields
        /// "OR_CH:CHEM &amp; HEMATOLOGY~CH;ORDV02;3;25".
        /// </summary>
        public override IList getChemHemMDOs(IPatient pt, ITimeInterval interval, int maxRecs) {
            string rex = orwrpReportText("OR_CH:CHEM & HEMATOLOGY~CH;ORDV02;3;" + maxRecs.ToString(), pt.getIdForSite(Site.Id), interval);
            if ("".Equals(rex)) {
                return null;
            }
            return ParseHelper.toChemHem(rex, Protocol, _daoContext.isDetailAvailable(AbstractDataSourceDao.LABS));
        }

        /// <summary>
        /// The report is chosen by server version. When CPRS_27_VERSION compares greater than the
        /// server version (an older server), the older report is used and then enriched by
        /// maybeGetApDataInfo and filtered. Otherwise the newer report's records are only cast into
        /// the array.
        /// </summary>
        public override ICytology[] getCytologyMDOs(string patientId, ITimeInterval interval) {
            try {
                int cytologySize = 50;
                ICytology[] _cytology = null;

                // getServerVersion caches its result after the first call, so this check and the
                // per-record stamping below make at most one server round trip.
                if (CPRS_27_VERSION.CompareTo(getServerVersion()) > 0) {
                    IList cytList = getCytologyOld(_localPatientId, interval, cytologySize);
                    // An empty old-style list returns null before maybeGetApDataInfo runs, which
                    // avoids the global walk when there is nothing to annotate.
                    if (cytList == null || cytList.Count < 1) {
                        return null;
                    }
                    { maybeGetApDataInfo(cytList, "CY"); }
                    _cytology = filterAndCreateCytologyArray(cytList);
                } else {
                    IList cytList = getCytologyNew(patientId, interval, cytologySize);
                    // With the newer report, a null list leaves _cytology null and the method
                    // returns null. An empty list returns an empty array.
                    if (cytList != null) {
                        _cytology = new Cytology[cytList.Count];
                        for (int ii = 0; ii < _cytology.Length; ii++) {
                            _cytology[ii] = (Cytology)cytList[ii];
                        }
                    }
                }

                // Stamps the server version on each record so downstream code can tell which
                // report layout produced it.
                if (_cytology != null) {
                    for (int i = 0; i < _cytology.Length; i++) {
                        _cytology[i].Version = getServerVersion();
                    }
                }
                return _cytology;
            } catch (Exception e) {
                logger.Error(Site.Id + " error getting Cytology", e);
                Cytology errorCyt = ErrorDataHelper.getCytologyError(Site, e, 
                    Protocol);
                // A non-empty CheckDetailsMessage from the DAO context is carried to the caller in
                // the error record's AccessionNumber field.
                if (_daoContext != null && _daoContext.CheckDetailsMessage != null && !"".Equals(_daoContext.CheckDetailsMessage)) {
                    errorCyt.AccessionNumber = _daoContext.CheckDetailsMessage;
                }
                return new Cytology[] { errorCyt };
            }
        }

        /// <summary>
        /// patientId is not used; the report is always run for _localPatientId. Returns null for a
        /// null or empty reply, otherwise the list parsed by toCytology27.
        /// </summary>
        protected virtual IList getCytologyNew(string patientId, ITimeInterval time, int maxSize) {
            string rex  =  orwrpReportText("OR_CY:CYTOLOGY~CY;ORDV02A;0;" + maxSize.ToString(), _localPatientId, time);
		    if (rex == null || "".Equals(rex)) {
			    return null;
		    }
		    return ParseHelper.toCytology27(rex, Protocol, _daoContext.isDetailAvailable("cytology")); 
	    }


        /// <summary>
        /// The older layout differs from getCytologyNew in the report id fields, and its records
        /// are parsed by toCytology. The records still need maybeGetApDataInfo to fill in
        /// pathologist and release data.
        /// </summary>
        protected virtual IList getCytologyOld(string patientId, ITimeInterval time, int maxSize) {
            string rex = orwrpReportText("OR_CY:CYTOLOGY~CY;ORDV02;48;" + maxSize, _localPatientId, time);
            if (rex == null || "".Equals(rex)) {
                return null;
            }
            return ParseHelper.toCytology(rex, Protocol, _daoContext.isDetailAvailable("cytology"));
        }

        /// <summary>
        /// Turns a null date into "" so that isAcute can compare against the string fields built by
        /// getProblemData without a null check.
        /// </summary>
        protected static string getDateStringOrBlank(IMdoDate aDate) {
            if (aDate == null) {
                return "";
            }
            return aDate.Text;
        }

        /// <summary>
        /// Resolves the patient's local id on this site with $O(^DPT("AICN",id,0)), the first
        /// subscript after 0 under that index entry. The result is recorded on the patient for
        /// Site.Id and returned. If there is no entry, $O yields an empty string, and that empty
        /// string is recorded too.
        /// </summary>
        protected virtual string getDFN(IPatient patient) {
            //log debug start
            bool debugEnabled = logger.IsDebugEnabled;
            // The debug flag is read once so the message string is built only when debug logging
            // is on.
            if (debugEnabled) {
                debug("start getDFN for " + patient.Id);
            }

            IVistaMessage message = getMessageFactory().newMessageInstance("XWB GET VARIABLE VALUE");
            string var = "$O(^DPT(\"AICN\"," + toMumpsSubscript(patient.Id) + ",0))";

            message.addParameter(Constants.INPUT_PARAMETER.REFERENCE, var);
            string siteIenString = vistaConnection.call(message.buildMessage());

            //log debug done
            if (debugEnabled) {
                debug("getDFN done for " + patient.Id + "; got " + siteIenString);
            }

            patient.addSiteId(Site.Id, siteIenString);
            return siteIenString;
        }

        /// <summary>
        /// user and patient are not used; the query uses the LocalPatientId property set during
        /// setupVisitor.
        /// </summary>
        public override IList getDischSum(IUser user, IPatient patient, 
        ITimeInterval interval) {
            string rex = orwrpReportText("OR_DS:DISCHARGE SUMMARY REPORTS~TIUDCS;ORDV04;57;50", LocalPatientId, 
                interval);
		    if ("".Equals(rex)) {
			    return null;
		    }
		    return ParseHelper.toDischSum(rex, Protocol, 
			    _daoContext.isDetailAvailable("DischSums")); 
	    }


        /// <summary>
        /// Holds the user id for this site. localSetupVisitor sets it after setUserProperties has
        /// run.
        /// </summary>
        public virtual string Duz {
            set {
                duz = value;
            }
            get {
                return duz;
            }
        }

        /// <summary>
        /// Unlike most getters, this one has no empty-reply check: an empty report still comes back
        /// as a TextRecord with empty text. It also uses the dfn argument, not _localPatientId.
        /// </summary>
        public override ITextRecord getExpandedAdtMDO(string dfn, ITimeInterval interval) {
            string rex = orwrpReportText("OR_EADT:EXPANDED ADT~;;64;50", dfn, interval);
            return new TextRecord((IFacility)Site, rex);
        }

        /// <summary>
        /// The last ';' field of the report id is left empty here, where other reports put a record
        /// count.
        /// </summary>
        public override ILabOrder[] getLabOrderMDOs(string dfn, ITimeInterval interval) {
            string rex = orwrpReportText("OR_LO:LAB ORDERS~LO;ORDV02;32;", dfn, interval);
            if ("".Equals(rex)) {
                return null;
            }
            return ParseHelper.toLabOrder(rex, Protocol, _daoContext.isDetailAvailable(AbstractDataSourceDao.LAB_ORDER));
        }

        public override string LocalPatientId {
            set {
                _localPatientId = value;
            }
            get {
                return _localPatientId;
            }
        }

        /// <summary>
        /// Reads $G(^DPT(dfn,"LR")), the value that maybeGetApDataInfo uses as the first subscript
        /// into ^LR. The result is "" when the node is missing.
        /// </summary>
        private string getLRdfn(string dfn) {
            IVistaMessage message = getMessageFactory().newMessageInstance("XWB GET VARIABLE VALUE");

            string param = "$G(^DPT(" + toMumpsSubscript(dfn) + ",\"LR\"))";

            message.addParameter(Constants.INPUT_PARAMETER.REFERENCE, param);

            return vistaConnection.call(message.buildMessage());

        }

        /// <summary>
        /// Every message factory lookup goes through here. A null connection throws
        /// IllegalStateException, with the site id in the message when Site and its Id are set.
        /// </summary>
        protected virtual IVistaMessageFactory getMessageFactory() {
            if (vistaConnection == null) {
                if (Site != null && Site.Id != null) {
                    throw new IllegalStateException(Site.Id + "vistaConnection was null");
                } else {
                    throw new IllegalStateException("vistaConnection was null");
                }
            }
            return vistaConnection;
        }

        /// <summary>
        /// Uses the dfn argument directly. Returns null on an empty reply, otherwise the parsed
        /// records with the "micro" detail flag.
        /// </summary>
        public override IMicrobiology[] getMicrobiologyMDOs(string dfn, ITimeInterval interval) {
            string rex = orwrpReportText("OR_MIC:MICROBIOLOGY~MI;ORDV05;38;50", dfn, interval);
            if ("".Equals(rex)) {
                return null;
            }
            return ParseHelper.toMicrobiology(rex, Protocol, _daoContext.isDetailAvailable("micro"));
        }


        /// <summary>
        /// Uses $O to return the next date subscript after lastDate under ^LR(LRdfn,type). It
        /// returns "" once no later subscript exists, which ends the scan in maybeGetApDataInfo.
        /// The scan starts from "0".
        /// </summary>
        private string getNextDate(string LRdfn, string lastDate, string type) {
            IVistaMessage message = getMessageFactory().newMessageInstance("XWB GET VARIABLE VALUE");

            string param = "$O(^LR(" + toMumpsSubscript(LRdfn) + "," + toMumpsSubscript(type) + "," + toMumpsSubscript(lastDate) + "))";

            message.addParameter(Constants.INPUT_PARAMETER.REFERENCE, param);
            return vistaConnection.call(message.buildMessage());
        }

        /// <summary>
        /// As with getExpandedAdtMDO, an empty reply still produces a TextRecord.
        /// </summary>
        public override ITextRecord getOpEncounterMDO(string dfn, ITimeInterval interval) {
            string rex = orwrpReportText("OR_OE:OUTPATIENT ENCOUNTER~;;205;50", dfn, interval);
            return new TextRecord((IFacility)Site, rex);
        }

        /// <summary>
        /// The parser is looked up in the DAO context's ParserMap under the lowercased protocol
        /// plus ".otherMedication". For example, Protocol "VISTA" gives the key
        /// "vista.otherMedication". Any failure, including in the lookup or the cast, is logged and
        /// turned into an error list.
        /// </summary>
        public override IList getOtherMeds(string ptId, ITimeInterval interval) {
            try {
                string rex = orwrpReportText("OR_RXN:HERBAL/OTC/NON-VA MEDS~NVA;ORDV06A;0;10000", _localPatientId, interval);
                if (rex == null || "".Equals(rex)) {
                    return null;
                }
                IList _otherMedications = (IList)((IFormat)_daoContext.ParserMap[(Protocol.ToLower() + ".otherMedication")]).parse(rex);
                processDetailAvailable(_otherMedications, AbstractDataSourceDao.OTHER_MEDS);
                return _otherMedications;
            } catch (Exception e) {
                logger.Error(Site.Id + " other medication retrieval error for " + _localPatientId, e);
                return ErrorDataHelper.getOtherMedicationErrorList(e, Protocol, Site);
            }
        }

        /// <summary>
        /// Parses the full problem report, then annotateAcuteProblems makes a second server call to
        /// flag acute entries. Any exception yields a one-item list holding an error problem.
        /// </summary>
        public override IList getPatientProblemMDOs(IPatient pt, ITimeInterval interval) {
            try {
                string rex = orwrpReportText("OR_PLL:ALL PROBLEMS~PLAILALL;ORDV04;61;50", pt.getIdForSite(Site.Id), interval);
                if ("".Equals(rex)) {
                    return null;
                }
                IList probs = ParseHelper.toPatientProblem(rex, Protocol, _daoContext.isDetailAvailable("problems"));
                annotateAcuteProblems(probs, pt.getIdForSite(Site.Id));
                return probs;
            } catch (Exception e) {
                logger.Error(Site.Id + " error on problems retrieval", e);
                return CollectionUtils.getListOfOneItem(ErrorDataHelper.getProblem(Site, e, Protocol));
            }
        }


        /// <summary>
        /// Calls ORQQPL PROBLEM LIST with the dfn and the literal "A", then turns each reply line
        /// into a six-element string array indexed by the STATUS through QUALIFIER constants. Lines
        /// without '^', or with fewer than 14 pieces, are skipped.
        /// </summary>
        public virtual IList getProblemData(string dfn) {
            IVistaMessage message = getMessageFactory().newMessageInstance("ORQQPL PROBLEM LIST");

            message.addParameter(Constants.INPUT_PARAMETER.LITERAL, dfn);
            message.addParameter(Constants.INPUT_PARAMETER.LITERAL, "A");
            string retVal = vistaConnection.call(message.buildMessage());

            StringReader reader = new StringReader(retVal);
            string line = null;

            IList probs = new ArrayList();

            while ((line = reader.ReadLine()) != null) {
                if (line.IndexOf("^") >= 0) {
                    string[] test = new string[6];

                    string[] localTest = StringUtils.split(line, "^");
                    if (localTest != null && localTest.Length >= 14) {
                        // Maps zero-based reply pieces to the array: piece 1 is status, 2 is
                        // description, 4 and 5 are dates converted to MDO strings, the second ';'
                        // part of piece 11 is the provider, and piece 13 is the qualifier that
                        // isAcute tests for "A".
                        test[STATUS] = localTest[1];
                        test[DESCR] = localTest[2];
                        test[ONSET_DT] = MdoDateUtil.vistaDate2MDOString(localTest[4]);
                        test[LAST_CHANGE_DT] = MdoDateUtil.vistaDate2MDOString(localTest[5]);
                        test[PROVIDER] = StringUtils.piece(localTest[11], ";", 2);
                        test[QUALIFIER] = localTest[13];

                        probs.Add(test);
                    }
                }
            }

            return probs;
        }

        /// <summary>
        /// Builds a TIU DOCUMENTS BY CONTEXT request for _localPatientId and returns one reply line
        /// per array element, each prefixed with the site id. patient is not used. With no
        /// interval, both dates are sent as "-1".
        /// </summary>
        public virtual string[] getProgressNoteRecords(IPatient patient, 
        ITimeInterval t, int n) {
            string fdt = "-1";
		    string tdt = "-1";
		    if (t != null) {
			    IMdoDate fd = t.FromDate;
			    if (fd != null) {
				    fdt = MdoDateUtil.toVistaTimestamp(fd.ToString());
				    // A from date without a time part gets ZERO_MINUTE appended, so the range
				    // starts at the beginning of that day.
				    if (fdt.IndexOf(".") == -1) {
					    fdt += ZERO_MINUTE;
				    }
			    }
			    fd = t.ToDate;
			    if (fd != null) {
                    // A midnight end time is replaced with LAST_MINUTE, and a to date without a
                    // time part gets LAST_MINUTE appended. For example, an end value of D.000000
                    // becomes D.235900, so notes written later that day are included.
                    tdt = MdoDateUtil.toVistaTimestamp(fd.ToString()).Replace(ZERO_MINUTE, LAST_MINUTE);
				    if (tdt.IndexOf(".") == -1) {
					    tdt += LAST_MINUTE;
				    }
			    }
		    }
		    IVistaMessage message = getMessageFactory().newMessageInstance("TIU DOCUMENTS BY CONTEXT");
		    message.addParameter(Constants.INPUT_PARAMETER.LITERAL, "3");
		    // The second literal is "1" when no interval is given and "5" when one is, so the
		    // server gets a different selection value in each case.
		    if (t == null) {
			    message.addParameter(Constants.INPUT_PARAMETER.LITERAL, "1");
		    } else {
			    message.addParameter(Constants.INPUT_PARAMETER.LITERAL, "5");
		    }
		    message.addParameter(Constants.INPUT_PARAMETER.LITERAL, _localPatientId);
		    message.addParameter(Constants.INPUT_PARAMETER.LITERAL, fdt);
		    message.addParameter(Constants.INPUT_PARAMETER.LITERAL, tdt);
		    message.addParameter(Constants.INPUT_PARAMETER.LITERAL, "0");
		    message.addParameter(Constants.INPUT_PARAMETER.LITERAL, n.ToString());
		    message.addParameter(Constants.INPUT_PARAMETER.LITERAL, "D");
		    message.addParameter(Constants.INPUT_PARAMETER.LITERAL, "1");
		    // The reply is split on CRLF. prependSiteId then prefixes only non-empty lines, so
		    // blank lines stay empty.
		    string[] reRecs = StringUtils.split(vistaConnection.call(message.buildMessage()), "\r\n");
            prependSiteId(reRecs);
            return reRecs;
        }

        /// <summary>
        /// Wires the request's patient, interval and record limit into getProgressNoteRecords. Any
        /// exception becomes a progress-note error list.
        /// </summary>
        public override IList getProgressNotes(IReportRequest rptRequest) {
            try {
                return ParseHelper.toProgressNotes(getProgressNoteRecords(rptRequest.Patient, rptRequest.TimeInterval,
                    rptRequest.RecordLimit), Protocol, Site, _daoContext.isDetailAvailable("ProgressNotes"));
            } catch (Exception e) {
                logger.Error(Site.Id + " error retrieving progress notes", e);
                return ErrorDataHelper.getProgressNoteErrorList(e, Protocol);
            }
        }

        /// <summary>
        /// The query range is widened by one day on each side and sent without seconds (keepSeconds
        /// false). The parser still receives the caller's original interval.
        /// </summary>
        public override IList getRadiologyReports(IUser user, IPatient patient, ITimeInterval interval) 
        {
            string rex = orwrpReportText("OR_RP:RADIOLOGY REPORT~RR;ORDV03;35;1000", LocalPatientId,widenQueryDates(interval),false);
            if ("".Equals(rex)) {
                return null;
            }
            IVersion version = getServerVersion();			
            return ParseHelper.toRadiologyReport(rex, interval, Protocol, version, _daoContext.isDetailAvailable("RadiologyReports"));
        }

        /// <summary>
        /// Reads the .07 node under the same ^LR(LRdfn,type,date) entry. maybeGetApDataInfo stores
        /// it as ReportModified for released records only.
        /// </summary>
        private string getReportModified(string LRdfn, string date, string type) {
            IVistaMessage message = getMessageFactory().newMessageInstance("XWB GET VARIABLE VALUE");

            string param = "$G(^LR(" + toMumpsSubscript(LRdfn) + "," + toMumpsSubscript(type) + "," + toMumpsSubscript(date)
                + ",.07))";
            message.addParameter(Constants.INPUT_PARAMETER.REFERENCE, param);

            return vistaConnection.call(message.buildMessage());
        }
        /// <summary>
        /// Only parsing sits inside the try. A failure in orwrpReportText itself propagates to the
        /// caller instead of becoming an error list.
        /// </summary>
        public override IList getRxopMDOs(IPatient pt, ITimeInterval interval) {
            string rex = orwrpReportText("OR_RXOP:ALL OUTPATIENT~RXOP;ORDV06;28;50", pt.getIdForSite(Site.Id), interval);
            if ("".Equals(rex)) {
                return null;
            }
            try {
                return ParseHelper.toRxop(rex, interval, Protocol, _daoContext.isDetailAvailable("rxop"));
            } catch (Exception e) {
                logger.Error(Site.Id + " rxop error for " + pt.getIdForSite(Site.Id) + " " + interval, e);
                return ParseHelper.toRxopError(e, interval, Protocol, Site);
            }
        }

        /// <summary>
        /// Fetches the server version with ORWU VERSRV on first use and caches it in version. A
        /// failed call, a null reply or a reply with no '.' all cache EMPTY_VERSION, so a failed
        /// lookup is not retried on this instance.
        /// </summary>
        public virtual IVersion getServerVersion() {
            bool debugEnabled = logger.IsDebugEnabled;
            if (version == null) {
                IVistaMessage message = getMessageFactory().newMessageInstance("ORWU VERSRV");
                message.addParameter(Constants.INPUT_PARAMETER.LITERAL, context);
                message.addParameter(Constants.INPUT_PARAMETER.LITERAL, "9.9.9.9");
                string versionString = null;
                try {
                    if (debugEnabled) {
                        debug("get vista server version");
                    }
                    versionString = vistaConnection.call(message.buildMessage());
                    //We need the server side version
                    if (debugEnabled) {
                        debug("got vista server version " + versionString);
                    }
                } catch (Exception e) {
                    logger.Error(Site.Id + " could not retrieve context version", e);
                }
                if (versionString == null || versionString.IndexOf('.') < 0) {
                    version = veldania.med.mdo.version.Version.EMPTY_VERSION;
                } else {
                    version = new veldania.med.mdo.version.Version(versionString);
                }
            }

            return version;
        }

        /// <summary>
        /// The setter splits on ':'. For example, "host:9300" sets hostname "host" and port 9300,
        /// "host" alone falls back to DEFAULT_PORT 9200, and "host:abc" also uses 9200 because the
        /// port piece is not numeric. The getter always rebuilds "hostname:port".
        /// </summary>
        public override string Source {
            set {
                string[] addrAndPort = StringUtils.split(value, ":");
                if (addrAndPort.Length >= 1) {
                    hostname = addrAndPort[0];
                    port = DEFAULT_PORT;
                    if (addrAndPort.Length > 1 && StringUtils.isNumeric(addrAndPort[1])) {
                        port = int.Parse(addrAndPort[1]);
                    }
                }
            }
            get {
                return hostname + ":" + port;
            }
        }

        /// <summary>
        /// Reads the node at subscripts 1.2,1,2,1,0 under the same ^LR entry. It becomes
        /// SRreportModified for released records.
        /// </summary>
        private string getSRreportModified(string LRdfn, string date, string type) {
            IVistaMessage message = getMessageFactory().newMessageInstance("XWB GET VARIABLE VALUE");

            string param = "$G(^LR(" + toMumpsSubscript(LRdfn) + "," + toMumpsSubscript(type) + "," + toMumpsSubscript(date)
                + ",1.2,1,2,1,0))";
            message.addParameter(Constants.INPUT_PARAMETER.REFERENCE, param);

            return vistaConnection.call(message.buildMessage());
        }

        /// <summary>
        /// Follows the same version split as getCytologyMDOs. Older servers use the older report,
        /// enriched by maybeGetApDataInfo with type "SP" and then filtered. Newer servers cast the
        /// parsed records into the array.
        /// </summary>
        public override IList getSurgicalPathology(IUser user, IPatient patient, 
        ITimeInterval interval) {
            try {
                int surgicalPathologySize = 50;
                ISurgicalPathology[] _surgicalPathology = null;

                //based on the server version, use the old or the new report
                if (CPRS_27_VERSION.CompareTo(getServerVersion()) > 0) {
                    IList surgPathList = getSurgPathOld(_localPatientId, interval, surgicalPathologySize);
                    if (surgPathList == null || surgPathList.Count < 1) {
                        return null;
                    }
                    { maybeGetApDataInfo(surgPathList, "SP"); }
                    _surgicalPathology = filterAndCreateSurgPathArray(surgPathList);
                } else {
                    // patient.Id is passed, but getSurgPathNew ignores its ptId argument and
                    // queries _localPatientId.
                    IList surgPathList = getSurgPathNew(patient.Id, interval, surgicalPathologySize);
                    if (surgPathList != null) {
                        _surgicalPathology = new ISurgicalPathology[surgPathList.Count];
                        for (int ii = 0; ii < _surgicalPathology.Length; ii++) {
                            _surgicalPathology[ii] = (ISurgicalPathology)surgPathList[ii];
                        }
                    }
                }

                if (_surgicalPathology != null) {
                    for (int i = 0; i < _surgicalPathology.Length; i++) {
                        _surgicalPathology[i].Version = getServerVersion();
                    }
                }

                return _surgicalPathology;

            } catch (Exception e) {
                logger.Error(Site + " error retrieving surgical pathology", e);
                SurgicalPathology errorSurgPath = ErrorDataHelper.getSurgPathError(Site, e, 
                    Protocol);
                if (_daoContext != null && _daoContext.CheckDetailsMessage != null && !"".Equals(_daoContext.CheckDetailsMessage)) {
                    errorSurgPath.AccessionNumber = _daoContext.CheckDetailsMessage;
                }
                return new SurgicalPathology[]{errorSurgPath};
            }
        }


        /// <summary>
        /// Returns null for a null or empty reply, otherwise the records parsed by
        /// toSurgicalPathology27.
        /// </summary>
        protected virtual IList getSurgPathNew(string ptId, ITimeInterval time, int maxSize) {
            string rex = null;
            { rex  =  orwrpReportText("OR_SP:SURGICAL PATHOLOGY~SP;ORDV02A;0;" + maxSize.ToString(), _localPatientId, time); }
		    if (rex == null || "".Equals(rex)) {
			    return null;
		    }
		    return ParseHelper.toSurgicalPathology27(rex, Protocol, _daoContext.isDetailAvailable("SurgicalPathology")); 
	    }


        /// <summary>
        /// Uses the older surgical pathology report layout. Its records still need
        /// maybeGetApDataInfo to add pathologist and release data.
        /// </summary>
        protected virtual IList getSurgPathOld(string ptId, ITimeInterval time, int maxSize) {
            string rex = orwrpReportText("OR_SP:SURGICAL PATHOLOGY~SP;ORDV02;46;" + maxSize.ToString(), _localPatientId, time);
            if (rex == null || "".Equals(rex)) {
                return null;
            }
            return ParseHelper.toSurgicalPathology(rex, Protocol, _daoContext.isDetailAvailable("SurgicalPathology"));
        }
        

        /// <summary>
        /// Returns the full text of one TIU note by id. setProgressNoteText uses it to fill a note
        /// lazily.
        /// </summary>
        private string getTiuNoteText(string noteID) {
            IVistaMessage message = getMessageFactory().newMessageInstance("TIU GET RECORD TEXT");
            message.addParameter(Constants.INPUT_PARAMETER.LITERAL, noteID);

            return vistaConnection.call(message.buildMessage());
        }

        /// <summary>
        /// This is a plain cast, so a DAO context that does not implement IVistaDaoContext throws
        /// InvalidCastException here.
        /// </summary>
        protected virtual IVistaDaoContext getVistaDaoContext() {
            return (IVistaDaoContext)_daoContext;
        }

        /// <summary>
        /// A problem counts as acute only when one row from getProblemData matches it on status,
        /// description, onset date, last-change date and provider, and that row's qualifier is
        /// exactly "A". A null onset or modified date is compared as "".
        /// </summary>
        protected virtual bool isAcute(PatientProblem prob, IList data) {
            for (int i = 0; i < data.Count; i++) {
                if (((string[])data[i])[STATUS].Equals(prob.Status)
                        && ((string[])data[i])[DESCR].Equals(prob.ProviderNarrative)
                        && ((string[])data[i])[ONSET_DT].Equals(getDateStringOrBlank(prob.OnsetDate))
                        && ((string[])data[i])[LAST_CHANGE_DT].Equals(getDateStringOrBlank(prob.ModifiedDate))
                        && ((string[])data[i])[PROVIDER].Equals(prob.Provider)
                        && ((string[])data[i])[QUALIFIER].Equals("A")) {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Site is assigned first because cprsSetup, setUserProperties and the Duz lookup all
        /// depend on it. Duz reads the user's id for this site after setUserProperties has recorded
        /// it. Keep-alive pinging is switched on only once setup has succeeded.
        /// </summary>
        protected virtual void localSetupVisitor(IUser user, ISite site) {
            Site = site;
            vistaConnection.cprsSetup(new VistaConnectionParameters(hostname, port, loggingId), user, context);
            setUserProperties(user);
            Duz = user.getIdForSite(site.Id);
            vistaConnection.StartPingIfPossible = true;
        }

        /// <summary>
        /// Walks the ^LR(LRdfn,type,date) entries in $O order and matches them to the lab records
        /// by accession number. For each match it fills Pathologist, Releaser, ReportModified and
        /// SrReportModified. The date cursor is never reset between records, so each record can
        /// only match an entry after the previous match. Records with no match are left unchanged.
        /// </summary>
        protected virtual void maybeGetApDataInfo(IList labList, string type) {
            string originalDate = "0";
            string LRdfn = "";
            string accession = "";
            string[] parts = new string[50];
            bool flag = false;

            // One lookup gives the patient's lab root, which is used as the first subscript of
            // every ^LR read below.
            LRdfn = getLRdfn(_localPatientId);

            for (int i = 0; i < labList.Count; i++) {
                AbstractLab rec = (AbstractLab)labList[i];

                //zero out for new element
                APdata ap = null;

                //if it is the first time through, treat like a flag so accession isn't changed
                //  inside the next while loop
                originalDate = getNextDate(LRdfn, originalDate, type);
                // parts holds the ^-pieces of the zero node at the date just reached. On the first
                // pass, parts[5] supplies the accession directly, and that piece is the same one
                // that getAccession reads.
                parts = StringUtils.split(getARP(LRdfn, originalDate, type), "^");


                //if accession numbers don't match, get new info
                while (rec.AccessionNumber != accession && !"".Equals(originalDate)) { //this loop is looking for the record with matching accession info
                    //if the flag is not set, check the string value from the first record,
                    //  else get the next record
                    if (!flag) {
                        accession = parts[6 - 1]; // first record
                    } else {
                        accession = getAccession(LRdfn, originalDate, type); //sets accession integer
                        parts = StringUtils.split(getARP(LRdfn, originalDate, type), "^"); //split the data
                    }

                    //check for match
                    if (String.Compare(rec.AccessionNumber, accession) == 0) {
                        ap = new APdata();

                        // Piece 12 of the zero node holds the releaser's id, turned into a name
                        // with nameLookup. If it is missing or empty, the releaser is "".
                        if (parts != null && parts.Length > 12 && parts[12] != null && !"".Equals(parts[12])) { //Name of person who released record
                            ap.Releaser = nameLookup(parts[12]);
                        } else {
                            ap.Releaser = "";
                        }

                        //if no person released the record
                        if ("".CompareTo(ap.Releaser) == 0) {
                            ap.NotVerified = true;
                            ap.Pathologist = "";
                            ap.ReportModified = "";
                            ap.SRreportModified = "";
                        } else {
                            ap.Pathologist = nameLookup(parts[1]); //name of pathologist

                            ap.ReportModified = getReportModified(LRdfn, originalDate, type);
                            ap.SRreportModified = getSRreportModified(LRdfn, originalDate, type);
                        }

                        // flag is reset so that, for the next lab record, the first check uses
                        // parts from the freshly advanced date.
                        flag = false;
                        break;
                    }
                    originalDate = getNextDate(LRdfn, originalDate, type);
                    flag = true;
                } //while numbers don't match
                if (ap != null) {
                    // Each value gets a trailing newline before it is stored on the record.
                    rec.Pathologist = ap.Pathologist + '\n';
                    rec.Releaser = ap.Releaser + '\n';
                    rec.ReportModified = ap.ReportModified + '\n';
                    rec.SrReportModified = ap.SRreportModified + '\n';
                }
            } //for i
        }

        /// <summary>
        /// Numeric values made only of digits and dots are sent bare. Anything else is wrapped in
        /// quotes with embedded quotes doubled. For example, "123" stays 123, while ab"c becomes
        /// "ab""c". A null value is returned as null.
        /// </summary>
        protected static string toMumpsSubscript(string value) {
            if (value == null || Regex.IsMatch(value, "^[0-9.]+$")) {
                return value;
            }
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// Returns the first ^-piece of the zero node ^VA(200,user,0). maybeGetApDataInfo uses it
        /// to turn the pathologist and releaser ids into names.
        /// </summary>
        private string nameLookup(string user) {
            IVistaMessage message = getMessageFactory().newMessageInstance("XWB GET VARIABLE VALUE");

            string param = "$P($G(^VA(200," + toMumpsSubscript(user) + ",0)),\"^\",1)";
            message.addParameter(Constants.INPUT_PARAMETER.REFERENCE, param);

            return vistaConnection.call(message.buildMessage());
        }

        /// <summary>
        /// This form sends "0" for both date parameters and returns the reply untrimmed. The
        /// interval overloads convert real dates and trim.
        /// </summary>
        public virtual string orwrpReportText(string param, string dfn) {
            IVistaMessage message = getMessageFactory().newMessageInstance("ORWRP REPORT TEXT");

            message.addParameter(Constants.INPUT_PARAMETER.LITERAL, dfn);
            message.addParameter(Constants.INPUT_PARAMETER.LITERAL, param);
            message.addParameter(Constants.INPUT_PARAMETER.LITERAL, ""); // parameter 3
            message.addParameter(Constants.INPUT_PARAMETER.LITERAL, ""); // parameter 4
            message.addParameter(Constants.INPUT_PARAMETER.LITERAL, ""); // parameter 5
            message.addParameter(Constants.INPUT_PARAMETER.LITERAL, "0"); // parameter 6
            message.addParameter(Constants.INPUT_PARAMETER.LITERAL, "0"); // parameter 7

            string rex = vistaConnection.call(message.buildMessage());
            return rex;
        }

        /// <summary>
        /// Defaults keepSeconds to true. Most report getters come through here.
        /// </summary>
        public virtual string orwrpReportText(string param, string dfn, ITimeInterval interval)
        {
            return orwrpReportText(param, dfn, interval, true);
        }
        /// <summary>
        /// interval and both of its dates are read directly, so interval must not be null. The
        /// reply is trimmed, so a reply of only whitespace becomes "", which callers treat as no
        /// data.
        /// </summary>
        public virtual string orwrpReportText(string param, string dfn, ITimeInterval interval, bool keepSeconds)
        {
            IVistaMessage message = getMessageFactory().newMessageInstance("ORWRP REPORT TEXT");

            message.addParameter(Constants.INPUT_PARAMETER.LITERAL, dfn);
            message.addParameter(Constants.INPUT_PARAMETER.LITERAL, param);
            message.addParameter(Constants.INPUT_PARAMETER.LITERAL, ""); // parameter 3
            message.addParameter(Constants.INPUT_PARAMETER.LITERAL, ""); // parameter 4
            message.addParameter(Constants.INPUT_PARAMETER.LITERAL, ""); // parameter 5
            message.addParameter(Constants.INPUT_PARAMETER.LITERAL, MdoDateUtil.toVistaTimestamp(interval.FromDate, keepSeconds)); // parameter 6
            message.addParameter(Constants.INPUT_PARAMETER.LITERAL, MdoDateUtil.toVistaTimestamp(interval.ToDate, keepSeconds)); // parameter 7

            string rex = vistaConnection.call(message.buildMessage()).Trim();
            return rex;
        }

        /// <summary>
        /// Rewrites the array in place. For example, "x^y" becomes "&lt;site id&gt;^x^y", while
        /// empty lines are left empty.
        /// </summary>
        protected virtual void prependSiteId(string[] rex) {
            for (int i = 0; i < rex.Length; i++) {
                if (rex[i].Length >= 1) {
                    rex[i] = Site.Id + '^' + rex[i];
                }
            }
        }

        /// <summary>
        /// Stamps a row with this DAO's site id, its facility name resolved from the site table,
        /// and its protocol. Null rows are skipped.
        /// </summary>
        protected virtual void processRecord(IMdoRow row) {
            if (row != null) {
                row.SiteId = Site.Id;
                row.Facility = SiteHelper.getFacilityOrSiteNameMF(row, 
                    getSiteTable());
                row.Protocol = Protocol;
            }
        }


        /// <summary>
        /// A null record throws. A null Id throws with the record's Reactants as the message when
        /// it is set. An empty Id skips the server call and leaves Text as "".
        /// </summary>
        public virtual void setAllergyDetailText(IAllergyRpt allergyRec) {
            if (allergyRec == null) {
                throw new ArgumentException("allergy record is null");
            }
            if (allergyRec.Id == null) {
                if (allergyRec.Reactants != null) {
                    throw new ArgumentException(allergyRec.Reactants);
                } else {
                    throw new ArgumentException("allergy ID is null");
                }
            }

            string rex = "";
            if (!"".Equals(allergyRec.Id)) {
                IVistaMessage message = getMessageFactory().newMessageInstance("ORQQAL DETAIL");
                message.addParameter(Constants.INPUT_PARAMETER.LITERAL, _localPatientId);
                message.addParameter(Constants.INPUT_PARAMETER.LITERAL, allergyRec.Id);
                // A failed detail call does not throw. The exception message becomes the text and
                // IsDetailErroredOut is set, so callers can tell it apart from real detail text.
                try {
                    rex = vistaConnection.call(message.buildMessage());
                    allergyRec.IsDetailErroredOut = false;
                } catch (Exception e) {
                    rex = e.Message;
                    logger.Error(Site.Id + " detail error for allergy #" + allergyRec.RowId + " for patient #" + LocalPatientId, e);
                    allergyRec.IsDetailErroredOut = true;
                }
            }
            allergyRec.Text = rex;
        }

        /// <summary>
        /// Applies processRecord to each element. A null or empty list does nothing.
        /// </summary>
        protected virtual void setCommonProperties(IList list) {
            if (list != null && list.Count >= 1) {
                for (int i = 0; i < list.Count; i++) {
                    processRecord((IMdoRow)list[i]);
                }
            }
        }

        protected virtual void setCommonProperties(IMdoRow[] rows) {
            if (rows != null && rows.Length >= 1) {
                for (int i = 0; i < rows.Length; i++) {
                    processRecord(rows[i]);
                }
            }
        }


        public virtual void setConsultDetail(IConsultVA rec) {
        }

        public virtual void setLocalPatientId(string newDfn) {
            _localPatientId = newDfn;
        }



        public virtual void setOrderDetail(ICurrentOrder ordRec) {
        }

        /// <summary>
        /// Fetches the note body by the note's Id and replaces its Text.
        /// </summary>
        public override void setProgressNoteText(IReport note) {
            note.Text = getTiuNoteText(note.Id);
        }

        /// <summary>
        /// Validates the data source before copying it. The protocol must equal this DAO's Protocol
        /// and the modality must be "HIS", both compared case-insensitively, and Source must be
        /// non-empty. A null data source leaves all settings unchanged.
        /// </summary>
        protected override void setProps(IDataSource dsMDO) {
            if (dsMDO != null) {
                if (!StringUtils.equalsNullSafeIgnoreCase(dsMDO.Protocol, Protocol)) {
                    throw new ArgumentException("Invalid protocol for " + Protocol + " data source");
                }
                if (!StringUtils.equalsNullSafeIgnoreCase(dsMDO.Modality, "HIS")) {
                    throw new ArgumentException("Invalid modality for " + Protocol + " data source");
                }

                if (dsMDO.Source == null || "".Equals(dsMDO.Source)) {
                    throw new ArgumentException("Source (the hostname) missing from " + Protocol + " data source");
                }
                hostname = dsMDO.Source;

                // A port of -1 means none was given, so DEFAULT_PORT is used.
                if (dsMDO.Port != -1) {
                    port = dsMDO.Port;
                } else {
                    port = DEFAULT_PORT;
                }


                // The context comes from the Vista DAO context first and is then overridden by the
                // data source's Permission when that is non-empty.
                IVistaDaoContext vDaoContext = getVistaDaoContext();
                if (vDaoContext != null) {
                    context = vDaoContext.ContextString;
                }

                if (dsMDO.Permission != null && !"".Equals(dsMDO.Permission)) {
                    context = dsMDO.Permission;
                }
            }
        }

        /// <summary>
        /// Up to two detail calls are made, ORWPS DETAIL by PharmID and ORWPS MEDHIST by OrderNum,
        /// each only when its id is non-empty. Text is their concatenation. On failure, the second
        /// part is replaced by the exception message, while text already returned by the first call
        /// is kept.
        /// </summary>
        public virtual void setRxopDetailText(IRxop rxRec) {
            string rmk = "";
            string rmk1 = "";
            try {
                if (rxRec.PharmID != null && !"".Equals(rxRec.PharmID)) {
                    IVistaMessage message = getMessageFactory().newMessageInstance("ORWPS DETAIL");
                    message.addParameter(Constants.INPUT_PARAMETER.LITERAL, _localPatientId);
                    message.addParameter(Constants.INPUT_PARAMETER.LITERAL, rxRec.PharmID);
                    rmk = vistaConnection.call(message.buildMessage());
                }
                if (rxRec.OrderNum != null && !"".Equals(rxRec.OrderNum)) {

                    IVistaMessage message = getMessageFactory().newMessageInstance("ORWPS MEDHIST");
                    message.addParameter(Constants.INPUT_PARAMETER.LITERAL, _localPatientId);
                    message.addParameter(Constants.INPUT_PARAMETER.LITERAL, rxRec.OrderNum);
                    rmk1 = vistaConnection.call(message.buildMessage());
                }
                rxRec.IsDetailErroredOut = false;
            } catch (Exception e) {
                logger.Error(Site.Id + " detail error for rxop#" + rxRec.RowId + " for patient #" + LocalPatientId, e);
                rmk1 = e.Message;
                rxRec.IsDetailErroredOut = true;
            }
            rxRec.Text = rmk + rmk1;
        }

        /// <summary>
        /// ready stays false until both steps finish. If session setup or the patient lookup
        /// throws, the DAO remains not ready. localSetupVisitor must run before getDFN because the
        /// lookup needs the connection and Site.
        /// </summary>
        public override void setupVisitor(IUser user, ISite site, IPatient patient) {
            ready = false;
            localSetupVisitor(user, site);
            setLocalPatientId(getDFN(patient));
            ready = true;
        }

        /// <summary>
        /// Parses the ORWU USERINFO reply as ^-pieces. A null reply throws. Piece 0 becomes the
        /// user's id for the site, and piece 1 sets the name only if none is set yet. Piece 12
        /// becomes the Domain. Pieces 19 through 22 add principals.
        /// </summary>
        protected virtual void setUserProperties(IUser user) {
            IVistaDaoContext daoContext = getVistaDaoContext();
            IVistaMessage message = getMessageFactory().newMessageInstance("ORWU USERINFO");
            string callText = vistaConnection.call(message.buildMessage());
            if (callText == null) {
                throw new Exception("Unable to get user info");
            }
            string[] parts = StringUtils.split(callText, "^");
            if (parts.Length > 0) {
                user.addSiteId(Site.Id, parts[0]);
            }

            if (parts.Length > 1 && user.PrimaryName == null) {
                user.PrimaryName = (IPersonName)daoContext.PersonNameFormat.parse(parts[1]);
            } // name part

            // Piece 19 equal to "0" grants CPRS_SELECT_ALL. Piece 19 equal to "1" grants
            // CPRS_SELECT_LIST carrying piece 20, but only when piece 20 exists.
            if (parts.Length > 19) { // Has a view patients by option
                if ("0".Equals(parts[19])) {
                    user.Subject.addPrincipal(new DefaultPrincipal("CPRS_SELECT_ALL"));
                }

                if ("1".Equals(parts[19]) && parts.Length > 20) {
                    user.Subject.addPrincipal(new DefaultPrincipal("CPRS_SELECT_LIST", parts[20]));
                }
            }


            //Does it have access to the main tabs?
            if (parts.Length > 21 && "1".Equals(parts[21])) {
                user.Subject.addPrincipal(new DefaultPrincipal("CPRS_CORE_TABS"));
            }
            if (parts.Length > 22 && "1".Equals(parts[22])) {
                user.Subject.addPrincipal(new DefaultPrincipal("CPRS_REPORT_TAB"));
            }
            if (parts.Length > 12) {
                user.Domain = parts[12];
            }
        }


        /// <summary>
        /// Returns a new interval one day wider on each side; the interval passed in is not
        /// changed.
        /// </summary>
        protected virtual ITimeInterval widenQueryDates(ITimeInterval interval) {
            return new TimeInterval(MdoDateUtil.addDays(interval.FromDate,-1), MdoDateUtil.addDays(interval.ToDate,1));
        }


        /// <summary>
        /// Null or empty values are ignored. Otherwise the logger is replaced with one named after
        /// the runtime type and the id, for example "SomeDao.abc", and the id is also passed on in
        /// the connection parameters.
        /// </summary>
        public virtual string LoggingId {
            set {
                if (value != null && !"".Equals(value)) {
                    logger = LogManager.GetLogger(GetType().Name + "." + value);
                    loggingId = value;
                }
            }
        }

        public virtual IVistaConnection VistaConnection {
            set {
                vistaConnection = value;
            }
            get {
                return vistaConnection;
            }
        }

        /// <summary>
        /// Prefixes each debug message with "(Site &lt;id&gt;) ", so Site must be set before this
        /// is called.
        /// </summary>
        protected virtual void debug(string aMessage) {
            logger.Debug("(Site " + Site.Id + ") " + aMessage);
        }

        /// <summary>
        /// The port used when neither Source nor the data source gives one.
        /// </summary>
        public const int DEFAULT_PORT = 9200;

        /// <summary>
        /// Servers whose version compares below this use the older pathology and cytology reports.
        /// </summary>
        public static readonly IVersion CPRS_27_VERSION = new veldania.med.mdo.version.Version(1, 0, 27, 0);

        /// <summary>
        /// Time suffix appended to end dates in getProgressNoteRecords so the last day is covered
        /// through its final minute.
        /// </summary>
        public const string LAST_MINUTE = ".235900";
        public const string UNAUTHORIZED_OPERATION = "Unauthorized operation";
        /// <summary>
        /// Time suffix for start dates that lack a time part. In end dates, getProgressNoteRecords
        /// replaces it with LAST_MINUTE.
        /// </summary>
        public const string ZERO_MINUTE = ".000000";

        /// <summary>
        /// Indices into the six-element arrays built by getProblemData and read by isAcute. Both
        /// must use the same layout.
        /// </summary>
        private const int STATUS = 0;
        private const int DESCR = 1;
        private const int ONSET_DT = 2;
        private const int LAST_CHANGE_DT = 3;
        private const int PROVIDER = 4;
        private const int QUALIFIER = 5;
        /// <summary>
        /// The patient's id on this site, set by setupVisitor through getDFN. Most report getters
        /// use it in place of their patient argument.
        /// </summary>
        protected string _localPatientId;
        /// <summary>
        /// The context string sent to the server during setup and in the ORWU VERSRV call, taken
        /// from the DAO context or the data source's Permission.
        /// </summary>
        protected string context;
        protected string duz;
        protected string hostname;
        protected string loggingId;
        protected int port = DEFAULT_PORT;
        protected IDictionary reportStringMap;
        /// <summary>
        /// Server version cache filled by getServerVersion. Once set, including to EMPTY_VERSION,
        /// it is not fetched again.
        /// </summary>
        protected IVersion version;
        protected IVistaConnection vistaConnection;
        /// <summary>
        /// True only after setupVisitor has completed. Cleared at the start of setup and by
        /// disconnect.
        /// </summary>
        protected bool ready;
    }
}
