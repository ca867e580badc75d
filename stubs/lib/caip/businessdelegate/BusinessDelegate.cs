// Replacement for the CAIP client library (veldania.med.caip.client, not served here): only the members part 002 calls.
namespace veldania.med.caip.client.businessdelegate
{
	/// <summary>
	/// A client-side delegate of a service. An interface: the CAIP proxy can only be cast to interfaces.
	/// </summary>
	public interface BusinessDelegate
	{
		BusinessDelegateInfo getBusinessDelegateInfo();
	}
}
