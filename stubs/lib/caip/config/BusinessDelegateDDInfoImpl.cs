// Replacement for the CAIP client library (veldania.med.caip.client, not served here): only the members part 002 calls.
namespace veldania.med.caip.client.config
{
	/// <summary>
	/// A delegate's entry in caipConfig.xml: its id, its implementing class and its technology.
	/// </summary>
	public class BusinessDelegateDDInfoImpl
	{
		protected string delegateId;
		protected string implementationClassName;
		protected string technologyType;

		public BusinessDelegateDDInfoImpl(string delegateId, string implementationClassName, string technologyType)
		{
			this.delegateId = delegateId;
			this.implementationClassName = implementationClassName;
			this.technologyType = technologyType;
		}

		public virtual string DelegateId
		{
			get { return delegateId; }
		}

		/// <summary>The full name of the class that implements the delegate.</summary>
		public virtual string ImplementationClassName
		{
			get { return implementationClassName; }
		}

		/// <summary>The technology as TechnologyType.fromString reads it, e.g. "WebService".</summary>
		public virtual string TechnologyType
		{
			get { return technologyType; }
		}
	}
}
