// Replacement for the CAIP client library (veldania.med.caip.client, not served here): only the members part 002 calls.
using veldania.med.soa.utils.service;

namespace veldania.med.caip.client.location
{
	/// <summary>
	/// A bound web-service location: the service and the endpoint its delegate calls.
	/// </summary>
	public class ServiceFacadeWebService : ServiceFacade
	{
		protected ServiceInfoVO serviceInfo;
		protected ServiceLocationVO location;

		public ServiceFacadeWebService(ServiceInfoVO serviceInfo, ServiceLocationVO location)
		{
			this.serviceInfo = serviceInfo;
			this.location = location;
		}

		public virtual ServiceInfoVO getServiceInfo()
		{
			return serviceInfo;
		}

		/// <summary>The endpoint: the location's location, else its url.</summary>
		public virtual string getEndpoint()
		{
			return location.getTarget();
		}
	}
}
