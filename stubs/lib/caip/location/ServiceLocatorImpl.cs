// Replacement for the CAIP client library (veldania.med.caip.client, not served here): only the members part 002 calls.
using System.Collections;
using veldania.med.caip.client.config;
using veldania.med.caip.client.exceptions;
using veldania.med.namingdirectory.webservice;
using veldania.med.soa.utils.service;

namespace veldania.med.caip.client.location
{
	/// <summary>
	/// Asks the naming directory of the highest priority (part 006's client) where a delegate's service runs, keeps
	/// the answer per delegate id with its available locations sorted by priority, and binds to the first. A new
	/// configuration (another list of naming directories) starts with nothing kept.
	/// </summary>
	public class ServiceLocatorImpl : ServiceLocator
	{
		private static readonly ServiceLocatorImpl instance = new ServiceLocatorImpl();
		protected SortedList ndsConnectionInfoList = new SortedList();
		protected Hashtable services = new Hashtable();

		public static ServiceLocator getInstance(SortedList ndsConnectionDDInfoList)
		{
			lock (instance)
			{
				if (instance.ndsConnectionInfoList != ndsConnectionDDInfoList)
				{
					instance.services.Clear();
				}
				instance.ndsConnectionInfoList = ndsConnectionDDInfoList;
			}
			return instance;
		}

		public virtual ServiceFacade getService(BusinessDelegateDDInfoImpl info, ServiceVersionVO version, PerformanceMetricsInfoImpl pmi, string site)
		{
			ServiceInfoVO service;
			lock (this)
			{
				service = (ServiceInfoVO)services[info.DelegateId];
				if (service == null)
				{
					ServiceInfoRequestVO request = new ServiceInfoRequestVO();
					request.name = info.DelegateId;
					request.site = site;
					request.version = version;
					service = new NamingDirectoryService((string)ndsConnectionInfoList.GetByIndex(0)).retrieveService(request);
					service.sortAvailableLocations();
					services[info.DelegateId] = service;
				}
			}
			if (service.getSortedServiceLocationsSize() < 1)
			{
				throw new CaipNoServiceException("no available location for " + info.DelegateId);
			}
			return new ServiceFacadeWebService(service, service.getSortedServiceLocation(0));
		}

		public virtual ServiceInfoVO getServiceLocations(string delegateId)
		{
			lock (this)
			{
				return (ServiceInfoVO)services[delegateId];
			}
		}

		public virtual ServiceFacade getServiceFailover(ServiceInfoVO info, ServiceLocationVO location, PerformanceMetricsInfoImpl pmi)
		{
			if (info == null || location == null)
			{
				throw new CaipNoServiceException("no failover location");
			}
			return new ServiceFacadeWebService(info, location);
		}

		public virtual void removeService(string delegateId)
		{
			lock (this)
			{
				services.Remove(delegateId);
			}
		}

		public virtual void removeServiceLocations(string delegateId)
		{
			removeService(delegateId);
		}
	}
}
