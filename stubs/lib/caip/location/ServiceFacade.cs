// Replacement for the CAIP client library (veldania.med.caip.client, not served here): only the members part 002 calls.
using veldania.med.soa.utils.service;

namespace veldania.med.caip.client.location
{
	/// <summary>
	/// A bound service location.
	/// </summary>
	public interface ServiceFacade
	{
		ServiceInfoVO getServiceInfo();
	}
}
