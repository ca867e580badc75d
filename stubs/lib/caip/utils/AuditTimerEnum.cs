// Replacement for the CAIP client library (veldania.med.caip.client, not served here): only the members part 002 calls.
namespace veldania.med.caip.client.utils
{
	public enum AuditTimerEnum
	{
		CONFIGURATION_METRICS_INFO,
		INVOCATION_METRICS_INFO
	}
}
