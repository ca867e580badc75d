using System.Collections;

namespace veldania.med.garrolor.xml {
	/// <summary>
	/// this interface allows an instance to be given a list of XML namespaces.
	/// </summary>
	public interface IXmlNamespacesAware {
		/// <summary>
		/// Items must be IXmlNamespace, because the manager factory casts each one.
		/// </summary>
		IList XmlNamespaceList { set; }
	}
}
