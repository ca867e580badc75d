// Replacement for the CAIP client library (veldania.med.caip.client, not served here): only the members part 002 calls.
using veldania.med.soa.utils.service;

namespace veldania.med.caip.client.businessdelegate
{
	/// <summary>
	/// What a delegate tells about itself: the service version it speaks.
	/// </summary>
	public class BusinessDelegateInfo
	{
		protected ServiceVersionVO serviceVersion;

		public BusinessDelegateInfo(ServiceVersionVO serviceVersion)
		{
			this.serviceVersion = serviceVersion;
		}

		public virtual ServiceVersionVO getServiceVersion()
		{
			return serviceVersion;
		}
	}
}
