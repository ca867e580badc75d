using System;
using veldania.med.garrolor.xml;

namespace veldania.med.garrolor.xml {
	public class XmlNamespace : IXmlNamespace {
		protected string _ns;
		protected string _prefix = "";

		/// <summary>
		/// Private, so every instance is built through a public constructor that requires a
		/// non-null URI.
		/// </summary>
		private XmlNamespace() {
			//you are not permitted to use this
		}

		/// <summary>
		/// Creates an XmlNamespace Implementation with only a URI; the prefix will
		/// be the empty string (so it can be converted to a default namespace).
		/// </summary>
		/// <param name="defaultNamespace">the URI for the namespace</param>
		public XmlNamespace(string defaultNamespace) : this() {
			// Assigned before the check, but the throw aborts construction, so no instance keeps a
			// null URI.
			_ns = defaultNamespace;
			if (_ns == null) {
				throw new NullReferenceException("namespace was null");
			}
		}

		/// <summary>
		/// Creates an XmlNamespace implementation with a URI and a prefix
		/// </summary>
		/// <param name="nmspace">the URI for the namespace</param>
		/// <param name="prefix">the prefix for the nmspace - don't use xmlns</param>
		public XmlNamespace(string nmspace, string prefix) : this(nmspace) {
			// Rejecting null keeps GetHashCode and ToString from dereferencing a null prefix.
			_prefix = prefix;
			if (prefix == null) {
				throw new NullReferenceException("prefix was null; for a default namespace, specify the prefix as a (non-null) empty string");
			}
		}

		public string Uri {
			get {
				return _ns;
			}
		}

		public string Prefix {
			get {
				return _prefix;
			}
		}

		public override bool Equals(object other) {
			if (!(other is IXmlNamespace)) {
				return false;
			} else {
				IXmlNamespace xns = (IXmlNamespace)other;
				// Matches any IXmlNamespace implementation, not only this class; both comparisons
				// are case-sensitive.
				return (_ns.Equals(xns.Uri) && areStringsEqual(_prefix, xns.Prefix));
			}
		}

		protected static bool areStringsEqual(string s1, string s2) {
			if (s1 == null && s2 == null) {
				return true;
			} else if (s1 == null && s2 != null) {
				return false;
			} else if (s1 != null && s2 == null) {
				return false;
			} else if (s1.Length != s2.Length) {
				return false;
			} else {
				return (s1.Equals(s2));
			}
		}

		/// <summary>
		/// returns hashCode for the combination of URI and prefix
		/// </summary>
		/// <returns>an int with the hashCode for two fields combined</returns>
		public override int GetHashCode() {
			// The sum of both hashes, so instances with an equal URI and prefix hash alike.
			return (_ns.GetHashCode() + _prefix.GetHashCode());
		}

		public override string ToString() {
			// An empty prefix gives a default declaration: URI u becomes xmlns="u", and prefix p
			// becomes xmlns:p="u".
			if ("".Equals(_prefix)) return "xmlns=\"" + _ns + "\"";
			else
				return "xmlns:" + _prefix + "=\"" + _ns + "\"";
		}
	}
}
