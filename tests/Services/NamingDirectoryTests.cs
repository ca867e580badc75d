using System;
using StandIns;
using veldania.med.namingdirectory.exceptions;
using veldania.med.namingdirectory.webservice;
using veldania.med.soa.utils.enumeration;
using veldania.med.soa.utils.service;
using Xunit;

namespace Backend.Tests.Services
{
	public class NamingDirectoryTests
	{
		/// <summary>
		/// Builds one location VO, so each test line states only its URL, priority and state.
		/// </summary>
		static ServiceLocationVO location(string url, int priority, ServiceStateEnum state)
		{
			ServiceLocationVO vo = new ServiceLocationVO();
			vo.url = url;
			vo.priority = priority;
			vo.state = ServiceState.fromEnum(state);
			return vo;
		}

		[Fact]
		public void ClientRegistersReadsAndRemovesServices()
		{
			using (NamingDirectoryStandIn nds = new NamingDirectoryStandIn(0))
			{
				NamingDirectoryService client = new NamingDirectoryService(nds.Url);
				ServiceInfoVO cds = new ServiceInfoVO();
				cds.name = "CaipClinicalDataServiceDelegateWebService";
				cds.site = "200";
				cds.version = new ServiceVersionVO("1", "0", "0", "0");
				cds.technology = TechnologyType.fromString("WebService");
				cds.signature = "ClinicalDataServiceInterface";
				// The locations are out of priority order, and one is retired with priority 0.
				// This lets the test check both the stored order and the sorted order.
				cds.locations = new object[] {
					location("http://127.0.0.1:1/b", 2, ServiceStateEnum._AVAILABLE),
					location("http://127.0.0.1:1/retired", 0, ServiceStateEnum._RETIRED),
					location("http://127.0.0.1:1/a", 1, ServiceStateEnum._AVAILABLE) };
				((ServiceLocationVO)cds.locations[0]).provider = "CAIP";
				// Same name and site but major version 2 and no locations, so only
				// version-specific lookups can tell the two services apart.
				ServiceInfoVO next = new ServiceInfoVO();
				next.name = cds.name;
				next.site = "200";
				next.version = new ServiceVersionVO("2", "0", "0", "0");
				client.addService(next);
				client.addService(cds);

				ServiceInfoRequestVO request = new ServiceInfoRequestVO();
				request.name = cds.name;
				request.site = "200";
				request.version = cds.version;
				ServiceInfoVO found = client.retrieveService(request);
				ServiceInfoVO second = (ServiceInfoVO)Assert.Single(client.listServicesByVersion(next));
				Assert.Equal("2", second.version.majorVersion);
				Assert.Equal(cds.signature, ((ServiceInfoVO)Assert.Single(client.listServicesByInterface(cds))).signature);
				Assert.Equal(found.id, ((ServiceInfoVO)Assert.Single(client.listServicesByServiceProvider(cds))).id);
				// Locations come back in the order they were registered, so index 0 is the
				// priority-2 location "b".
				ServiceLocationVO first = (ServiceLocationVO)found.locations[0];
				Assert.Equal("http://127.0.0.1:1/b", client.retrieveServiceLocationByID(first.locationId).url);
				// Removing version 2 leaves version 1 as the only service, which is why
				// listAllServices()[0] later returns the updated description.
				client.removeServiceById(second);
				Assert.Equal(TechnologyEnum._WEB_SERVICE, found.technology.getValue());
				Assert.Equal("1", found.version.majorVersion);
				// Sorting drops the retired location and orders the rest by priority: a(1) before
				// b(2), so there are 2 entries and "a" is first.
				found.sortAvailableLocations();
				Assert.Equal(2, found.getSortedServiceLocationsSize());
				Assert.Equal("http://127.0.0.1:1/a", found.getSortedServiceLocation(0).getTarget());
				// Two locations with equal priority are both kept, so there are 2 entries and not
				// 1.
				ServiceInfoVO twins = new ServiceInfoVO();
				twins.locations = new object[] { location("http://127.0.0.1:1/c", 1, ServiceStateEnum._AVAILABLE), location("http://127.0.0.1:1/d", 1, ServiceStateEnum._AVAILABLE) };
				twins.sortAvailableLocations();
				Assert.Equal(2, twins.getSortedServiceLocationsSize());

				found.description = "clinical data";
				client.updateService(found);
				Assert.Equal("clinical data", ((ServiceInfoVO)client.listAllServices()[0]).description);
				// Unlike sorting, this lookup returns all three stored locations, the retired one
				// included.
				Assert.Equal(3, client.retrieveLocationsByService(request).Length);

				client.removeServiceById(found);
				Assert.Empty(client.listAllServices());
				// Once the last service is removed, the lookup throws instead of returning null.
				Assert.Throws<NdsServiceFinderException>(() => client.retrieveService(request));
			}
		}
	}
}
