/*
 * Pairs an extension object with the namespace URI a stylesheet uses to reach it. Both can be set
 * through the constructor or the properties.
 */
using System.Xml.XPath;

namespace veldania.med.garrolor.xml
{
    public class XsltExtension : IXsltExtension
    {
		protected string _namespaceUri;
		protected object _extension;

		public XsltExtension() {}

		public XsltExtension(string namespaceUri, object extensionObject) {
			this.NamespaceUri = namespaceUri;
			this.ExtensionObject = extensionObject;
		}


		public string NamespaceUri {
			get {
				return this._namespaceUri;
			}
			set {
				this._namespaceUri = value;
			}
		}

		public object ExtensionObject {
			get {
				return this._extension;
			}
			set {
				this._extension = value;
			}
		}
    }
}
