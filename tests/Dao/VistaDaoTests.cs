/*
 * Runs the VistA DAOs from the factory against sites started by Sites. The tests cover login and
 * verify-code change, visitor sign-on with local patient resolution, patient and user look-up, and
 * the clinical domains with their detail calls. They also cover VistA-only record calls turned
 * into objects by ParseHelper, and DoD data read over FHIE. Each test builds its own DAO and
 * disconnects it, and the login test uses a second DAO to read back the state the first one
 * changed.
 */
using System;
using System.Collections;
using Backend.Tests.Support;
using veldania.med.mdo;
using veldania.med.mdo.dao;
using veldania.med.mdo.dao.vista;
using veldania.med.mdo.dates;
using veldania.med.mdo.person;
using veldania.med.mdo.site;
using Xunit;

namespace Backend.Tests.Dao
{
	public class VistaDaoTests
	{
		static readonly ITimeInterval WINDOW = new TimeInterval(new MdoDate("20000101"), new MdoDate("20051231.235959"));

		[Fact]
		public void SiteUserLogsInReadsTheWelcomeAndChangesTheVerifyCode()
		{
			using (Sites sites = new Sites("500"))
			{
				ILoginDao dao = sites.Factory.getLoginDao(sites["500"]);
				IUser user = UserFactory.createUser(sites["500"]);
				// login reports failure through the Code of the returned status, not through an
				// exception.
				Assert.Equal(DaoConstants.ID_PASSWORD_WRONG_STAT, dao.login(user, "DOE123", "WRONG").Code);
				Assert.Equal(DaoConstants.OKAY_STAT, dao.login(user, "DOE123", "DOE123!!").Code);
				// A good login fills the user from the site: PrimarySiteId, last name and domain.
				Assert.Equal("10958", user.PrimarySiteId.Id);
				Assert.Equal("DOE", user.PrimaryName.LastName);
				Assert.Equal("ALBANY.MED.VA.GOV", user.Domain);
				Assert.Contains("Welcome to ALBANY", dao.getWelcome());
				// A verify code that is too short gives PW_CHANGE_ERROR; the reason is read back
				// by a separate call.
				Assert.Equal(DaoConstants.PW_CHANGE_ERROR, dao.passwordChange(user, "SHORT").Code);
				Assert.Contains("8 characters", dao.getPasswordChangeErrorMessage());
				Assert.Equal(DaoConstants.PW_CHANGE_OKAY, dao.passwordChange(user, "NEWCODE99!").Code);
				dao.disconnect();

				// A fresh login DAO shows that the change stayed on the site: the old verify code
				// now fails and the new one succeeds.
				ILoginDao again = sites.Factory.getLoginDao(sites["500"]);
				Assert.Equal(DaoConstants.ID_PASSWORD_WRONG_STAT, again.login(UserFactory.createUser(sites["500"]), "DOE123", "DOE123!!").Code);
				Assert.Equal(DaoConstants.OKAY_STAT, again.login(UserFactory.createUser(sites["500"]), "DOE123", "NEWCODE99!").Code);
				again.disconnect();
			}
		}

		[Fact]
		public void VisitorSignsOnAndTheIcnFindsTheLocalPatient()
		{
			using (Sites sites = new Sites("500", "506"))
			{
				IPatientDataSourceDao dao = sites.Factory.getPatientDataDao(sites.visitor("500", "666001234"), sites["506"], Sites.patient());
				// Visitor sign-on at 506 maps the patient's ICN to local ID 7 there and gives the
				// visitor DUZ 60001 at that site.
				Assert.Equal("7", dao.LocalPatientId);
				Assert.Equal("60001", ((IDuzUser)dao).Duz);
				dao.disconnect();
				// A national ID that is too short is rejected with InvalidNationalIdException.
				Assert.Throws<InvalidNationalIdException>(() => sites.Factory.getPatientDataDao(sites.visitor("500", "6660012"), sites["506"], Sites.patient()));
				((VistaDaoContext)((AbstractDataSourceDao)dao).DaoContext).ContextString = "XYZ MENU";
				Assert.Throws<RemoteLoginFailedException>(() => sites.Factory.getPatientDataDao(sites.visitor("500", "666001234"), sites["506"], Sites.patient()));
			}
		}

		[Fact]
		public void PatientsAndUsersAreLookedUpAtTheSite()
		{
			using (Sites sites = new Sites("500"))
			{
				IUser user = sites.visitor("500", "666001234");
				IPatientLookupDao lookup = sites.Factory.getPatientLookupDao(user, sites["500"]);
				IPatient[] found = lookup.patientLookup("doe");
				// Results keep the site's order, 101 before 100.
				Assert.Equal(new[] { "101", "100" }, Array.ConvertAll(found, p => p.Id));
				Assert.Equal("JOHN", found[1].PrimaryName.FirstName);
				IPatient selected = lookup.selectPatient("100");
				Assert.Equal(Sites.ICN, selected.Id);
				Assert.Equal("M", selected.Gender);
				Assert.Equal("19450102", selected.DOB.Date);
				Assert.Equal("100", selected.getIdForSite("500"));
				// An unknown local ID yields null rather than an exception.
				Assert.Null(lookup.selectPatient("999"));

				IUserLookupDao users = (IUserLookupDao)sites.Factory.getUserLookupDao(user, sites["500"]);
				IUser[] doe = users.userLookup("DOE");
				Assert.Single(doe);
				// Each found user carries its local ID at the site it came from.
				Assert.Equal("10958", doe[0].getIdForSite("500"));
				((IConnectable)lookup).disconnect();
				((IConnectable)users).disconnect();
			}
		}

		[Fact]
		public void DomainsOfTheSiteComeWithTheirDetail()
		{
			using (Sites sites = new Sites("500"))
			{
				IUser user = sites.visitor("500", "666001234");
				IPatient patient = Sites.patient();
				IPatientDataSourceDao dao = sites.Factory.getPatientDataDao(user, sites["500"], patient);
				IList allergies = dao.getAllergyRptMDOs(patient, WINDOW);
				Assert.Equal(2, allergies.Count);
				IAllergyRpt penicillin = (IAllergyRpt)allergies[0];
				((IPatientDetailDao)dao).setAllergyDetailText(penicillin);
				Assert.Contains("HIVES", penicillin.Text);

				ChemHem glucose = (ChemHem)dao.getChemHemMDOs(patient, WINDOW, 50)[0];
				Assert.Equal("70-110", glucose.RefRange);

				IRxop aspirin = (IRxop)dao.getRxopMDOs(patient, WINDOW)[0];
				((IPatientDetailDao)dao).setRxopDetailText(aspirin);
				Assert.Equal("ASPIRIN 81MG TAB: TAKE ONE BY MOUTH DAILY.Filled 08/01/2004.", aspirin.Text);

				PatientProblem problem = (PatientProblem)dao.getPatientProblemMDOs(patient, WINDOW)[0];
				Assert.Equal("HYPERTENSION", problem.ProviderNarrative);

				IReport note = (IReport)dao.getProgressNotes(new ReportRequest(user, patient, WINDOW, 10))[0];
				Assert.Equal("PRIMARY CARE NOTE", note.Title);
				Assert.Equal("JW", note.Author.Signature);
				((VistaDataSourceDAO)dao).setProgressNoteText(note);
				Assert.Contains("continue lisinopril", note.Text);

				IRadiologyReport chest = (IRadiologyReport)dao.getRadiologyReports(user, patient, WINDOW)[0];
				Assert.Equal("71020", chest.CptCode);
				Assert.Equal("NO ACUTE DISEASE\n", chest.Impression);
				Assert.Equal("CLEAR LUNGS\n", chest.Report);
				// The window holds no discharge summaries, so the call returns null rather than an
				// empty list.
				Assert.Null(dao.getDischSum(user, patient, WINDOW));
				dao.disconnect();
			}
		}

		[Fact]
		public void VistaOnlySummaries()
		{
			using (Sites sites = new Sites("500"))
			{
				IUser user = sites.visitor("500", "666001234");
				IPatient patient = Sites.patient();
				IVistaDataSourceDao dao = (IVistaDataSourceDao)sites.Factory.getPatientDataDao(user, sites["500"], patient);
				Assert.Equal("Abnormal labs", ((Alert)dao.getAlerts()[0]).Message);
				// getPcpRecords returns raw records, and toPcp turns them into one PCP tagged with
				// the site.
				PCP pcp = (PCP)VistaDataSourceDAO.toPcp(dao.getPcpRecords());
				Assert.Equal("500", pcp.SiteId);
				Assert.Equal("WELBY,MARCUS", pcp.Provider);
				// ParseHelper turns the raw record arrays into objects, stamping each with the
				// DAO's protocol.
				IAppointment[] appointments = ParseHelper.toAppointments(dao.getAppointmentRecords(), dao.Protocol);
				Assert.Equal("DENTAL", appointments[1].Title);
				ImagingReport exam = ParseHelper.toImagingReports(dao.getImagingReportRecords(), dao.Protocol)[0];
				Assert.Equal(1234, exam.CaseNum);
				Assert.Equal(1, exam.ImageCount);
				Medication aspirin = (Medication)dao.getMedicationMDOs()[0];
				Assert.Equal("Unit Dose", aspirin.MedicationType.Text);
				Assert.True(aspirin.IsActive);
				// Person-class entries come back per user ID, each with a value and an expiration
				// date.
				IPersonClass[] classes = dao.getPersonClassEntries("10958");
				Assert.Equal(2, classes.Length);
				Assert.Equal("V110000", classes[1].Value);
				Assert.Equal("19991231", classes[1].ExpirationDate.Date);
				Assert.Contains("GLUCOSE 120", dao.getCumulativeReport(30).Text);
				dao.disconnect();
			}
		}

		[Fact]
		public void DodDataComesThroughFhie()
		{
			using (Sites sites = new Sites("200"))
			{
				IUser user = sites.visitor("500", "666001234");
				IPatient patient = Sites.patient();
				IPatientDataSourceDao dao = sites.Factory.getPatientDataDao(user, sites["200"], patient);
				// The DAO for DoD site 200 reports FHIE as its protocol.
				Assert.Equal("FHIE", dao.Protocol);
				AllergyRpt sulfa = (AllergyRpt)dao.getAllergyRptMDOs(patient, WINDOW)[0];
				Assert.Equal("SULFA DRUGS", sulfa.Reactants);
				Assert.Equal("20030615", sulfa.Timestamp.Date);
				Assert.Equal("200", sulfa.SiteId);
				IList vitals = dao.getVitalsMDOs(patient, WINDOW, 10);
				Assert.Equal(5, vitals.Count);
				IObservation temperature = (IObservation)vitals[0];
				Assert.Equal(VitalHelper.TEMPERATURE, temperature.TypeTitle);
				// Units is an array, and the temperature carries one unit.
				Assert.Equal(new[] { "F" }, temperature.Units);
				FamilyHistory history = (FamilyHistory)dao.getFamilyHistories(new ReportRequest(user, patient, WINDOW, 10))[0];
				Assert.Equal("FATHER", history.Relationship);
				// Family-history text lines are joined with newlines, with no trailing one.
				Assert.Equal("Type 2 diabetes in father.\nDiagnosed at age 50.", history.Text);
				dao.disconnect();
			}
		}
	}
}
