using System;
using System.IO;
using StandIns;
using veldania.med.caip.client.exceptions;
using veldania.med.cds.client;
using veldania.med.namingdirectory.webservice;
using veldania.med.soa.utils.enumeration;
using veldania.med.soa.utils.service;
using veldania.med.vistaweb.mdo.caip;
using Xunit;

namespace Backend.Tests.Services
{
	/// <summary>CAIP is configured once per process: its tests run one at a time.</summary>
	[CollectionDefinition("caip")]
	public class CaipCollection
	{
	}

	[Collection("caip")]
	public class CaipTests
	{
		/// <summary>
		/// The same name is registered in the directory and used to fetch the delegate, so both
		/// must stay equal.
		/// </summary>
		public const string CDS_DELEGATE = "CaipClinicalDataServiceDelegateWebService";

		/// <summary>Registers the CDS delegate's service at the given URLs (priority in order) and points CAIP at the directory.</summary>
		internal static void configure(NamingDirectoryStandIn nds, params string[] cdsUrls)
		{
			ServiceInfoVO service = new ServiceInfoVO();
			service.name = CDS_DELEGATE;
			service.site = "200";
			service.version = new ServiceVersionVO("1", "0", "0", "0");
			service.technology = TechnologyType.fromString("WebService");
			service.locations = new object[cdsUrls.Length];
			for (int i = 0; i < cdsUrls.Length; i++)
			{
				ServiceLocationVO location = new ServiceLocationVO();
				location.url = cdsUrls[i];
				// Priorities follow argument order starting at 1, so with two URLs the first gets
				// priority 1 and the second priority 2. Every location is marked available.
				location.priority = i + 1;
				location.state = ServiceState.fromEnum(ServiceStateEnum._AVAILABLE);
				service.locations[i] = location;
			}
			new NamingDirectoryService(nds.Url).addService(service);
			// A new GUID-named file per call keeps one configuration from overwriting another.
			string config = Path.Combine(Path.GetTempPath(), "caipConfig-" + Guid.NewGuid().ToString("N") + ".xml");
			// Only the default directory address in the shipped configuration is replaced.
			// Everything else is copied as it is.
			File.WriteAllText(config, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "caipConfig.xml"))
				.Replace("http://127.0.0.1:7001/NDSWebService/NamingDirectoryService", nds.Url));
			// The cache is flushed before configureCaip so that a later configure in the same
			// process, as in the test's second block, takes effect.
			BusinessDelegateFactory.Instance.flushCaipConfigurationCache();
			BusinessDelegateFactory.Instance.configureCaip(config);
		}

		[Fact]
		public void DelegateReachesTheServiceTheDirectoryNamesAndFailsOver()
		{
			using (NamingDirectoryStandIn nds = new NamingDirectoryStandIn(0))
			using (CdsStandIn cds = new CdsStandIn(0))
			{
				configure(nds, "http://127.0.0.1:" + StandInServer.freePort() + "/cds", cds.BaseUrl + "cds");
				ClinicalDataServiceInterface service = (ClinicalDataServiceInterface)BusinessDelegateFactory.getBusinessDelegate(CDS_DELEGATE);
				Assert.True(service.isAlive());
				// An unknown template comes back as an errorSection in the reply, not as an
				// exception.
				Assert.Contains("errorSection", service.readClinicalData("NoSuchTemplate", "<filter/>", "f", "r"));

				Assert.Throws<CaipDelegateNotFoundException>(() => BusinessDelegateFactory.getBusinessDelegate("NoSuchDelegate"));
			}
			// A fresh directory holds only the unreachable URL, so there is no location left to
			// fall back to and the call throws.
			using (NamingDirectoryStandIn nds = new NamingDirectoryStandIn(0))
			{
				configure(nds, "http://127.0.0.1:" + StandInServer.freePort() + "/cds");
				ClinicalDataServiceInterface service = (ClinicalDataServiceInterface)BusinessDelegateFactory.getBusinessDelegate(CDS_DELEGATE);
				Assert.Throws<CaipInvocationException>(() => service.isAlive());
			}
		}
	}
}
