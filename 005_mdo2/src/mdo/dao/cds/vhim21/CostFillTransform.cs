/*
 * Adds a costFill element to each prescription node handed in, computed as the original dispense's
 * drug unit price times its quantity dispensed. As an IDomTransformable it runs on the nodes an
 * XPath selects, appending to those nodes so the passed document is changed in place and then
 * returned.
 */
using System;
using System.Xml;
using veldania.med.mdo.dao.cds.vhim21;

namespace veldania.med.mdo.dao.cds.vhim21 {

	/**
	 * Calculates the cost for a dispense.
	 */
	public class CostFillTransform : AbstractTransform {
		protected double _effectiveZero = 0.000001d;
		protected bool _addZeros = true;

		public CostFillTransform() {
			_effectiveZero = 0.000001d;
			_addZeros = true;
		}

		public virtual bool AddZeros { set { _addZeros = value; } }

		public virtual double EffectiveZero { set { _effectiveZero = value; } }

		public override XmlDocument transform ( XmlDocument dom, XmlNodeList list ) {
			if ( list != null  &&  list.Count >= 1 ) {
				System.Collections.IEnumerator it = list.GetEnumerator();
				while ( it.MoveNext() ) {
					XmlNode rxNode = (XmlNode) it.Current;
					
					// Get the numbers we need...
					double cost = -1;
					double costPerDose = getCostDose ( rxNode );
					double quantity = getQuantity ( rxNode );
					
					// Example: a unit price of 2.5 and a quantity of 30 give 75, written as "75".
					// A missing or unparsable value reads as 0, so the cost is 0 and, with
					// AddZeros left true, a costFill of 0 is added; with AddZeros false the node
					// gets no costFill. A negative product is handled the same way as zero.
					cost = costPerDose * quantity;
					// Don't add tiny values...
					if ( cost > _effectiveZero ) {
						
						// Calculate the costFill and add it to the node.
						setCostFill ( dom, rxNode, cost );
					}
					else if ( _addZeros ) {
						// Add a zero if desired.
						setCostFill ( dom, rxNode, 0 );
					}
				}
			}
			return dom;
		}

		protected virtual double getCostDose ( XmlNode rxNode ) {
			return getDoubleValue ( rxNode, "originalDispense/dispensedDrug/drugUnitPrice/value" );
		}

		/// <summary>
		/// Paths are relative to the prescription node. A parse failure yields 0.0, the same as an
		/// absent node, so callers cannot tell the two cases apart.
		/// </summary>
		protected virtual double getDoubleValue ( XmlNode rxNode, string xpath ) {
			// find the node
			XmlNode valueNode = rxNode.SelectSingleNode ( xpath, nsManager );
			if ( valueNode == null ) {
				return 0.0;
			}

			 // Now the value
			try {
				return double.Parse ( valueNode.InnerText );
			}
			catch ( Exception ) {
				return 0.0;
			}
		}

		protected virtual double getQuantity ( XmlNode rxNode ) {
			return getDoubleValue ( rxNode, "originalDispense/quantityDispensed/value" );
		}

		protected virtual void setCostFill ( XmlDocument doc, XmlNode rxNode, double costFill ) {
			// Create the new node...
			XmlElement newNode = doc.CreateElement ( "costFill" );
			newNode.InnerText = costFill.ToString();
			rxNode.AppendChild ( newNode );
		}
	}
}
