using System.Xml;

namespace veldania.med.mdo.dao.cds.vhim21 {
	/**
	 * An AbstractTransform wraps the creation of the XmlNamespaceManager
	 * object and provides methods to allow object to ease use of said
	 * object by clients.
	 */
	public abstract class AbstractTransform : IDomTransformable {
		#region ctors & methods
	
		public AbstractTransform() {
			// Each transform gets its own manager with a fresh NameTable, so namespaces added to
			// one instance do not affect another.
			nsManager = new XmlNamespaceManager( new NameTable() );
		}

		/** @see veldania.med.mdo.dao.cds.vhim21.IDomTransformable#transform */
		public abstract XmlDocument transform ( XmlDocument dom, XmlNodeList nodeList );
		#endregion ctors & methods

		#region variables
		
		protected XmlNamespaceManager nsManager;
		#endregion variables

		#region getters & setters
				
		/** @see veldania.med.mdo.dao.cds.vhim21.IDomTransformable#setDefaultNamespace */
		public virtual string DefaultNamespace {
			set { nsManager.AddNamespace( "", value ); }
		}
		#endregion getters & setters
	}
}
