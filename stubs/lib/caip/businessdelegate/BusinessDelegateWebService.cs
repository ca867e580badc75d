// Replacement for the CAIP client library (veldania.med.caip.client, not served here): only the members part 002 calls.
using veldania.med.caip.client.location;

namespace veldania.med.caip.client.businessdelegate
{
	/// <summary>
	/// A delegate of a web service: it is bound to the service location the locator found.
	/// </summary>
	public interface BusinessDelegateWebService : BusinessDelegate
	{
		void setServiceFacade(ServiceFacadeWebService facade);
	}
}
