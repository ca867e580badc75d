using System;
using System.Collections.Generic;
using Backend.Tests.Services;
using StandIns;
using veldania.med.garrolor;
using veldania.med.garrolor.security;
using veldania.med.mdo;
using veldania.med.mdo.dao;
using veldania.med.mdo.person;
using veldania.med.mdo.site;

namespace Backend.Tests.Support
{
	/// <summary>
	/// VistA broker stand-ins (for NHIN the NHIN gateway stand-in, for DAS the DAS stand-in of site 200, for CDS the
	/// naming directory and CDS stand-ins with CAIP configured for them: only in the "caip" test collection) for sites of the shipped site list, with the
	/// site table pointed at them (the other sites at closed ports) and the program's wiring behind a DefaultDaoFactory.
	/// </summary>
	public class Sites : IDisposable
	{
		public const string PHRASE = "VISTAWEB STAND-IN PHRASE";
		public const string ICN = "1012345678V123456";
		public readonly SiteTableDao SiteTableDao = new SiteTableDao();
		public readonly DefaultDaoFactory Factory = new DefaultDaoFactory();
		private readonly List<IDisposable> servers = new List<IDisposable>();

		public Sites(params string[] siteIds)
		{
			foreach (IRegion region in SiteTableDao.getSiteTable().Regions)
			{
				Array.ForEach(region.Sites, site => ((DataSource)site.HIS).Port = StandInServer.freePort());
			}
			foreach (string id in siteIds)
			{
				if (id == "CDS")
				{
					NamingDirectoryStandIn nds = new NamingDirectoryStandIn(0);
					CdsStandIn cds = new CdsStandIn(0);
					servers.Add(nds);
					servers.Add(cds);
					// The CAIP configuration is process-wide, which is why CDS may only be used in
					// the "caip" collection.
					CaipTests.configure(nds, cds.BaseUrl + "cds");
					continue;
				}
				if (id == "DAS")
				{
					DasStandIn das = new DasStandIn(0);
					servers.Add(das);
					((DataSource)this["200"].getDataSourceByProtocol("DAS")[0]).Source = das.Url;
					continue;
				}
				if (id == "NHIN")
				{
					NhinGatewayStandIn gateway = new NhinGatewayStandIn(0);
					servers.Add(gateway);
					((DataSource)this[id].HIS).Source = gateway.Url;
					continue;
				}
				VistaBrokerStandIn broker = new VistaBrokerStandIn(id, 0);
				servers.Add(broker);
				((DataSource)this[id].HIS).Port = broker.Port;
			}
			// Wired last, after every data source address above is set.
			Factory.ApplicationContext = DaoWiring.create(SiteTableDao, PHRASE);
		}

		public ISite this[string siteId]
		{
			get { return SiteTableDao.getSiteTable().getSite(siteId); }
		}

		/// <summary>A user of the site with a national id and an HTTP session, as a visitor signs on elsewhere.</summary>
		public IUser visitor(string siteId, string nationalId)
		{
			IUser user = UserFactory.createUser(this[siteId]);
			user.NationalId = new DefaultNationalId(nationalId);
			// A fresh session id per visitor keeps session-keyed entries of different visitors
			// apart.
			user.Subject.addPrincipal(new DefaultPrincipal(Constants.SESSION_ID, "session-" + Guid.NewGuid().ToString("N")));
			return user;
		}

		/// <summary>The patient of the DFN, as a visitor's look-up at the home site 500 selects it.</summary>
		public IPatient selected(string dfn)
		{
			IPatientLookupDao lookup = Factory.getPatientLookupDao(visitor("500", "666001234"), this["500"]);
			IPatient patient = lookup.selectPatient(dfn);
			((IConnectable)lookup).disconnect();
			return patient;
		}

		public static Patient patient()
		{
			Patient patient = new Patient();
			patient.Id = ICN;
			return patient;
		}

		public void Dispose()
		{
			servers.ForEach(s => s.Dispose());
		}
	}
}
