// Replacement for the CAIP client library (veldania.med.caip.client, not served here): only the members part 002 calls.
using System.Collections;

namespace veldania.med.caip.client.config
{
	/// <summary>
	/// What caipConfig.xml configures: the delegates by id, the naming directories by priority, and the site.
	/// </summary>
	public class CaipConfigurationAcceptor
	{
		protected Hashtable businessDelegates = new Hashtable();
		protected SortedList ndsConnectionInfoList = new SortedList();
		protected PerformanceMetricsInfoImpl performanceMetricsInfo = new PerformanceMetricsInfoImpl();
		protected string site = "";

		/// <summary>delegate id to BusinessDelegateDDInfoImpl</summary>
		public virtual Hashtable BusinessDelegates
		{
			get { return businessDelegates; }
		}

		/// <summary>priority to naming directory URL</summary>
		public virtual SortedList NDSConnectionInfoList
		{
			get { return ndsConnectionInfoList; }
		}

		public virtual PerformanceMetricsInfoImpl PerformanceMetricsInfo
		{
			get { return performanceMetricsInfo; }
		}

		public virtual string Site
		{
			get { return site; }
			set { site = value; }
		}
	}
}
