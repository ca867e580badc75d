using System.Collections;
using System.Xml;


namespace veldania.med.garrolor.xml {
	/// <summary>
	/// this superclass allows subclasses to keep an XmlNamespaceManager and is meant to insulate them from the
	/// list -> XmlNamespaceManager lexicon.
	/// </summary>
	public abstract class AbstractXmlNamespaceUser : IXmlNamespacesAware {
		protected XmlNamespaceManager _nsManager;

		public IList XmlNamespaceList {
			set {
				// A null or empty list is ignored, which leaves any earlier manager, or null, in
				// place.
				if (value == null || value.Count < 1) {
					return;
				}
				_nsManager = XmlNamespaceManagerFactory.getNamespaceManagerFromList(value);
			}
		}
	}
}
