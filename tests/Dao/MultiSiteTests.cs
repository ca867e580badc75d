/*
 * Tests the multi-site DAO against the sites that the Sites fixture stands up, covering factory
 * creation, the filters that build the treating-site list, merging of records across sites, one
 * fill per clinical domain, text reports, health summaries and ad hoc reports, sensitivity flags,
 * server versions and a property load on the thread pool. Each test opens a Sites scope, makes a
 * visitor homed at 500 and selects patient "100" through the lookup helper. It then builds the
 * multi-site DAO from that home look-up DAO and patient, so the lookup call must come first. The
 * test ends by disconnecting the home DAO.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using Backend.Tests.Support;
using veldania.med.mdo;
using veldania.med.mdo.dao;
using veldania.med.mdo.dates;
using veldania.med.mdo.person;
using veldania.med.mdo.version;
using Xunit;

namespace Backend.Tests.Dao
{
	/// <summary>
	/// xUnit runs tests in the same named collection one after another, so these tests never
	/// overlap with each other or with other "caip" tests.
	/// </summary>
	[Collection("caip")]
	public class MultiSiteTests
	{
		/// <summary>
		/// Shared date range, from the start of 2000 through the last second of 2005, passed to
		/// every date-bounded fill; dates asserted below such as 20030615 and 20040810 fall inside
		/// it.
		/// </summary>
		static readonly ITimeInterval WINDOW = new TimeInterval(new MdoDate("20000101"), new MdoDate("20051231.235959"));

		/// <summary>
		/// Polls at most 300 times with a 50 ms sleep, about 15 seconds in all, then asserts once
		/// more so a timeout fails the test instead of letting it continue; the condition must stay
		/// true once reached, because it is checked again.
		/// </summary>
		static void waitFor(Func<bool> done)
		{
			for (int i = 0; i < 300 && !done(); i++)
			{
				Thread.Sleep(50);
			}
			Assert.True(done());
		}

		/// <summary>The visitor's look-up DAO at the home site 500 and the patient it selects there.</summary>
		static IPatientLookupDao lookup(Sites sites, IUser user, out IPatient patient)
		{
			// The multi-site DAO is later built from this home DAO, so every test gets its patient
			// and home DAO here first.
			IPatientLookupDao lookup = sites.Factory.getPatientLookupDao(user, sites["500"]);
			patient = lookup.selectPatient("100");
			return lookup;
		}

		/// <summary>
		/// Checks that the factory returns separate DAOs and that thread-pool setup reports the
		/// sites it could not reach.
		/// </summary>
		[Fact]
		public void FactoryHandsOutAFreshSetUpDaoOnEveryCall()
		{
			using (Sites sites = new Sites("500", "CDS"))
			{
				IUser user = sites.visitor("500", "666001234");
				IPatientDataSourceDao first = sites.Factory.getPatientDataDao(user, sites["500"], Sites.patient());
				IPatientDataSourceDao second = sites.Factory.getPatientDataDao(user, sites["500"], Sites.patient());
				// Two calls with equal arguments must yield distinct instances, each bound to the
				// same site object; both need their own disconnect.
				Assert.NotSame(first, second);
				Assert.Same(sites["500"], second.Site);
				Assert.Equal("100", second.LocalPatientId);
				first.disconnect();
				second.disconnect();

				IPatient patient;
				IPatientLookupDao home = lookup(sites, user, out patient);
				// Set before getMultiSiteDao so that setup runs asynchronously, which is why the
				// test polls isDaoSetupDone before reading DaoCount.
				sites.Factory.IsUseThreadpool = true;
				IMultiSiteDAO multi = sites.Factory.getMultiSiteDao(user, home, patient);
				waitFor(multi.isDaoSetupDone);
				// Only 500 and CDS exist in this fixture, so two DAOs are set up and the patient's
				// other treating sites, 200 and 506, are listed as exception sites.
				Assert.Equal(2, multi.DaoCount);
				string[] failed = Array.ConvertAll(multi.ExceptionSites, s => s.Site.Id);
				// Sorted because the order in which failed sites are recorded isn't fixed when
				// setup runs on the thread pool.
				Array.Sort(failed);
				Assert.Equal(new[] { "200", "506" }, failed);
				((IConnectable)home).disconnect();
			}
		}

		/// <summary>
		/// Runs an assembler over three visits (506, 200 and 998) and returns the ids left in the
		/// list, in order; the assembler changes the list in place, so the result is read from the
		/// same list.
		/// </summary>
		static string[] assembled(ITreatingListAssembler assembler, IUser user)
		{
			List<ISiteVisitData> visits = new List<ISiteVisitData> {
				new SiteVisitData("506", "ANN ARBOR") { SiteType = "Medical Center" },
				new SiteVisitData("200", "DOD") { SiteType = "DoD" },
				new SiteVisitData("998", "ALBANY TEST") { SiteType = "Medical Center" } };
			assembler.AssembleRemoteData(visits, user, null);
			return visits.ConvertAll(v => v.SiteId).ToArray();
		}

		/// <summary>
		/// Checks the remote-site list and what each treating-list assembler keeps from the same
		/// three visits.
		/// </summary>
		[Fact]
		public void TreatingSitesAreFilteredByTheAssemblers()
		{
			using (Sites sites = new Sites("500"))
			{
				IUser user = sites.visitor("500", "666001234");
				IPatient patient;
				IPatientLookupDao home = lookup(sites, user, out patient);
				IRemoteData remote = ((IRemoteSitesProvider)home).getRemoteData(user, patient);
				// The home site reports 506 and 200 as the patient's other treating sites, in that
				// order.
				Assert.Equal(new[] { "506", "200" }, Array.ConvertAll(remote.Sites, s => s.Id));
				((IConnectable)home).disconnect();

				IgnoringTreatingListAssembler ignoring = new IgnoringTreatingListAssembler();
				// "998" matches exactly, and the entry starting with "@" removes 200 even though
				// no literal "200" is listed; "500GA" is not among the visits, so it has no
				// effect.
				ignoring.SiteIdsToIgnore = new[] { "998", "@^2\\d\\d$", "500GA" };
				Assert.Equal(new[] { "506" }, assembled(ignoring, user));

				AlwaysAddingTreatingListAssembler adding = new AlwaysAddingTreatingListAssembler();
				adding.SiteTableDao = sites.SiteTableDao;
				// Only 500GA is appended, after the existing visits; 506 is already present and
				// isn't duplicated, and 777 does not appear.
				adding.SiteIds = new[] { "500GA", "506", "777" };
				Assert.Equal(new[] { "506", "200", "998", "500GA" }, assembled(adding, user));

				ExcludeAllExceptUserTreatingListAssm exceptUser = new ExcludeAllExceptUserTreatingListAssm();
				exceptUser.UserSiteIds = new ArrayList { "506" };
				exceptUser.SiteIdsToExclude = new ArrayList { "200" };
				// For a user from 500, which is not in UserSiteIds, 200 is excluded; the next line
				// shows that a user from 506 keeps all three visits.
				Assert.Equal(new[] { "506", "998" }, assembled(exceptUser, user));
				Assert.Equal(3, assembled(exceptUser, sites.visitor("506", "666001234")).Length);

				RemoveByUserTreatingListAssm byUser = new RemoveByUserTreatingListAssm();
				// The map entry for "VISITOR,REMOTE" removes 506 for this visitor and leaves 200
				// and 998.
				byUser.UserSiteIdExclusionMap = new Hashtable { { "VISITOR,REMOTE", new ArrayList { "506" } } };
				Assert.Equal(new[] { "200", "998" }, assembled(byUser, user));

				SiteTypeTreatingListAssembler byType = new SiteTypeTreatingListAssembler();
				// "MEDICAL CENTER" removes 506, whose type is "Medical Center", so the match
				// ignores case; 998 has the same type but stays, because it matches the keep
				// pattern "99".
				byType.ExcludedSiteTypes = new[] { "MEDICAL CENTER" };
				byType.RemoteKeepPatterns = new[] { "99" };
				Assert.Equal(new[] { "200", "998" }, assembled(byType, user));

				AggregateTreatingListAssembler all = new AggregateTreatingListAssembler();
				// Order matters: adding first gives 506, 200, 998, 500GA, and ignoring then
				// removes 998, 200 and 500GA, leaving 506.
				all.Assemblers = new ArrayList { adding, ignoring };
				Assert.Equal(new[] { "506" }, assembled(all, user));
			}
		}

		/// <summary>
		/// With sites 500, 506 and CDS up, records merge across sites and the unreachable site 200
		/// is reported.
		/// </summary>
		[Fact]
		public void RecordsAreGatheredFromTheTreatingSitesAndAFailingSiteIsReported()
		{
			using (Sites sites = new Sites("500", "506", "CDS"))
			{
				IUser user = sites.visitor("500", "666001234");
				IPatient patient;
				IPatientLookupDao home = lookup(sites, user, out patient);
				IMultiSiteDAO multi = sites.Factory.getMultiSiteDao(user, home, patient);
				// Each site is formatted as "NAME (id)", joined with a comma and a space.
				Assert.Equal("ALBANY (500), ANN ARBOR (506), CDS (CDS)", multi.getSiteList());
				// Exactly one exception site is expected, 200, and it carries the date the patient
				// was last seen there.
				IExceptionSite dod = Assert.Single(multi.ExceptionSites);
				Assert.Equal("200", dod.Site.Id);
				Assert.Equal("20030615", dod.LastSeenDate.Date);

				multi.setAllergyRpts(patient, WINDOW);
				Assert.Equal(new[] { "PENICILLIN", "LATEX", "ASPIRIN", "PEANUTS" }, reactants(patient.AllergyRpts));
				IAllergyRpt penicillin = (IAllergyRpt)patient.AllergyRpts[0];
				((IPatientDetailDao)multi).setAllergyDetailText(penicillin);
				Assert.Contains("HIVES", penicillin.Text);

				multi.setChemHem(patient, WINDOW, 10);
				Assert.Equal(2, patient.ChemHem.Count);
				multi.setProgressNotes(patient, WINDOW, 10);
				Assert.Equal(new[] { "500", "506" }, Array.ConvertAll(new ArrayList(patient.ProgressNotes).ToArray(), n => ((IMdoRow)n).SiteId));

				multi.disconnectAll();
				// After disconnectAll, the same fill returns an ErrorMdoRow at 506's position
				// instead of throwing, and rows at later positions are still present.
				multi.setAllergyRpts(patient, WINDOW);
				ErrorMdoRow error = (ErrorMdoRow)patient.AllergyRpts[2];
				Assert.Equal("506", error.SiteId);
				Assert.Equal("PEANUTS", ((IAllergyRpt)patient.AllergyRpts[3]).Reactants);
				((IConnectable)home).disconnect();
			}
		}

		/// <summary>
		/// Fills each parsed domain from sites 500 and 506 and checks one identifying field in the
		/// result.
		/// </summary>
		[Fact]
		public void TheVistaSitesParsedDomainsFillThePatientWithTheirDetail()
		{
			using (Sites sites = new Sites("500", "506"))
			{
				IUser user = sites.visitor("500", "666001234");
				IPatient patient;
				IPatientLookupDao home = lookup(sites, user, out patient);
				MultiSiteDao multi = (MultiSiteDao)sites.Factory.getMultiSiteDao(user, home, patient);
				multi.setVitals(patient, WINDOW);
				// Vitals from both sites go into one list; index 1 is a blood pressure reading and
				// index 3 comes from 506.
				Assert.Equal(VitalHelper.BLOOD_PRESSURE, ((IObservation)patient.Vitals[1]).TypeTitle);
				Assert.Equal("506", ((IMdoRow)patient.Vitals[3]).SiteId);
				multi.setConsultsVA(patient, WINDOW);
				IConsultVA consult = (IConsultVA)patient.ConsultsVA[0];
				Assert.Equal(new[] { "CARDIOLOGY", "PULMONARY FUNCTION" }, Array.ConvertAll(new ArrayList(patient.ConsultsVA).ToArray(), c => ((IConsultVA)c).Service));
				multi.setConsultDetail(consult);
				Assert.Contains("evaluate chest pain", consult.Text);
				multi.setCurrentOrders(patient, WINDOW, 10);
				ICurrentOrder order = (ICurrentOrder)Assert.Single(patient.CurrentOrders);
				multi.setOrderDetail(order);
				Assert.StartsWith("CBC BLOOD, WC ROUTINE", order.Text);
				multi.setDemographicsRpts(patient);
				// Address lines are joined with "\n", including after the last line.
				Assert.Equal("1 MAIN ST\nALBANY NY\n", patient.DemographicsRpts[0].HomeAddress);
				multi.setDietRpts(patient, WINDOW);
				multi.setIcdProx(patient, WINDOW);
				multi.setIcdSurgeries(patient, WINDOW);
				multi.setInsuranceRpts(patient);
				multi.setMedProcReports(patient, WINDOW);
				multi.setNutritionalAssessments(patient, WINDOW);
				multi.setNutritionalStatuses(patient, WINDOW);
				multi.setSuppFeedings(patient, WINDOW);
				multi.setTubeFeedings(patient, WINDOW);
				multi.setUnitDoses(patient, WINDOW);
				multi.setAllRxIVs(patient, WINDOW);
				multi.setAllMedications(patient, WINDOW);
				multi.setElectronMicroscopyRpts(patient, WINDOW);
				multi.setSurgeryReports(patient);
				Assert.Equal("REGULAR", ((IDieteticReport)Assert.Single(patient.DietRpts)).Diet);
				Assert.Equal("47.09", ((IIcdRpt)Assert.Single(patient.IcdProx)).IcdCode);
				Assert.Equal("LAPAROSCOPY", ((IIcdRpt)Assert.Single(patient.IcdSurgeries)).Name);
				Assert.Equal("BLUE CROSS", ((IInsuranceRpt)Assert.Single(patient.InsuranceRpts)).Company);
				Assert.Equal("NORMAL SINUS RHYTHM\n", ((IMedProcReport)Assert.Single(patient.MedProcReports)).Summary);
				Assert.Equal("WELL NOURISHED\n", ((INutritionalAssessment)Assert.Single(patient.NutritionalAssessments)).Assessment);
				Assert.Equal("NORMAL", ((INutritionalStatus)Assert.Single(patient.NutritionalStatuses)).Status);
				Assert.Equal("20040810", ((ISuppFeeding)Assert.Single(patient.SuppFeedings)).CancelDate.Date);
				Assert.Equal("JEVITY", ((ITubeFeeding)Assert.Single(patient.TubeFeedings)).Product);
				Assert.Equal("SC", ((IUnitDose)Assert.Single(patient.UnitDoses)).Route);
				Assert.Equal("100 ml/hr", ((IRxIV)Assert.Single(patient.AllRxIVs)).Rate);
				Assert.Equal("LISINOPRIL 10MG TAB", ((IRxop)Assert.Single(patient.AllMedications)).Name);
				Assert.Equal("KIDNEY", ((IBasicLab)Assert.Single(patient.ElectronMicroscopyRpts)).Specimen);
				Assert.Equal("Verified", ((ISurgeryReport)Assert.Single(patient.SurgeryReports)).Status);
				((IConnectable)home).disconnect();
			}
		}

		/// <summary>
		/// Transfers, autopsy and team reports arrive as text records.
		/// </summary>
		[Fact]
		public void TheVistaSitesTextReportsComeAsTextRecords()
		{
			using (Sites sites = new Sites("500", "506"))
			{
				IUser user = sites.visitor("500", "666001234");
				IPatient patient;
				IPatientLookupDao home = lookup(sites, user, out patient);
				IMultiSiteDAO multi = sites.Factory.getMultiSiteDao(user, home, patient);
				multi.setTransfers(patient, WINDOW);
				multi.setAutopsyRpts(patient);
				multi.setTeamRpts(patient);
				// Two transfer records come back, the second with empty text; the first names
				// facility 500.
				Assert.Equal(new[] { "Transferred to 3 EAST 05/11/2003.", "" }, Array.ConvertAll(patient.Transfers, t => t.Text));
				Assert.Equal("500", patient.Transfers[0].Facility.Id);
				Assert.Equal("No autopsy on file.", patient.AutopsyRpts[0].Text);
				Assert.Equal("RED TEAM, WELBY,MARCUS.", patient.TeamRpts[0].Text);
				((IConnectable)home).disconnect();
			}
		}

		/// <summary>
		/// Health summary types and ad hoc report parts are listed at 500 and fetched across the
		/// sites.
		/// </summary>
		[Fact]
		public void HealthSummariesAndAdHocReportsComeFromTheVistaSites()
		{
			using (Sites sites = new Sites("500", "506"))
			{
				IUser user = sites.visitor("500", "666001234");
				IPatient patient;
				IPatientLookupDao home = lookup(sites, user, out patient);
				IMultiSiteDAO multi = sites.Factory.getMultiSiteDao(user, home, patient);
				IHealthSummary[] types = multi.getHealthSummaryList("500").Summaries;
				Assert.Equal(new[] { "7", "8" }, Array.ConvertAll(types, t => t.Id));
				ITextRecord[] summaries = multi.getHealthSummaries(patient.Id, "7", types[0].Name, "500");
				// One summary is returned for each site, in site order, for the summary type
				// chosen at 500.
				Assert.Equal(new[] { "BRIEF CLINICAL for DOE,JOHN at ALBANY.", "BRIEF CLINICAL for DOE,JOHN at ANN ARBOR." }, Array.ConvertAll(summaries, t => t.Text));

				IAHComponent[] components = multi.getAdhocComponents("500");
				Assert.Equal(2, components.Length);
				IAHCompFile file = multi.getAHCompFile(components[1].Id, "500");
				Assert.Equal(5, file.AHLimit);
				// The component file for component 1 has a limit of 5, "25;GMTSRX" yields -1, and
				// component 0 yields null.
				Assert.Equal(-1, multi.getAHCompFile("25;GMTSRX", "500").AHLimit);
				Assert.Null(multi.getAHCompFile(components[0].Id, "500"));
				Assert.Equal(new[] { "Glucose", "Sodium" }, Array.ConvertAll(multi.getAHSubComp(file.AHFile, "500"), c => c.Name));
				Assert.Equal("5", Assert.Single(multi.getAHSubCompPreDef("20", "500")).Id);
				ITextRecord report = Assert.Single(multi.getAhReport("100", new List<IAHComponent> { components[1] }, "500"));
				Assert.Equal("LAB ORDERS: CBC BLOOD 08/10/2004", report.Text);
				// Site 200 isn't part of this fixture, so asking it for components returns null
				// rather than throwing.
				Assert.Null(multi.getAdhocComponents("200"));
				((IConnectable)home).disconnect();
			}
		}

		/// <summary>
		/// The highest sensitivity record, record flags per site and the server version of each DAO
		/// are checked.
		/// </summary>
		[Fact]
		public void SensitivityFlagsAndServerVersionsOfTheVistaSites()
		{
			using (Sites sites = new Sites("500", "506"))
			{
				IUser user = sites.visitor("500", "666001234");
				IPatient patient;
				IPatientLookupDao home = lookup(sites, user, out patient);
				IMultiSiteDAO multi = sites.Factory.getMultiSiteDao(user, home, patient);
				multi.setSensitivityRecords(patient);
				IPatientSensitivity highest = patient.HighestSensitivityRecord;
				// The highest record comes from 506 at level 1, and its message keeps the "\n"
				// between lines.
				Assert.Equal("506", highest.SiteId);
				Assert.Equal(1, highest.Level);
				Assert.Equal("***RESTRICTED RECORD***\nThis record is protected by the Privacy Act.", highest.Message);
				multi.sendSensitivityBulletins();
				multi.setRecordFlags(patient);
				Assert.Equal("BEHAVIORAL", Assert.Single(patient.getRecordFlags("500")).Name);
				Assert.Empty(patient.getRecordFlags("506"));
				// One version is returned for each DAO, two here.
				Assert.Equal(new[] { "1.0.27.0", "1.0.27.0" }, Array.ConvertAll(VersionUtil.getVersions(multi.DAOs), v => v.ToString()));
				((IConnectable)home).disconnect();
			}
		}

		/// <summary>
		/// Copies the IList into an ArrayList so it can be turned into an array, then reads
		/// Reactants in list order.
		/// </summary>
		static string[] reactants(IList allergies)
		{
			return Array.ConvertAll(new ArrayList(allergies).ToArray(), a => ((IAllergyRpt)a).Reactants);
		}

		/// <summary>
		/// Runs queries through the processor and checks the loaded property and a failure kept on
		/// the runner.
		/// </summary>
		[Fact]
		public void APropertyLoadsThroughTheQueryRunnerOnTheThreadPool()
		{
			using (Sites sites = new Sites("500", "CDS"))
			{
				IUser user = sites.visitor("500", "666001234");
				IPatient patient;
				IPatientLookupDao home = lookup(sites, user, out patient);
				IMultiSiteDAO multi = sites.Factory.getMultiSiteDao(user, home, patient);
				TempDataProcessor processor = new TempDataProcessor();
				// The query loads the patient's "AllergyRpts" property by name over WINDOW through
				// the multi-site DAO, under operation id "q1".
				QueryRunner runner = new QueryRunner(new DefaultQueryParameters("q1", "AllergyRpts", patient, user, new PropertyParameters(WINDOW), multi));
				runner.ChangeListener = processor;
				processor.addNewOperation(runner);
				waitFor(() => !processor.isOperationRunning("q1"));
				// Only 500 and CDS are up here, so ASPIRIN, which the test with 506 present also
				// returns, is absent.
				Assert.Equal(new[] { "PENICILLIN", "LATEX", "PEANUTS" }, reactants(patient.AllergyRpts));

				QueryRunner failing = new QueryRunner(new DefaultQueryParameters("q2", "ChemHem", patient, user, new PropertyParameters(WINDOW), multi));
				failing.ChangeListener = processor;
				processor.addNewOperation(failing);
				waitFor(() => !processor.isOperationRunning("q2"));
				// The failure is kept on the runner as a PatientProcessingException and is not
				// thrown to the test.
				Assert.IsType<PatientProcessingException>(failing.Exception);
				((IConnectable)home).disconnect();
			}
		}
	}
}
