using System.Xml;
using System.Collections;

namespace veldania.med.garrolor.xml {
	/// <summary>
	/// this follows the object factory pattern; it permits the use
	/// of an external list of XmlNamespaces to be created in Spring,
	/// while allowing the network of XmlProcess* classes to access
	/// an XmlNamespaceManager for wrangling XML goodies.
	/// </summary>
	public class XmlNamespaceManagerFactory : AbstractXmlNamespaceUser {
		public static XmlNamespaceManager getNamespaceManagerFromList(IList nsList) {
			XmlNamespaceManager rez = new XmlNamespaceManager(new NameTable());
			// A null or empty list yields a manager holding only the built-in xml and xmlns
			// prefixes.
			if (nsList != null && nsList.Count > 0) {
				// Records whether a default namespace (null or empty prefix) was already added; a
				// second one throws.
				bool noNs = false;
				for (int i=0; i<nsList.Count;i++) {
					// An item that is not an IXmlNamespace throws InvalidCastException here.
					IXmlNamespace ns = (IXmlNamespace)nsList[i];
					if (ns.Prefix == null || "".Equals(ns.Prefix)) {
						if (noNs) {
							throw new System.Exception("more than one default namespace specified, while trying to add " + ns.Uri);
						} else {
							noNs = true;
						}
					}
					rez.AddNamespace(ns.Prefix, ns.Uri);
				}
			}
			return rez;
		}
	}
}
