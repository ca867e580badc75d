using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using Backend.Tests.Support;
using veldania.med.mdo;
using veldania.med.mdo.dao;
using veldania.med.mdo.dates;
using veldania.med.mdo.person;
using Xunit;

namespace Backend.Tests.Dao
{
	[Collection("caip")]
	public class MultiSiteTests
	{
		static readonly ITimeInterval WINDOW = new TimeInterval(new MdoDate("20000101"), new MdoDate("20051231.235959"));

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
			IPatientLookupDao lookup = sites.Factory.getPatientLookupDao(user, sites["500"]);
			patient = lookup.selectPatient("100");
			return lookup;
		}

		[Fact]
		public void FactoryHandsOutAFreshSetUpDaoOnEveryCall()
		{
			using (Sites sites = new Sites("500", "CDS"))
			{
				IUser user = sites.visitor("500", "666001234");
				IPatientDataSourceDao first = sites.Factory.getPatientDataDao(user, sites["500"], Sites.patient());
				IPatientDataSourceDao second = sites.Factory.getPatientDataDao(user, sites["500"], Sites.patient());
				Assert.NotSame(first, second);
				Assert.Same(sites["500"], second.Site);
				Assert.Equal("100", second.LocalPatientId);
				first.disconnect();
				second.disconnect();

				IPatient patient;
				IPatientLookupDao home = lookup(sites, user, out patient);
				sites.Factory.IsUseThreadpool = true;
				IMultiSiteDAO multi = sites.Factory.getMultiSiteDao(user, home, patient);
				waitFor(multi.isDaoSetupDone);
				Assert.Equal(2, multi.DaoCount);
				string[] failed = Array.ConvertAll(multi.ExceptionSites, s => s.Site.Id);
				Array.Sort(failed);
				Assert.Equal(new[] { "200", "506" }, failed);
				((IConnectable)home).disconnect();
			}
		}

		static string[] assembled(ITreatingListAssembler assembler, IUser user)
		{
			List<ISiteVisitData> visits = new List<ISiteVisitData> {
				new SiteVisitData("506", "ANN ARBOR") { SiteType = "Medical Center" },
				new SiteVisitData("200", "DOD") { SiteType = "DoD" },
				new SiteVisitData("998", "ALBANY TEST") { SiteType = "Medical Center" } };
			assembler.AssembleRemoteData(visits, user, null);
			return visits.ConvertAll(v => v.SiteId).ToArray();
		}

		[Fact]
		public void TreatingSitesAreFilteredByTheAssemblers()
		{
			using (Sites sites = new Sites("500"))
			{
				IUser user = sites.visitor("500", "666001234");
				IPatient patient;
				IPatientLookupDao home = lookup(sites, user, out patient);
				IRemoteData remote = ((IRemoteSitesProvider)home).getRemoteData(user, patient);
				Assert.Equal(new[] { "506", "200" }, Array.ConvertAll(remote.Sites, s => s.Id));
				((IConnectable)home).disconnect();

				IgnoringTreatingListAssembler ignoring = new IgnoringTreatingListAssembler();
				ignoring.SiteIdsToIgnore = new[] { "998", "@^2\\d\\d$", "500GA" };
				Assert.Equal(new[] { "506" }, assembled(ignoring, user));

				AlwaysAddingTreatingListAssembler adding = new AlwaysAddingTreatingListAssembler();
				adding.SiteTableDao = sites.SiteTableDao;
				adding.SiteIds = new[] { "500GA", "506", "777" };
				Assert.Equal(new[] { "506", "200", "998", "500GA" }, assembled(adding, user));

				ExcludeAllExceptUserTreatingListAssm exceptUser = new ExcludeAllExceptUserTreatingListAssm();
				exceptUser.UserSiteIds = new ArrayList { "506" };
				exceptUser.SiteIdsToExclude = new ArrayList { "200" };
				Assert.Equal(new[] { "506", "998" }, assembled(exceptUser, user));
				Assert.Equal(3, assembled(exceptUser, sites.visitor("506", "666001234")).Length);

				RemoveByUserTreatingListAssm byUser = new RemoveByUserTreatingListAssm();
				byUser.UserSiteIdExclusionMap = new Hashtable { { "500", new ArrayList { "506" } } };
				Assert.Equal(new[] { "200", "998" }, assembled(byUser, user));

				SiteTypeTreatingListAssembler byType = new SiteTypeTreatingListAssembler();
				byType.ExcludedSiteTypes = new[] { "MEDICAL CENTER" };
				byType.RemoteKeepPatterns = new[] { "99" };
				Assert.Equal(new[] { "200", "998" }, assembled(byType, user));

				AggregateTreatingListAssembler all = new AggregateTreatingListAssembler();
				all.Assemblers = new ArrayList { adding, ignoring };
				Assert.Equal(new[] { "506" }, assembled(all, user));
			}
		}

		[Fact]
		public void RecordsAreGatheredFromTheTreatingSitesAndAFailingSiteIsReported()
		{
			using (Sites sites = new Sites("500", "506", "CDS"))
			{
				IUser user = sites.visitor("500", "666001234");
				IPatient patient;
				IPatientLookupDao home = lookup(sites, user, out patient);
				IMultiSiteDAO multi = sites.Factory.getMultiSiteDao(user, home, patient);
				Assert.Equal("ALBANY (500), ANN ARBOR (506), CDS (CDS)", multi.getSiteList());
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
				multi.setAllergyRpts(patient, WINDOW);
				ErrorMdoRow error = (ErrorMdoRow)patient.AllergyRpts[2];
				Assert.Equal("506", error.SiteId);
				Assert.Equal("PEANUTS", ((IAllergyRpt)patient.AllergyRpts[3]).Reactants);
				((IConnectable)home).disconnect();
			}
		}

		static string[] reactants(IList allergies)
		{
			return Array.ConvertAll(new ArrayList(allergies).ToArray(), a => ((IAllergyRpt)a).Reactants);
		}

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
				QueryRunner runner = new QueryRunner(new DefaultQueryParameters("q1", "AllergyRpts", patient, user, new PropertyParameters(WINDOW), multi));
				runner.ChangeListener = processor;
				processor.addNewOperation(runner);
				waitFor(() => !processor.isOperationRunning("q1"));
				Assert.Equal(new[] { "PENICILLIN", "LATEX", "PEANUTS" }, reactants(patient.AllergyRpts));

				QueryRunner failing = new QueryRunner(new DefaultQueryParameters("q2", "ChemHem", patient, user, new PropertyParameters(WINDOW), multi));
				failing.ChangeListener = processor;
				processor.addNewOperation(failing);
				waitFor(() => !processor.isOperationRunning("q2"));
				Assert.IsType<PatientProcessingException>(failing.Exception);
				((IConnectable)home).disconnect();
			}
		}
	}
}
