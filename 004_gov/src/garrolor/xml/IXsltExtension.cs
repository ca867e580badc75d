using System.Xml.XPath;

namespace veldania.med.garrolor.xml
{
	/// <summary>
	/// a more or less container class that ties an object and the namespace 
	/// that the XSL file refers to it by.
	/// </summary>
    public interface IXsltExtension
    {
		/// <summary>
		/// The URI that an XSL file uses to reach the methods of ExtensionObject.
		/// </summary>
		string NamespaceUri { get; }
		object ExtensionObject { get; }
    }
}
