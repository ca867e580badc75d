// Replacement for the CAIP client library (veldania.med.caip.client, not served here): only the members part 002 calls.
namespace veldania.med.caip.client.config
{
	/// <summary>
	/// The performance-metrics settings of caipConfig.xml; the timers only carry it along.
	/// </summary>
	public class PerformanceMetricsInfoImpl
	{
	}
}
