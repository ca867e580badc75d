/*
 * Adds a numberOfRefillsRemaining element to each prescription node passed in. For nodes whose
 * recordSource has namespaceId '200CH', the count is copied from the original dispense. For all
 * other nodes it comes from the latest refillDispense that states a count, falling back to refills
 * authorized minus the number of refillDispense nodes, floored at zero. getLastFillNode picks that
 * latest refill by its dispense, fill or release date. Only when no refill has a date does it fall
 * back to the refill with the fewest remaining refills.
 */
using System;
using System.Xml;
using veldania.med.garrolor.text;
using veldania.med.mdo.dao.cds.vhim21;

namespace veldania.med.mdo.dao.cds.vhim21 {

	/**
	 * Calculates the number of refills remaining for a prescription.
	 */
	public class RefillsRemainingTransform : AbstractTransform {

		/// <summary>
		/// A missing or non-numeric value gives 0.
		/// </summary>
		protected virtual int getChdrRefillsRemaining ( XmlNode rxNode ) {

			// We grab it from the original dispense.
			XmlNode child = rxNode.SelectSingleNode ( "originalDispense/numberOfRefillsRemaining", nsManager );
			if ( child != null ) {
				try {
					return int.Parse ( child.InnerText );
				}
				catch {}
			}
			return 0;
		}

		protected virtual XmlNode getLastFillNode ( XmlNode rxNode ) {
			if ( rxNode == null ) {
				return null;
			}
		
			// Find the latest fill node.
			XmlNodeList fillNodeList = rxNode.SelectNodes ( "refillDispense", nsManager );
			if ( fillNodeList == null  ||  fillNodeList.Count < 1 ) {
				return null;
			}
			// A single refill is returned without checking its date or its count.
			if ( fillNodeList.Count == 1 ) {
				return fillNodeList[0];
			}
			System.Collections.IEnumerator it = fillNodeList.GetEnumerator();
			// The first dated refill is compared against this seed through
			// StringUtils.compareLengthPortions. A fill replaces the current latest only when the
			// comparison is strictly greater, so on equal dates the earlier node in document order
			// is kept.
			string latestFillDate = "1";
			XmlNode latestFillNode = null;
			int lowestRefillsRemaining = int.MaxValue;
			XmlNode lowestFillNode = null;
			while ( it.MoveNext() ) {
				XmlNode fillNode = (XmlNode) it.Current;
				string fillDate = getRefillDate ( fillNode );
				int refillsRemaining = getRefillsRemaining ( fillNode );
				// -1 marks a refill with no readable count, and such refills are skipped; on equal
				// counts the first node seen is kept.
				if ( refillsRemaining < lowestRefillsRemaining  &&  refillsRemaining != -1 ) {
					lowestRefillsRemaining = refillsRemaining;
					lowestFillNode = fillNode;
				}
				if ( fillDate != null ) {
					if ( StringUtils.compareLengthPortions ( fillDate, latestFillDate ) > 0 ) {
						latestFillDate = fillDate;
						latestFillNode = fillNode;
					}
				}
			}
			
			// The lowest refills is only used as a backup in case we can't find a refill date.
			if ( latestFillNode == null ) {
				latestFillNode = lowestFillNode;
			}
			return latestFillNode;
		}

		/// <summary>
		/// Checks dispenseDate, then fillDate, then releaseDate, each through its literal child,
		/// and returns the first non-empty text; returns null when none of them has text.
		/// </summary>
		protected virtual string getRefillDate ( XmlNode dispenseNode ) {
			// Get the date from the node.  If dispenseDate not available, then try fillDate...
			if ( dispenseNode != null ) {
				XmlNode child = dispenseNode.SelectSingleNode ( "dispenseDate/literal", nsManager );
				if ( child != null  &&  child.InnerText != null  &&  ! "".Equals ( child.InnerText ) ) {
					return child.InnerText;
				}
				child = dispenseNode.SelectSingleNode ( "fillDate/literal", nsManager );
				if ( child != null  &&  child.InnerText != null  &&  ! "".Equals ( child.InnerText ) ) {
					return child.InnerText;
				}
				// If all else fails, try release date...
				child = dispenseNode.SelectSingleNode ( "releaseDate/literal", nsManager );
				if ( child != null  &&  child.InnerText != null  &&  ! "".Equals ( child.InnerText ) ) {
					return child.InnerText;
				}
			}
			return null;
		}

		protected virtual int getRefillsAuthorized ( XmlNode rxNode ) {
			if ( rxNode == null ) {
				return 0;
			}

			// How many refills does the order have...
			XmlNode child = rxNode.SelectSingleNode ( "numberOfRefillsAuthorized", nsManager );
			if ( child == null ) {
				return 0;
			}
			return int.Parse ( child.InnerText );
		}

		/// <summary>
		/// -1 means the count is absent or not an integer; transform relies on this value to fall
		/// back to the computed count.
		/// </summary>
		protected virtual int getRefillsRemaining ( XmlNode fillNode ) {
			if ( fillNode == null ) {
				return -1;
			}
			
			// How many refills are remaining for this particular node...
			XmlNode child = fillNode.SelectSingleNode ( "numberOfRefillsRemaining", nsManager );
			if ( child == null ) {
				return -1;
			}
			
			int refillsRemaining;
			if ( ! int.TryParse ( child.InnerText, out refillsRemaining ) ) {
				return -1;
			}
			return refillsRemaining;
		}

		protected virtual int getTotalRefills ( XmlNode rxNode ) {
			if ( rxNode == null ) {
				return 0;
			}
			
			XmlNodeList fillsList = rxNode.SelectNodes ( "refillDispense", nsManager );
			if ( fillsList == null ) {
				return 0;
			}
			return fillsList.Count;
		}

		protected virtual bool isChdr ( XmlNode rxNode ) {
			return (rxNode.SelectSingleNode ( "recordSource[namespaceId='200CH']", nsManager ) != null);
		}

		protected virtual void setRefillsRemaining ( XmlDocument doc, XmlNode fillNode, int refillsRemaining ) {
			// Create the new node
			XmlElement newNode = doc.CreateElement ( "numberOfRefillsRemaining" );
			newNode.InnerText = refillsRemaining.ToString();
			fillNode.AppendChild ( newNode );

		}

		public override XmlDocument transform ( XmlDocument dom, XmlNodeList list ) {
			if ( list != null  &&  list.Count >= 1 ) {
				System.Collections.IEnumerator it = list.GetEnumerator();
				while ( it.MoveNext() ) {
					XmlNode rxNode = (XmlNode) it.Current;
					int refillsRemaining = 0;
					
					if ( isChdr ( rxNode ) ) {
						refillsRemaining = getChdrRefillsRemaining ( rxNode );
					}
					else {
						// Calculate the refills remaining...
						int originalRefillsRemaining = getRefillsAuthorized ( rxNode ) - getTotalRefills ( rxNode );
						if ( originalRefillsRemaining < 0 ) {
							originalRefillsRemaining = 0;
						}
						int refillsRemainingFromLastFill = getRefillsRemaining ( getLastFillNode ( rxNode ) );
						if ( refillsRemainingFromLastFill > -1 ) {
							refillsRemaining = refillsRemainingFromLastFill;
						}
						else {
							refillsRemaining = originalRefillsRemaining;
						}
					}
					// The new element is appended to the prescription node itself, even though the
					// parameter of setRefillsRemaining is named fillNode.
					setRefillsRemaining ( dom, rxNode, refillsRemaining );
				}
			}
			return dom;
		}
	}
}
