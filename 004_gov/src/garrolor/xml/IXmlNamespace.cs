namespace veldania.med.garrolor.xml {
	/// <summary>
	/// this is the container for a namespace, consisting of the prefix (if it has one), and its
	/// URI.  there may come a time when other things are needed to be persisted with each namespace
	/// object, so this is here for that reason.
	/// </summary>
	public interface IXmlNamespace {
		string Uri { get; }
		/// <summary>
		/// May be empty for a default namespace; XmlNamespaceManagerFactory also accepts null here.
		/// </summary>
		string Prefix { get; }
}
}
