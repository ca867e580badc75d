using System;
using System.Collections;
using System.Collections.Generic;
using veldania.med.garrolor.text;
using veldania.med.garrolor.util.collections;
using veldania.med.mdo.dates;
using veldania.med.mdo.person;
using veldania.med.mdo.site;

namespace veldania.med.mdo.dao.vista {
/// <summary>
/// The DAO of a VistA site: sign-on of its own users, patient and user lookup, the patient's treating sites, the
/// domains of AbstractVistaDataSourceDao and the data only VistA gives. It talks to the site's RPC broker through
/// its VistaConnection, with the broker's published RPCs.
/// </summary>
public class VistaDataSourceDAO : AbstractVistaDataSourceDao, ILoginDao, IPatientLookupDao, IUserLookupDao, IRemoteSitesProvider, IVistaDataSourceDao {
        protected string verifyCode;
        protected string passwordChangeErrorMessage;
        protected ITreatingListAssembler treatingListAssembler;

        /// <summary>Applied to the treating sites before they are handed out; may be null.</summary>
        public virtual ITreatingListAssembler TreatingListAssembler {
            get { return treatingListAssembler; }
            set { treatingListAssembler = value; }
        }

        public override int connect() {
            ready = false;
            if (hostname == null || "".Equals(hostname)) {
                throw new ArgumentException("VISTA: no host name");
            }
            vistaConnection.connect(new VistaConnectionParameters(hostname, port, loggingId));
            ready = true;
            return DaoConstants.CONNECT_OKAY;
        }

        protected virtual string call(string rpcName, params string[] literals) {
            IVistaMessage message = getMessageFactory().newMessageInstance(rpcName);
            foreach (string literal in literals) {
                message.addParameter(Constants.INPUT_PARAMETER.LITERAL, literal);
            }
            return vistaConnection.call(message.buildMessage());
        }

        protected virtual string[] callLines(string rpcName, params string[] literals) {
            string[] lines = StringUtils.split(call(rpcName, literals), "\r\n");
            prependSiteId(lines);
            return lines;
        }

        /// <summary>Signs a user of this site on with access and verify codes (XUS AV CODE).</summary>
        public virtual ILoginStatus login(IUser user, string username, string password) {
            call("XUS SIGNON SETUP");
            IVistaMessage message = getMessageFactory().newMessageInstance("XUS AV CODE");
            message.addEncryptedParameter(Constants.INPUT_PARAMETER.LITERAL, username + ";" + password);
            string[] reply = StringUtils.splitLines(vistaConnection.call(message.buildMessage()));
            if (reply.Length < 1 || "".Equals(reply[0]) || "0".Equals(reply[0])) {
                return new LoginStatus(DaoConstants.ID_PASSWORD_WRONG_STAT, reply.Length > 3 ? reply[3] : "");
            }
            verifyCode = password;
            user.Site = Site;
            setUserProperties(user);
            Duz = reply[0];
            if (reply.Length > 2 && "1".Equals(reply[2])) {
                return new LoginStatus(DaoConstants.CHANGE_PASSWORD_STAT, reply.Length > 3 ? reply[3] : "");
            }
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
            message.addEncryptedParameter(Constants.INPUT_PARAMETER.LITERAL, verifyCode + "^" + newPw + "^" + newPw);
            string[] reply = StringUtils.splitLines(vistaConnection.call(message.buildMessage()));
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
            return ParseHelper.toPatients(call("ORWPT LIST ALL", target, "1"), getVistaDaoContext().PersonNameFormat, _daoContext.NationalIdFormat);
        }

        /// <summary>The patient of the given DFN (ORWPT SELECT), identified by the ICN when the site knows it; it
        /// becomes this DAO's patient, as the home site's DAO of a multi-site DAO.</summary>
        public override IPatient selectPatient(string id) {
            string[] pieces = StringUtils.split(call("ORWPT SELECT", id), "^");
            if (pieces.Length < 4 || "".Equals(pieces[0])) {
                return null;
            }
            string icn = pieces.Length > 13 && !"".Equals(pieces[13]) ? pieces[13] : id;
            IPatient patient = ParseHelper.toPatients(icn + "^" + pieces[0] + "^" + pieces[2] + "^" + pieces[3],
                getVistaDaoContext().PersonNameFormat, _daoContext.NationalIdFormat)[0];
            patient.Gender = pieces[1];
            patient.addSiteId(Site.Id, id);
            setLocalPatientId(id);
            return patient;
        }

        /// <summary>Users whose name starts with the target (ORWU NEWPERS).</summary>
        public virtual IUser[] userLookup(string target) {
            return ParseHelper.toUsers(Site, call("ORWU NEWPERS", target, "1"), getVistaDaoContext().PersonNameFormat);
        }

        /// <summary>The sites that treated the patient (ORWCIRN FACLIST), after the treating-list assembler.</summary>
        public virtual IRemoteData getRemoteData(IUser user, IPatient patient) {
            string dfn = patient.getIdForSite(Site.Id);
            if (dfn == null) {
                dfn = getDFN(patient);
            }
            IList<ISiteVisitData> visits = new List<ISiteVisitData>();
            foreach (string line in StringUtils.splitLines(call("ORWCIRN FACLIST", dfn))) {
                string[] pieces = StringUtils.split(line, "^");
                if (pieces.Length > 1 && !"".Equals(pieces[0])) {
                    SiteVisitData visit = new SiteVisitData(pieces[0], pieces[1], pieces.Length > 2 ? MdoDateUtil.DateTimeString2MDOTimestamp(pieces[2]) : null);
                    visit.LastSeenEventCode = pieces.Length > 3 ? pieces[3] : null;
                    visits.Add(visit);
                }
            }
            if (treatingListAssembler != null) {
                treatingListAssembler.AssembleRemoteData(visits, user, patient);
            }
            IList sites = new ArrayList();
            IDictionary<string, IMdoDate> lastSeen = new Dictionary<string, IMdoDate>();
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
            Alert[] alerts = ParseHelper.toAlerts(call("ORWORB FASTUSER"));
            return alerts == null ? null : new ArrayList(alerts);
        }

        public virtual string[] getPcpRecords() {
            return callLines("ORWPT1 PRCARE", _localPatientId);
        }

        public virtual string[] getAppointmentRecords() {
            return callLines("ORWPT APPTLST", _localPatientId);
        }

        public virtual string[] getImagingReportRecords() {
            return callLines("ORWRA IMAGING EXAMS1", _localPatientId);
        }

        public virtual IList getMedicationMDOs() {
            return new ArrayList(ParseHelper.toMedications(callLines("ORWPS ACTIVE", _localPatientId), _daoContext.isDetailAvailable("medications")));
        }

        /// <summary>The person classes of a user: the "USC1" entries of the user in the NEW PERSON file (^VA(200)).</summary>
        public override IPersonClass[] getPersonClassEntries(string id) {
            IList classes = new ArrayList();
            string entry = "0";
            while (!"".Equals(entry = getVariableValue("$O(^VA(200," + id + ",\"USC1\"," + entry + "))"))) {
                string[] pieces = StringUtils.split(getVariableValue("$G(^VA(200," + id + ",\"USC1\"," + entry + ",0))"), "^");
                PersonClass personClass = new PersonClass();
                personClass.Site = Site;
                personClass.Value = pieces[0];
                personClass.EffectiveDate = pieces.Length > 1 && !"".Equals(pieces[1]) ? MdoDateUtil.DateTimeString2MDOTimestamp(pieces[1]) : null;
                personClass.ExpirationDate = pieces.Length > 2 && !"".Equals(pieces[2]) ? MdoDateUtil.DateTimeString2MDOTimestamp(pieces[2]) : null;
                classes.Add(personClass);
            }
            IPersonClass[] result = new IPersonClass[classes.Count];
            classes.CopyTo(result, 0);
            return result;
        }

        protected virtual string getVariableValue(string expression) {
            IVistaMessage message = getMessageFactory().newMessageInstance("XWB GET VARIABLE VALUE");
            message.addParameter(Constants.INPUT_PARAMETER.REFERENCE, expression);
            return vistaConnection.call(message.buildMessage());
        }

        protected virtual ITextRecord getSummary(string reportId, int dateOffset) {
            return new TextRecord((IFacility)Site, orwrpReportText(reportId, _localPatientId, new TimeInterval(dateOffset)));
        }

        public virtual ITextRecord getAnatomicPathologySummary() {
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

        /// <summary>The primary care of the first record ("siteId^team^provider"), or null.</summary>
        public static object toPcp(string[] records) {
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
