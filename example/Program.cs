using System;
using System.Collections;
using StandIns;
using veldania.med.garrolor;
using veldania.med.garrolor.security;
using veldania.med.mdo;
using veldania.med.mdo.dao;
using veldania.med.mdo.dates;
using veldania.med.mdo.person;
using veldania.med.mdo.site;

namespace Example
{
	/// <summary>
	/// The start of the back end: a user signs on at the home VistA site, looks up a patient and reads the patient's
	/// record from every site that treated the patient. The VistA brokers of sites 500 and 506 are stand-ins on the
	/// ports of the site list; the DoD site 200 is not started, so it is reported as a site that failed, and so is CDS,
	/// whose naming directory (caipConfig.xml) is not started either.
	/// </summary>
	public class Program
	{
		public static int Main(string[] args)
		{
			SiteTableDao siteTableDao = new SiteTableDao();
			ISite home = siteTableDao.getSiteTable().getSite("500");
			using (new VistaBrokerStandIn("500", home.HIS.Port))
			using (new VistaBrokerStandIn("506", siteTableDao.getSiteTable().getSite("506").HIS.Port))
			{
				DefaultDaoFactory factory = new DefaultDaoFactory();
				factory.ApplicationContext = DaoWiring.create(siteTableDao, "VISTAWEB STAND-IN PHRASE");

				ILoginDao login = factory.getLoginDao(home);
				IUser user = UserFactory.createUser(home);
				Console.WriteLine("login at " + home.Name + ": status " + login.login(user, "DOE123", "DOE123!!").Code + ", user " + user.PrimaryName.LastName);
				// what the web application's session holds for the visitor sign-on
				user.NationalId = new DefaultNationalId("666112222");
				user.Subject.addPrincipal(new DefaultPrincipal(Constants.SESSION_ID, "example-session"));

				IPatientLookupDao lookup = factory.getPatientLookupDao(user, home);
				IPatient[] found = lookup.patientLookup("DOE");
				IPatient patient = lookup.selectPatient(found[found.Length - 1].Id);
				Console.WriteLine("patient " + patient.PrimaryName.LastName + "," + patient.PrimaryName.FirstName + ", ICN " + patient.Id);

				IMultiSiteDAO multi = factory.getMultiSiteDao(user, lookup, patient);
				Console.WriteLine("sites: " + multi.getSiteList());
				foreach (IExceptionSite failed in multi.ExceptionSites ?? new IExceptionSite[0])
				{
					Console.WriteLine("not reached: " + failed.Site.Name + " (" + failed.Site.Id + "): " + failed.Exception.Message);
				}

				ITimeInterval years = new TimeInterval(new MdoDate("20000101"), new MdoDate("20051231"));
				multi.setAllergyRpts(patient, years);
				multi.setChemHem(patient, years, 10);
				multi.setProgressNotes(patient, years, 10);
				foreach (IAllergyRpt allergy in patient.AllergyRpts)
				{
					Console.WriteLine("allergy " + allergy.Reactants + " at " + allergy.SiteId);
				}
				foreach (ChemHem lab in patient.ChemHem)
				{
					Console.WriteLine("lab " + lab.Name + " " + lab.Result + " " + lab.Units + " at " + lab.SiteId);
				}
				foreach (IReport note in patient.ProgressNotes)
				{
					Console.WriteLine("note " + note.Title + " at " + note.SiteId);
				}

				multi.disconnectAll();
				((IConnectable)lookup).disconnect();
				((IConnectable)login).disconnect();
			}
			return 0;
		}
	}
}
