// Replacement for the CAIP client library (veldania.med.caip.client, not served here): only the members part 002 calls.
using System.Diagnostics;
using log4net;
using veldania.med.caip.client.config;

namespace veldania.med.caip.client.utils
{
	/// <summary>
	/// Times a CAIP configuration or a delegate call and logs the time at DEBUG.
	/// </summary>
	public class CAIPAuditTimer
	{
		private static readonly ILog logger = LogManager.GetLogger(typeof(CAIPAuditTimer));
		protected PerformanceMetricsInfoImpl pmi;
		protected AuditTimerEnum kind;
		protected Stopwatch watch = new Stopwatch();

		public CAIPAuditTimer(PerformanceMetricsInfoImpl pmi, AuditTimerEnum kind, bool start)
		{
			this.pmi = pmi;
			this.kind = kind;
			if (start)
			{
				watch.Start();
			}
		}

		public virtual void setPerformaceMetricsInfo(PerformanceMetricsInfoImpl pmi)
		{
			this.pmi = pmi;
		}

		public virtual void stopAndLog()
		{
			watch.Stop();
			if (logger.IsDebugEnabled)
			{
				logger.Debug(kind + " took " + watch.ElapsedMilliseconds + " ms");
			}
		}

		public virtual void stopAndLog(BusinessDelegateDDInfoImpl info, string methodName)
		{
			watch.Stop();
			if (logger.IsDebugEnabled)
			{
				logger.Debug(kind + " " + info.DelegateId + "." + methodName + " took " + watch.ElapsedMilliseconds + " ms");
			}
		}
	}
}
