using System.Xml;

namespace veldania.med.mdo.dao.cds.vhim21 {
	/**
	 * Changes the selected nodes of a VHIM document.
	 */
	public interface IDomTransformable {
		/// <summary>
		/// RefillsRemainingTransform edits dom in place and returns the same instance.
		/// </summary>
		XmlDocument transform ( XmlDocument dom, XmlNodeList nodeList );
	}
}
