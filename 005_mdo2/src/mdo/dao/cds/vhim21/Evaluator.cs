using System;
using System.Collections;
using System.Xml;
using veldania.med.garrolor.xml;  

namespace veldania.med.mdo.dao.cds.vhim21 {

	/**
	 * Transforms a VHIM message to add needed business logic.  The VHIM just
	 * returns raw data, but CHCS has some things we need to consider.
	 */
	public class Evaluator : IEvaluator {
		protected XmlNamespaceManager nsManager;
		protected IDictionary xpathTransMap;
		
	    public virtual string applyBusinessLogic ( string vhimXml ) {
			// Null or empty input returns "". When no table is set, the input is returned
			// unparsed.
			if ( vhimXml == null  ||  "".Equals ( vhimXml ) ) {
				return "";
			}
			if ( xpathTransMap == null ) {
				return vhimXml;
			}
			
			XmlDocument doc = new XmlDocument ();
			// Null resolver keeps LoadXml from fetching external DTDs or entities.
			doc.XmlResolver = null;
			doc.LoadXml ( vhimXml );
			IDictionaryEnumerator it = xpathTransMap.GetEnumerator();
			// XPaths are processed in the dictionary's enumeration order, which a Hashtable does
			// not define.
			while ( it.MoveNext() ) {
				string xpath = it.Key.ToString();
				XmlNodeList nodeList = doc.SelectNodes ( xpath, nsManager );
				if ( nodeList != null  &&  nodeList.Count >= 1 ) {
					// A value may be a single IDomTransformable or an IList of them. A list is
					// applied in index order, each transform getting the previous result. Every
					// transform receives the nodeList selected before any of them ran.
					object trans = xpathTransMap[xpath];
					if ( trans is IList ) {
						IList transList = (IList) trans;
						for ( int i = 0; i < transList.Count; i++ ) {
							doc = ((IDomTransformable) transList[i]).transform ( doc, nodeList );
						}
					}
					else {
						doc = ((IDomTransformable) trans).transform ( doc, nodeList );
					}
				}
			}
			return doc.InnerXml;
		}

	    /** sets array of namespaces to be used in parsing VHIM message */
		public virtual IXmlNamespace[] NamespaceArray {
			set {
				if ( value != null  &&  value.Length >= 1 ) {
					// Each assignment builds a new manager, dropping earlier namespaces. A null or
					// empty array keeps the existing manager.
					nsManager = new XmlNamespaceManager( new NameTable() );
					bool defaultFound = false;
					for ( int i = 0; i < value.Length; i++ ) {
						// if there is more than one namespace that has empty string as the prefix it is
						// a problem.  The name managere.addNamespace kind of sets the first one as the
						// default.  If you add more than one, it completely ignores the second and
						// all subsequent empty prefix namespaces.
						if ( "".Equals ( value[i].Prefix ) ) {
							// Throws on the second empty prefix. nsManager has already been
							// replaced by then and keeps the namespaces added before the throw.
							if ( defaultFound ) {
								throw new ArgumentException ( "more than one default namespace specified, while trying to add " + value[i].Uri );
							}
							defaultFound = true;
						}
						nsManager.AddNamespace ( value[i].Prefix, value[i].Uri );
					}
				}
			}
		}

	    /** sets list of namespaces to be used in parsing VHIM message;
	     the list elements must be IXmlNamespace objects */
		public virtual IList NamespaceList {
			set {
				if ( value != null && value.Count >= 1 ) {
					IXmlNamespace [] namespaceArray = new IXmlNamespace[value.Count];
					for ( int i = 0; i < namespaceArray.Length; i++ ) {
						// Throws InvalidCastException if an element is not an IXmlNamespace.
						namespaceArray[i] = (IXmlNamespace) value[i];
					}
					this.NamespaceArray = namespaceArray;
				}
			}
		}

	    /** sets table of XPath/XPath translate to use when evaluating VHIM messages */
		public virtual IDictionary XpathTransformTable {
			set {
				// The table is stored by reference, so later changes to it affect subsequent
				// evaluations.
				xpathTransMap = value;
			}
		}
	}
}
