// Replacement for the CAIP client library (veldania.med.caip.client, not served here): only the members part 002 calls.
using veldania.med.caip.client.config;
using veldania.med.soa.utils.service;

namespace veldania.med.caip.client.location
{
	/// <summary>
	/// Finds where a delegate's service runs.
	/// </summary>
	public interface ServiceLocator
	{
		ServiceFacade getService(BusinessDelegateDDInfoImpl info, ServiceVersionVO version, PerformanceMetricsInfoImpl pmi, string site);

		/// <summary>The service's description with its available locations sorted by priority.</summary>
		ServiceInfoVO getServiceLocations(string delegateId);

		ServiceFacade getServiceFailover(ServiceInfoVO info, ServiceLocationVO location, PerformanceMetricsInfoImpl pmi);

		void removeService(string delegateId);

		void removeServiceLocations(string delegateId);
	}
}
