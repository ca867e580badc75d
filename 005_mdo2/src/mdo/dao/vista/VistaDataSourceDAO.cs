/*
 * Serves one VistA site by turning each request into a broker message: call builds a message of
 * literal parameters from the connection's message factory, sends it through vistaConnection and
 * returns the raw reply, which the methods split on "^" and line breaks or hand to ParseHelper.
 * connect must succeed first. login runs the sign-on RPCs, keeps the verify code for
 * passwordChange and sets the DUZ. selectPatient sets the local patient id that many per-patient
 * methods send in place of their own patient arguments, so it must come before them. Report
 * methods pass a report id to orwrpReportText, with or without a time interval, and then wrap or
 * parse the text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using veldania.med.garrolor.text;
using veldania.med.garrolor.util.collections;
using veldania.med.mdo.dates;
using veldania.med.mdo.dao;
using veldania.med.mdo.person;
using veldania.med.mdo.site;

namespace veldania.med.mdo.dao.vista {
/// <summary>
/// The DAO of a VistA site: sign-on of its own users, patient and user lookup, the patient's treating sites, the
/// domains of AbstractVistaDataSourceDao and the data only VistA gives. It talks to the site's RPC broker through
/// its VistaConnection, with the broker's published RPCs.
/// </summary>
public class VistaDataSourceDAO : AbstractVistaDataSourceDao, ILoginDao, IPatientLookupDao, IUserLookupDao, IRemoteSitesProvider, IVistaDataSourceDao, IRecordFlagAware {
        /// <summary>
        /// Set to the verify code given to login once the access/verify reply passes, and to the
        /// new code after each successful passwordChange. XUS CVC sends it as the old code, so
        /// passwordChange depends on an earlier login.
        /// </summary>
        protected string verifyCode;
        /// <summary>
        /// Null after a successful change. After a failed one it holds the reply's second line or a
        /// fixed default, which getPasswordChangeErrorMessage reads back.
        /// </summary>
        protected string passwordChangeErrorMessage;
        protected ITreatingListAssembler treatingListAssembler;

        /// <summary>Applied to the treating sites before they are handed out; may be null.</summary>
        public virtual ITreatingListAssembler TreatingListAssembler {
            get { return treatingListAssembler; }
            set { treatingListAssembler = value; }
        }

        /// <summary>
        /// ready is cleared first and set again only after vistaConnection.connect returns. A
        /// failed host check or a connect that throws therefore leaves the DAO marked not ready. A
        /// null or empty hostname is rejected before any connection is tried.
        /// </summary>
        public override int connect() {
            ready = false;
            if (hostname == null || "".Equals(hostname)) {
                throw new ArgumentException("VISTA: no host name");
            }
            vistaConnection.connect(new VistaConnectionParameters(hostname, port, loggingId));
            ready = true;
            return DaoConstants.CONNECT_OKAY;
        }

        /// <summary>
        /// Shared path of the simple RPCs: every argument becomes a literal parameter, in the given
        /// order. The reply comes back exactly as vistaConnection.call returns it, unsplit. For
        /// example, call("ORQQCN DETAIL", ien) sends a message with one literal.
        /// </summary>
        protected virtual string call(string rpcName, params string[] literals) {
            IVistaMessage message = getMessageFactory().newMessageInstance(rpcName);
            foreach (string literal in literals) {
                message.addParameter(Constants.INPUT_PARAMETER.LITERAL, literal);
            }
            return vistaConnection.call(message.buildMessage());
        }

        /// <summary>
        /// Splits the reply on CR LF only, then hands the array to prependSiteId before returning
        /// it. The record methods that return or parse raw lines use it.
        /// </summary>
        protected virtual string[] callLines(string rpcName, params string[] literals) {
            string[] lines = StringUtils.split(call(rpcName, literals), "\r\n");
            prependSiteId(lines);
            return lines;
        }

        /// <summary>Signs a user of this site on with access and verify codes (XUS AV CODE).</summary>
        public virtual ILoginStatus login(IUser user, string username, string password) {
            // XUS SIGNON SETUP runs before the code check, and its reply is not read.
            call("XUS SIGNON SETUP");
            IVistaMessage message = getMessageFactory().newMessageInstance("XUS AV CODE");
            // Access and verify codes go as one "access;verify" literal through
            // addEncryptedParameter rather than addParameter.
            message.addEncryptedParameter(Constants.INPUT_PARAMETER.LITERAL, username + ";" + password);
            string[] reply = StringUtils.splitLines(vistaConnection.call(message.buildMessage()));
            // The first reply line becomes the DUZ. No lines, an empty first line or "0" means the
            // pair was refused, and the fourth line, when present, is the message. For example,
            // lines {"0", "", "", "text"} give ID_PASSWORD_WRONG_STAT carrying "text".
            if (reply.Length < 1 || "".Equals(reply[0]) || "0".Equals(reply[0])) {
                return new LoginStatus(DaoConstants.ID_PASSWORD_WRONG_STAT, reply.Length > 3 ? reply[3] : "");
            }
            // From here on the codes were accepted. The verify code is kept for passwordChange,
            // and the user gets this site and setUserProperties before the DUZ is set.
            verifyCode = password;
            user.Site = Site;
            setUserProperties(user);
            Duz = reply[0];
            // A "1" on the third line returns CHANGE_PASSWORD_STAT before authorize runs, so in
            // that case no context is authorized.
            if (reply.Length > 2 && "1".Equals(reply[2])) {
                return new LoginStatus(DaoConstants.CHANGE_PASSWORD_STAT, reply.Length > 3 ? reply[3] : "");
            }
            // Only the exact reply "1" counts as authorized. Any other text is handed back as the
            // NOT_AUTHORIZED_OPTIONS message.
            string contextResult = vistaConnection.authorize(context);
            if (!"1".Equals(contextResult)) {
                return new LoginStatus(DaoConstants.NOT_AUTHORIZED_OPTIONS, contextResult);
            }
            return new LoginStatus(DaoConstants.OKAY_STAT);
        }

        /// <summary>The site's welcome text (XUS INTRO MSG).</summary>
        public virtual string getWelcome() {
            return call("XUS INTRO MSG");
        }

        /// <summary>Changes the signed-on user's verify code (XUS CVC); the reply's first line is 0 on success.</summary>
        public virtual ILoginStatus passwordChange(IUser user, string newPw) {
            IVistaMessage message = getMessageFactory().newMessageInstance("XUS CVC");
            // The literal is old^new^new, with the new code twice. The old code is the verifyCode
            // stored by login or by the previous change.
            message.addEncryptedParameter(Constants.INPUT_PARAMETER.LITERAL, verifyCode + "^" + newPw + "^" + newPw);
            string[] reply = StringUtils.splitLines(vistaConnection.call(message.buildMessage()));
            // On success verifyCode is updated, so a second change in the same session sends the
            // right old code.
            if (reply.Length > 0 && "0".Equals(reply[0])) {
                verifyCode = newPw;
                passwordChangeErrorMessage = null;
                return new LoginStatus(DaoConstants.PW_CHANGE_OKAY);
            }
            passwordChangeErrorMessage = reply.Length > 1 ? reply[1] : "verify code not changed";
            return new LoginStatus(DaoConstants.PW_CHANGE_ERROR, passwordChangeErrorMessage);
        }

        public virtual string getPasswordChangeErrorMessage() {
            return passwordChangeErrorMessage;
        }

        public virtual void setupVisitor(IUser user, ISite site) {
            localSetupVisitor(user, site);
        }

        /// <summary>Patients whose name starts with the target (ORWPT LIST ALL).</summary>
        public override IPatient[] patientLookup(string target) {
            // Sends the target and a "1" as literals. The raw reply is parsed with the context's
            // person-name format and the DAO context's national id format.
            return ParseHelper.toPatients(call("ORWPT LIST ALL", target, "1"), getVistaDaoContext().PersonNameFormat, _daoContext.NationalIdFormat);
        }

        /// <summary>The patient of the given DFN (ORWPT SELECT), identified by the ICN when the site knows it; it
        /// becomes this DAO's patient, as the home site's DAO of a multi-site DAO.</summary>
        public override IPatient selectPatient(string id) {
            // Reply pieces used: 0 the name (must be non-empty), 1 the gender, 2 and 3 copied into
            // the parse string, and 13 the ICN. Fewer than four pieces or an empty name returns
            // null before setLocalPatientId, so the local patient stays as it was.
            string[] pieces = StringUtils.split(call("ORWPT SELECT", id), "^");
            if (pieces.Length < 4 || "".Equals(pieces[0])) {
                return null;
            }
            // Example: for DFN "100" with piece 13 empty, icn stays null, the parse string starts
            // with "100^" and FullIcn is null. With piece 13 set, the ICN leads the parse string
            // instead, while addSiteId still records the DFN for this site.
            string icn = pieces.Length > 13 && !"".Equals(pieces[13]) ? pieces[13] : null;
            Patient patient = ParseHelper.toPatients((icn == null ? id : icn) + "^" + pieces[0] + "^" + pieces[2] + "^" + pieces[3],
                getVistaDaoContext().PersonNameFormat, _daoContext.NationalIdFormat)[0];
            patient.FullIcn = icn;
            patient.Gender = pieces[1];
            patient.addSiteId(Site.Id, id);
            // After this, the methods that send _localPatientId address this patient.
            setLocalPatientId(id);
            return patient;
        }

        /// <summary>Users whose name starts with the target (ORWU NEWPERS).</summary>
        public virtual IUser[] userLookup(string target) {
            // Sends the target and "1" as literals. Each parsed user is tied to this DAO's Site.
            return ParseHelper.toUsers(Site, call("ORWU NEWPERS", target, "1"), getVistaDaoContext().PersonNameFormat);
        }

        /// <summary>The sites that treated the patient (ORWCIRN FACLIST), after the treating-list assembler.</summary>
        public virtual IRemoteData getRemoteData(IUser user, IPatient patient) {
            // The patient's id for this site is used first. getDFN is the fallback when the
            // patient has none recorded here.
            string dfn = patient.getIdForSite(Site.Id);
            if (dfn == null) {
                dfn = getDFN(patient);
            }
            IList<ISiteVisitData> visits = new List<ISiteVisitData>();
            foreach (string line in StringUtils.splitLines(call("ORWCIRN FACLIST", dfn))) {
                string[] pieces = StringUtils.split(line, "^");
                // A line is kept only if it has a non-empty site id and a name. Piece 2, when
                // present, is converted to the last-seen date, and piece 3 is kept as the event
                // code.
                if (pieces.Length > 1 && !"".Equals(pieces[0])) {
                    SiteVisitData visit = new SiteVisitData(pieces[0], pieces[1], pieces.Length > 2 ? MdoDateUtil.DateTimeString2MDOTimestamp(pieces[2]) : null);
                    visit.LastSeenEventCode = pieces.Length > 3 ? pieces[3] : null;
                    visits.Add(visit);
                }
            }
            // The assembler gets the visits list before the sites are built, so whatever it leaves
            // in the list is what the result holds.
            if (treatingListAssembler != null) {
                treatingListAssembler.AssembleRemoteData(visits, user, patient);
            }
            IList sites = new ArrayList();
            IDictionary<string, IMdoDate> lastSeen = new Dictionary<string, IMdoDate>();
            // Sites are added in list order, one per visit, so a site listed twice appears twice.
            // In lastSeen a later visit with the same site id overwrites the earlier date. Visits
            // without a date add no entry.
            foreach (ISiteVisitData visit in visits) {
                sites.Add(new Facility(visit.SiteId, visit.Name));
                if (visit.LastSeenDate != null) {
                    lastSeen[visit.SiteId] = visit.LastSeenDate;
                }
            }
            return new RemoteData(sites, lastSeen);
        }

        /// <summary>The signed-on user's alerts (ORWORB FASTUSER).</summary>
        public virtual IList getAlerts() {
            // A null parse result is passed on as null rather than as an empty list.
            Alert[] alerts = ParseHelper.toAlerts(call("ORWORB FASTUSER"));
            return alerts == null ? null : new ArrayList(alerts);
        }

        public virtual string[] getPcpRecords() {
            // These three record methods send _localPatientId, not an id from the caller, and
            // return the lines of callLines unparsed.
            return callLines("ORWPT1 PRCARE", _localPatientId);
        }

        public virtual string[] getAppointmentRecords() {
            return callLines("ORWPT APPTLST", _localPatientId);
        }

        public virtual string[] getImagingReportRecords() {
            return callLines("ORWRA IMAGING EXAMS1", _localPatientId);
        }

        public virtual IList getMedicationMDOs() {
            // The ORWPS ACTIVE lines are parsed with detail set by the context's "medications"
            // setting.
            return new ArrayList(ParseHelper.toMedications(callLines("ORWPS ACTIVE", _localPatientId), _daoContext.isDetailAvailable("medications")));
        }

        /// <summary>The person classes of a user: the "USC1" entries of the user in the NEW PERSON file (^VA(200)).</summary>
        public override IPersonClass[] getPersonClassEntries(string id) {
            // Walks the USC1 subtree with M's $ORDER. entry starts at "0", each $O returns the
            // next subscript, and an empty string ends the loop. Example: with entries 1 and 2,
            // $O(...,0) gives "1" and its 0 node is read, $O(...,1) gives "2" and its node is
            // read, and $O(...,2) gives "". That is three $O calls and two $G calls, each one
            // broker round trip.
            IList classes = new ArrayList();
            string entry = "0";
            while (!"".Equals(entry = getVariableValue("$O(^VA(200," + toMumpsSubscript(id) + ",\"USC1\"," + entry + "))"))) {
                string[] pieces = StringUtils.split(getVariableValue("$G(^VA(200," + toMumpsSubscript(id) + ",\"USC1\"," + entry + ",0))"), "^");
                PersonClass personClass = new PersonClass();
                personClass.Site = Site;
                // Node pieces: 0 is the class value, 1 the effective date and 2 the expiration
                // date. An empty or absent date piece gives null and is not converted.
                personClass.Value = pieces[0];
                personClass.EffectiveDate = pieces.Length > 1 && !"".Equals(pieces[1]) ? MdoDateUtil.DateTimeString2MDOTimestamp(pieces[1]) : null;
                personClass.ExpirationDate = pieces.Length > 2 && !"".Equals(pieces[2]) ? MdoDateUtil.DateTimeString2MDOTimestamp(pieces[2]) : null;
                classes.Add(personClass);
            }
            IPersonClass[] result = new IPersonClass[classes.Count];
            classes.CopyTo(result, 0);
            return result;
        }

        /// <summary>
        /// Unlike call, the expression goes as a reference-type parameter, not a literal. The reply
        /// is returned whole and not split here.
        /// </summary>
        protected virtual string getVariableValue(string expression) {
            IVistaMessage message = getMessageFactory().newMessageInstance("XWB GET VARIABLE VALUE");
            message.addParameter(Constants.INPUT_PARAMETER.REFERENCE, expression);
            return vistaConnection.call(message.buildMessage());
        }

        protected virtual ITextRecord getSummary(string reportId, int dateOffset) {
            // Uses the patient of the last selectPatient and a TimeInterval built from dateOffset.
            // The four dated summaries below differ only in report id.
            return new TextRecord((IFacility)Site, orwrpReportText(reportId, _localPatientId, new TimeInterval(dateOffset)));
        }

        public virtual ITextRecord getAnatomicPathologySummary() {
            // The two undated summaries use the orwrpReportText overload without an interval.
            return new TextRecord((IFacility)Site, orwrpReportText("OR_APS:ANATOMIC PATHOLOGY SUMMARY~AP;ORDV02;0;", _localPatientId));
        }

        public virtual ITextRecord getBloodBankSummary() {
            return new TextRecord((IFacility)Site, orwrpReportText("OR_BBS:BLOOD BANK SUMMARY~BB;ORDV02;0;", _localPatientId));
        }

        public virtual ITextRecord getCumulativeReport(int dateOffset) {
            return getSummary("OR_CUM:CUMULATIVE LAB REPORT~CUM;ORDV02;0;", dateOffset);
        }

        public virtual ITextRecord getLabStatusSummary(int dateOffset) {
            return getSummary("OR_LRS:LAB STATUS~LRS;ORDV02;0;", dateOffset);
        }

        public virtual ITextRecord getLabTestSummary(int dateOffset) {
            return getSummary("OR_LRT:LAB TESTS~LRT;ORDV02;0;", dateOffset);
        }

        public virtual ITextRecord getMicrobiologySummary(int dateOffset) {
            return getSummary("OR_MICS:MICROBIOLOGY SUMMARY~MI;ORDV05;0;", dateOffset);
        }

        protected virtual string fmDate(IMdoDate date) {
            return MdoDateUtil.toVistaTimestamp(date, true);
        }

        /// <summary>The patient's vitals grid between the interval's dates (ORQQVI1 GRID).</summary>
        public override IList getVitalsMDOs(IPatient patient, ITimeInterval interval, int nrex) {
            // Sends _localPatientId and the interval's from and to dates, formatted by fmDate. The
            // patient argument is not part of the RPC. The list then gets the common properties
            // and the "vitals" detail setting.
            IList vitals = ParseHelper.ToVitalObservations(call("ORQQVI1 GRID", _localPatientId, fmDate(interval.FromDate), fmDate(interval.ToDate)));
            setCommonProperties(vitals);
            processDetailAvailable(vitals, "vitals");
            return vitals;
        }

        /// <summary>The patient's consults and procedures of the interval (ORQQCN LIST), a row each.</summary>
        public override IList getConsultsVA(IUser user, IPatient patient, ITimeInterval interval) {
            IList consults = new ArrayList();
            foreach (string line in StringUtils.splitLines(call("ORQQCN LIST", _localPatientId, fmDate(interval.FromDate), fmDate(interval.ToDate)))) {
                // IndexOf('^') > 0 keeps only lines with a caret after their first character.
                // Blank lines, lines without a caret and lines starting with one are dropped.
                if (line.IndexOf('^') > 0) {
                    consults.Add(new ConsultVA(line));
                }
            }
            setCommonProperties(consults);
            processDetailAvailable(consults, "ConsultsVA");
            return consults;
        }

        /// <summary>The consult's detail text (ORQQCN DETAIL).</summary>
        public override void setConsultDetail(IConsultVA rec) {
            // Sends the consult's IEN as the one literal and stores the whole reply as the
            // consult's text.
            rec.Text = call("ORQQCN DETAIL", rec.ConsultIEN);
        }

        /// <summary>The order's detail text (ORQOR DETAIL).</summary>
        public override void setOrderDetail(ICurrentOrder ordRec) {
            // The literals are the order id, then _localPatientId.
            ordRec.Text = call("ORQOR DETAIL", ordRec.Id, _localPatientId);
        }

        // The report ids below (ORWRP REPORT TEXT) are chosen after CPRS's report list, as those of
        // AbstractVistaDataSourceDao are.

        public override IList getCurrentOrderMDOs(string dfn, ITimeInterval interval, int maxRecs) {
            // maxRecs is appended to the report id, so for 50 the id ends in ";0;50". An empty
            // reply gives null, not an empty list.
            string rex = orwrpReportText("OR_ORC:CURRENT ORDERS~ORCUR;ORDV05;0;" + maxRecs, dfn, interval);
            return "".Equals(rex) ? null : ParseHelper.toCurrentOrders(rex, Protocol, _daoContext.isDetailAvailable("currentOrders"));
        }

        public override IDemographicsRpt[] getDemographicsRptMDOs(string dfn) {
            // The reply is trimmed first, so a reply of only whitespace also gives null.
            string rex = orwrpReportText("OR_DEM:DEMOGRAPHICS~DEM;ORDV01;0;", dfn).Trim();
            return "".Equals(rex) ? null : ParseHelper.toDemographicsRpts(rex);
        }

        public override IDieteticReport[] getDietRptMDOs(string dfn, ITimeInterval interval) {
            // This and the parsed reports below pair a report id with Protocol and a detail flag
            // from the DAO context.
            return ParseHelper.toDieteticReport(orwrpReportText("OR_DI:DIET~DI;ORDV06;0;", dfn, interval), Protocol, _daoContext.isDetailAvailable(DIETETIC_REPORT));
        }

        public override IIcdRpt[] getIcdProcMDOs(string dfn, ITimeInterval interval) {
            return ParseHelper.toIcdRpt(orwrpReportText("OR_PRC:ICD PROCEDURES~IP;ORDV01;0;", dfn, interval), Protocol, _daoContext.isDetailAvailable(ICD_PROCS));
        }

        public override IIcdRpt[] getIcdSurgeryMDOs(string dfn, ITimeInterval interval) {
            return ParseHelper.toIcdRpt(orwrpReportText("OR_SUR:ICD SURGERIES~IS;ORDV01;0;", dfn, interval), Protocol, _daoContext.isDetailAvailable(ICD_SURGERY));
        }

        public override IInsuranceRpt[] getInsuranceRptMDOs(string dfn) {
            return ParseHelper.toInsuranceRpts(orwrpReportText("OR_INS:INSURANCE~INS;ORDV01;0;", dfn), Protocol, _daoContext.isDetailAvailable(INSURANCE));
        }

        public override IMedProcReport[] getMedProcReportMDOs(IPatient patient, ITimeInterval interval) {
            // Unlike its neighbours, it takes the patient's id for this site from the patient
            // object.
            return ParseHelper.toMedProcReport(orwrpReportText("OR_MP:MEDICINE~MP;ORDV08;0;", patient.getIdForSite(Site.Id), interval), Protocol, _daoContext.isDetailAvailable("medProc"));
        }

        public override INutritionalAssessment[] getNutritionalAssessmentMDOs(string dfn, ITimeInterval interval) {
            return ParseHelper.toNutritionalAssessment(orwrpReportText("OR_NA:NUTRITIONAL ASSESSMENT~NA;ORDV06;0;", dfn, interval), Protocol, _daoContext.isDetailAvailable(NUTR_ASSESS));
        }

        public override INutritionalStatus[] getNutritionalStatusMDOs(string dfn, ITimeInterval interval) {
            return ParseHelper.toNutritionalStatus(orwrpReportText("OR_NS:NUTRITIONAL STATUS~NS;ORDV06;0;", dfn, interval), Protocol, _daoContext.isDetailAvailable(NUTRITIONAL_STATUS));
        }

        public override ISuppFeeding[] getSuppFeedingMDOs(string dfn, ITimeInterval interval) {
            return ParseHelper.toSuppFeeding(orwrpReportText("OR_SF:SUPPLEMENTAL FEEDINGS~SF;ORDV06;0;", dfn, interval), Protocol, _daoContext.isDetailAvailable(SUPP_FEEDINGS));
        }

        public override ITubeFeeding[] getTubeFeedingMDOs(string dfn, ITimeInterval interval) {
            return ParseHelper.toTubeFeeding(orwrpReportText("OR_TF:TUBE FEEDINGS~TF;ORDV06;0;", dfn, interval), Protocol, _daoContext.isDetailAvailable(TUBE_FEEDINGS));
        }

        public override IUnitDose[] getUnitDoseMDOs(string dfn, ITimeInterval interval) {
            return ParseHelper.toUnitDose(orwrpReportText("OR_UD:UNIT DOSE~RXUD;ORDV06;0;", dfn, interval), Protocol, _daoContext.isDetailAvailable(UNIT_DOSE));
        }

        public override IRxIV[] getAllRxIVMDOs(string dfn, ITimeInterval interval) {
            return ParseHelper.toRxIV(orwrpReportText("OR_RXIV:IV~RXIV;ORDV06;0;", dfn, interval), Protocol, _daoContext.isDetailAvailable(ALL_RX_IVS));
        }

        public override IList getAllMedications(string ptId, ITimeInterval interval) {
            string rex = orwrpReportText("OR_RXALL:ALL MEDICATIONS~RXALL;ORDV06;0;", ptId, interval);
            // An empty reply gives null. Otherwise the interval is passed to the parser as well.
            return "".Equals(rex) ? null : ParseHelper.toRxop(rex, interval, Protocol, _daoContext.isDetailAvailable(ALL_MEDS));
        }

        public override IBasicLab[] getElectronMicroscopyMDO(string dfn, ITimeInterval interval) {
            IList labs = ParseHelper.fillLabs(orwrpReportText("OR_EM:ELECTRON MICROSCOPY~EM;ORDV02;0;", dfn, interval), Protocol, typeof(BasicLab), _daoContext.isDetailAvailable("elecMicro"));
            // A null from fillLabs is passed on. Otherwise the list is copied into an array of the
            // same length.
            if (labs == null) {
                return null;
            }
            IBasicLab[] result = new IBasicLab[labs.Count];
            labs.CopyTo(result, 0);
            return result;
        }

        /// <summary>The patient's surgery cases (ORWSR RPTLIST), a row each.</summary>
        public override IList getSurgeryReports(IUser user, IPatient patient) {
            // Sent for _localPatientId. The parse result is copied into a new ArrayList.
            return new ArrayList(ParseHelper.toSurgeryReport(call("ORWSR RPTLIST", _localPatientId), Protocol, _daoContext.isDetailAvailable("SurgeryReports")));
        }

        /// <summary>The components an ad hoc health summary can hold (ORWRP2 HS COMPONENTS).</summary>
        public override IList<IAHComponent> getAdhocComponents() {
            IList<IAHComponent> components = new List<IAHComponent>();
            foreach (string line in StringUtils.splitLines(call("ORWRP2 HS COMPONENTS"))) {
                // Only lines with a caret after the first character become components.
                if (line.IndexOf('^') > 0) {
                    components.Add(ParseHelper.GetAhComponent(line));
                }
            }
            return components;
        }

        /// <summary>The file a component's items are chosen from and their limit, "file^limit" (ORWRP2 HS COMP FILES).</summary>
        public override IAHCompFile getAHCompFile(string compSegment) {
            string[] pieces = StringUtils.split(call("ORWRP2 HS COMP FILES", compSegment), "^");
            // Example: "file^10" gives AHFile "file" and AHLimit 10. "file^" or "file^abc" sets
            // only AHFile and leaves AHLimit at its default.
            if (pieces.Length == 0) {
                return null;
            }
            AHCompFile file = new AHCompFile();
            file.AHFile = pieces[0];
            if (pieces.Length > 1 && pieces[1].Length > 0 && StringUtils.isNumeric(pieces[1])) {
                file.AHLimit = int.Parse(pieces[1]);
            }
            return file;
        }

        /// <summary>The items of a component's file (ORWRP2 HS FILE LOOKUP).</summary>
        public override IAHSubComp[] getAHSubComp(string file) {
            return toArray(ParseHelper.GetAhSubComps(call("ORWRP2 HS FILE LOOKUP", file)));
        }

        /// <summary>The predefined items of a component (ORWRP2 HS SUBITEMS).</summary>
        public override IAHSubComp[] getAHSubCompPreDef(string segSub) {
            return toArray(ParseHelper.GetAhSubComps(call("ORWRP2 HS SUBITEMS", segSub)));
        }

        protected static IAHSubComp[] toArray(IList<IAHSubComp> subComps) {
            // Null stays null, so callers can tell a missing parse result from an empty one.
            if (subComps == null) {
                return null;
            }
            IAHSubComp[] result = new IAHSubComp[subComps.Count];
            subComps.CopyTo(result, 0);
            return result;
        }

        /// <summary>The text of an ad hoc health summary of the components for this DAO's patient (ORWRP2 HS REPORT
        /// TEXT; chosen: the patient, then a literal "ien;segment^occurrences^time limit" a component).</summary>
        public override string getAhReport(string pid, IList<IAHComponent> aComponents) {
            // There is one literal per component, plus the patient id first, so three components
            // give four literals.
            string[] literals = new string[aComponents.Count + 1];
            literals[0] = _localPatientId;
            for (int i = 0; i < aComponents.Count; i++) {
                // An OccLimit of zero or less is sent as an empty piece. For example, Id "A",
                // OccLimit 0 and TimeLimit "T" give "A^^T", while OccLimit 5 gives "A^5^T".
                literals[i + 1] = aComponents[i].Id + "^" + (aComponents[i].OccLimit > 0 ? aComponents[i].OccLimit.ToString() : "") + "^" + aComponents[i].TimeLimit;
            }
            return call("ORWRP2 HS REPORT TEXT", literals);
        }

        /// <summary>The site's health summary types, from the [HEALTH SUMMARY TYPES] section of ORWRP REPORT LISTS.</summary>
        public override IHealthSummaryList getHealthSummaryList() {
            IList summaries = new ArrayList();
            bool inSection = false;
            foreach (string line in StringUtils.splitLines(call("ORWRP REPORT LISTS"))) {
                // Each line starting with "[" opens a section, and inSection is true only when
                // that line is exactly "[HEALTH SUMMARY TYPES]". So after the lines "[HEALTH
                // SUMMARY TYPES]", "x^y" and "[OTHER]", only "x^y" is taken.
                if (line.StartsWith("[")) {
                    inSection = "[HEALTH SUMMARY TYPES]".Equals(line);
                } else if (inSection && line.IndexOf('^') > 0) {
                    string[] pieces = StringUtils.split(line, "^");
                    // The first two pieces build each summary. A line must have a caret after its
                    // first character to get here.
                    summaries.Add(new HealthSummary(pieces[0], pieces[1]));
                }
            }
            HealthSummaryList list = new HealthSummaryList();
            list.SiteID = Site.Id;
            list.Summaries = new IHealthSummary[summaries.Count];
            summaries.CopyTo(list.Summaries, 0);
            return list;
        }

        /// <summary>The text of a health summary type for this DAO's patient (ORWRP REPORT TEXT with the type's
        /// number). The id is the source site's; elsewhere the type of the same title is used.</summary>
        public override string getHealthSummary(string pid, string ID, string title, string sourceSiteId) {
            // When sourceSiteId is another site, its id is not used. The type is looked up by
            // title in this site's list, ignoring case, and when several share the title the last
            // one wins. No match returns null without sending ORWRP REPORT TEXT.
            string id = Site.Id.Equals(sourceSiteId) ? ID : null;
            if (id == null) {
                foreach (IHealthSummary summary in getHealthSummaryList().Summaries) {
                    if (StringUtils.equalsNullSafeIgnoreCase(summary.Name, title)) {
                        id = summary.Id;
                    }
                }
            }
            // The literals go in this order: the patient, the health summary report id, the type's
            // id, two empty literals, then two "0"s.
            return id == null ? null : call("ORWRP REPORT TEXT", _localPatientId, "OR_HS:HEALTH SUMMARY~", id, "", "", "0", "0");
        }

        /// <summary>Whether the patient's record is sensitive for the user (DG SENSITIVE RECORD ACCESS): the level
        /// code on the first line, the message on the lines after it.</summary>
        public override IPatientSensitivity getSensitivity(IPatient patient) {
            // The first line holds the level code, read with StringUtils.piece and int.Parse.
            // Every later line is joined with "\n" into the message, so a one-line reply gives an
            // empty message.
            string[] lines = StringUtils.splitLines(call("DG SENSITIVE RECORD ACCESS", _localPatientId));
            string[] message = new string[lines.Length - 1];
            Array.Copy(lines, 1, message, 0, message.Length);
            return new PatientSensitivity(Site.Id, int.Parse(StringUtils.piece(lines[0], "^", 1)), String.Join("\n", message));
        }

        /// <summary>Notes the user's access to the sensitive record (DG SENSITIVE RECORD BULLETIN).</summary>
        public override void sendSensitivityBulletin() {
            // Sent for _localPatientId. The reply is not read.
            call("DG SENSITIVE RECORD BULLETIN", _localPatientId);
        }

        /// <summary>The patient's record flags (ORPRF HASFLG), "ien^name" a row.</summary>
        public virtual IList getRecordFlags() {
            IList flags = new ArrayList();
            foreach (string line in StringUtils.splitLines(call("ORPRF HASFLG", _localPatientId))) {
                string[] pieces = StringUtils.split(line, "^");
                // Rows with fewer than two pieces are skipped. Each flag carries this site's id.
                if (pieces.Length > 1) {
                    flags.Add(new RecordFlag(Site.Id, pieces[0], pieces[1]));
                }
            }
            return flags;
        }

        protected virtual ITextRecord getReport(string reportId, string dfn, ITimeInterval interval) {
            // A null interval selects the orwrpReportText overload without dates. The undated
            // report methods below pass null.
            return new TextRecord((IFacility)Site, interval == null ? orwrpReportText(reportId, dfn) : orwrpReportText(reportId, dfn, interval));
        }

        public override ITextRecord getAbnormalMedicineRptMDO(string dfn, ITimeInterval interval) {
            return getReport("OR_MEDA:ABNORMAL MEDICINE~MEDA;ORDV08;0;", dfn, interval);
        }

        public override ITextRecord getAdmDischMDO(string dfn, ITimeInterval interval) {
            return getReport("OR_ADC:ADM./DISCHARGE~ADC;ORDV01;0;", dfn, interval);
        }

        public override ITextRecord getAdvanceDirectiveMDO(string dfn, ITimeInterval interval) {
            return getReport("OR_ADVD:ADVANCE DIRECTIVE~ADVD;ORDV04;0;", dfn, interval);
        }

        public override ITextRecord getAutopsyMDO(string dfn) {
            return getReport("OR_AU:AUTOPSY~AU;ORDV02;0;", dfn, null);
        }

        public override ITextRecord getBloodAvailabilityMDO(string dfn, ITimeInterval interval) {
            return getReport("OR_BA:BLOOD AVAILABILITY~BA;ORDV02C;0;", dfn, interval);
        }

        public override ITextRecord getBloodBankMDO(string dfn) {
            return getReport("OR_BB:BLOOD BANK REPORT~BB;ORDV02;0;", dfn, null);
        }

        public override ITextRecord getBloodTransfusionMDO(string dfn, ITimeInterval interval) {
            return getReport("OR_BT:BLOOD TRANSFUSION~BT;ORDV02C;0;", dfn, interval);
        }

        public override ITextRecord getBriefMedicineRptMDO(string dfn, ITimeInterval interval) {
            return getReport("OR_MEDB:BRIEF MEDICINE~MEDB;ORDV08;0;", dfn, interval);
        }

        public override ITextRecord getChartCopySummaryMDO(string dfn, ITimeInterval interval) {
            return getReport("OR_CCS:CHART COPY SUMMARY~CCS;ORDV01;0;", dfn, interval);
        }

        public override ITextRecord getClinicalWarningMDO(string dfn, ITimeInterval interval) {
            return getReport("OR_CW:CLINICAL WARNINGS~CW;ORDV04;0;", dfn, interval);
        }

        public override ITextRecord getCompPenMDO(string dfn, ITimeInterval interval) {
            return getReport("OR_CP:COMP & PEN EXAMS~CP;ORDV04;0;", dfn, interval);
        }

        public override ITextRecord getCrisisNoteMDO(string dfn, ITimeInterval interval) {
            return getReport("OR_CN:CRISIS NOTES~CN;ORDV04;0;", dfn, interval);
        }

        public override ITextRecord getCytopathologyMDO(string dfn) {
            return getReport("OR_CYT:CYTOPATHOLOGY~CYT;ORDV02;0;", dfn, null);
        }

        public override ITextRecord getDailyOrderSummaryMDO(string dfn) {
            return getReport("OR_DOS:DAILY ORDER SUMMARY~DOS;ORDV05;0;", dfn, null);
        }

        public override ITextRecord getDeceasedDate(IPatient patient) {
            // Sent for _localPatientId rather than an id taken from the patient argument.
            // getPatientPage and getTeamRpt work the same way.
            return getReport("OR_DOD:DATE OF DEATH~DOD;ORDV01;0;", _localPatientId, null);
        }

        public override ITextRecord getDieteticProfileMDO(string dfn) {
            return getReport("OR_DP:DIETETICS PROFILE~DP;ORDV06;0;", dfn, null);
        }

        public override ITextRecord getDisabilityRptMDO(string dfn, ITimeInterval interval) {
            return getReport("OR_DIS:DISABILITIES~DIS;ORDV01;0;", dfn, interval);
        }

        public override ITextRecord getDischargeDxMDO(string dfn, ITimeInterval interval) {
            return getReport("OR_DD:DISCHARGE DIAGNOSIS~DD;ORDV01;0;", dfn, interval);
        }

        public override ITextRecord getDischargeMDO(string dfn, ITimeInterval interval) {
            return getReport("OR_DC:DISCHARGES~DC;ORDV01;0;", dfn, interval);
        }

        public override ITextRecord getEducationRptMDO(string dfn, ITimeInterval interval) {
            return getReport("OR_PED:EDUCATION~PED;ORDV04;0;", dfn, interval);
        }

        public override ITextRecord getFullCaptionedMedicineRptMDO(string dfn, ITimeInterval interval) {
            return getReport("OR_MEDC:MEDICINE FULL CAPTIONED~MEDC;ORDV08;0;", dfn, interval);
        }

        public override ITextRecord getFullMedicineRptMDO(string dfn, ITimeInterval interval) {
            return getReport("OR_MEDF:MEDICINE FULL~MEDF;ORDV08;0;", dfn, interval);
        }

        public override ITextRecord getFutureClinicVisitMDO(string dfn, ITimeInterval interval) {
            return getReport("OR_CVF:FUTURE CLINIC VISITS~CVF;ORDV03;0;", dfn, interval);
        }

        public override ITextRecord getGafScoreRptMDO(string dfn, ITimeInterval interval) {
            return getReport("OR_GAF:GAF SCORES~GAF;ORDV04;0;", dfn, interval);
        }

        public override ITextRecord getGenericDieteticRptMDO(string dfn, ITimeInterval interval) {
            return getReport("OR_DTG:DIETETICS~DTG;ORDV06;0;", dfn, interval);
        }

        public override ITextRecord getHealthFactorRptMDO(string dfn, ITimeInterval interval) {
            return getReport("OR_HF:HEALTH FACTORS~HF;ORDV04;0;", dfn, interval);
        }

        public override ITextRecord getImmunizationRptMDO(string dfn, ITimeInterval interval) {
            return getReport("OR_IM:IMMUNIZATIONS~IM;ORDV04;0;", dfn, interval);
        }

        public override ITextRecord getLatestEducationRptMDO(string dfn, ITimeInterval interval) {
            return getReport("OR_PEL:EDUCATION LATEST~PEL;ORDV04;0;", dfn, interval);
        }

        public override ITextRecord getLatestExamRptMDO(string dfn, ITimeInterval interval) {
            return getReport("OR_EXL:EXAMS LATEST~EXL;ORDV04;0;", dfn, interval);
        }

        public override ITextRecord getMedAdminHxMDO(string dfn, ITimeInterval interval) {
            return getReport("OR_BCMA:MED ADMIN HISTORY~BCMA;ORDV06;0;", dfn, interval);
        }

        public override ITextRecord getMedAdminLogMDO(string dfn, ITimeInterval interval) {
            return getReport("OR_BCML:MED ADMIN LOG~BCML;ORDV06;0;", dfn, interval);
        }

        public override ITextRecord getOrderSummaryMDO(string dfn, ITimeInterval interval) {
            return getReport("OR_OS:ORDER SUMMARY~OS;ORDV05;0;", dfn, interval);
        }

        public override ITextRecord getOutpatientDxRptMDO(string dfn, ITimeInterval interval) {
            return getReport("OR_OD:OUTPATIENT DIAGNOSIS~OD;ORDV01;0;", dfn, interval);
        }

        public override ITextRecord getOutpatientRxProfileMDO(string dfn) {
            return getReport("OR_RXOPP:OUTPATIENT RX PROFILE~RXOPP;ORDV06;0;", dfn, null);
        }

        public override ITextRecord getPastClinicVisitMDO(string dfn, ITimeInterval interval) {
            return getReport("OR_CVP:PAST CLINIC VISITS~CVP;ORDV03;0;", dfn, interval);
        }

        public override ITextRecord getPatientPage() {
            return getReport("OR_PP:PATIENT PAGE~PP;ORDV01;0;", _localPatientId, null);
        }

        public override ITextRecord getProvidedTxRptMDO(string dfn, ITimeInterval interval) {
            return getReport("OR_PTX:TREATMENT PROVIDED~PTX;ORDV04;0;", dfn, interval);
        }

        public override ITextRecord getSkinTestRptMDO(string dfn, ITimeInterval interval) {
            return getReport("OR_SKT:SKIN TESTS~SKT;ORDV04;0;", dfn, interval);
        }

        public override ITextRecord getSurgicalPathologyRpt(string dfn) {
            return getReport("OR_SPR:SURGICAL PATHOLOGY REPORT~SPR;ORDV02;0;", dfn, null);
        }

        public override ITextRecord getTeamRpt() {
            return getReport("OR_PCT:PRIMARY CARE TEAM~PCT;ORDV01;0;", _localPatientId, null);
        }

        public override ITextRecord getTransferMDO(string dfn, ITimeInterval interval) {
            return getReport("OR_TR:TRANSFERS~TR;ORDV01;0;", dfn, interval);
        }

        public override ITextRecord getTreatingSpecialtyMDO(string dfn, ITimeInterval interval) {
            return getReport("OR_TS:TREATING SPECIALTY~TS;ORDV01;0;", dfn, interval);
        }

        /// <summary>The primary care of the first record ("siteId^team^provider"), or null.</summary>
        public static object toPcp(string[] records) {
            // Records are tried in order, and the first with at least three pieces gives the PCP.
            // Example: {"x", "a^b^c"} skips "x" and builds from "a", "b" and "c".
            foreach (string record in records) {
                string[] pieces = StringUtils.split(record, "^");
                if (pieces.Length > 2) {
                    return new PCP(pieces[0], pieces[1], pieces[2]);
                }
            }
            return null;
        }
    }
}
