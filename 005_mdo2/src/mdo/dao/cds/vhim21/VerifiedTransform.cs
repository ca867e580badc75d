/*
 * Rewrites the verified text of nodes that are marked verified and carry a verification time but
 * name no verifier. The new text is VerifiedStringToSet, which is "AUTO VERIFIED" by default.
 * transform applies the three checks in order to each node in the list and edits the passed
 * document in place. A node that fails any check is left unchanged.
 */
using System;
using System.Xml;
using veldania.med.mdo.dao.cds.vhim21;
using veldania.med.garrolor.text;

namespace veldania.med.mdo.dao.cds.vhim21 {

	/**
	 * Changes the value of 'verified' based on whether the verifier node
	 * contains data or not.
	 */
	public class VerifiedTransform : AbstractTransform {
		
		protected string _verifiedString = "AUTO VERIFIED";

		/// <summary>
		/// Returns true as soon as any time child of any verifier has non-empty text.
		/// </summary>
		protected virtual bool isVerificationDateNotBlank ( XmlNode node ) {
			XmlNodeList verifierNodeList = node.SelectNodes ( "verifier", nsManager );
			if ( verifierNodeList != null  &&  verifierNodeList.Count >= 1 ) {
				for ( int i = 0; i < verifierNodeList.Count; i++ ) {
					XmlNodeList verifierTimeNodeList = verifierNodeList[i].SelectNodes ( "time", nsManager );
					if ( verifierTimeNodeList != null  &&  verifierTimeNodeList.Count >= 1 ) {
						for ( int j = 0; j < verifierTimeNodeList.Count; j++ ) {
							string verificationDate = verifierTimeNodeList[j].InnerText;
							if ( verificationDate != null  &&  verificationDate.Length >= 1 ) {
								return true;
							}
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Only the first character counts, compared case-insensitively: "Yes", "y" and "1" pass,
		/// while "No" and "0" do not. Having zero verified children, or more than one, gives false.
		/// </summary>
		protected virtual bool isVerifiedYes ( XmlNode node ) {
			XmlNodeList verifiedNodeList = node.SelectNodes ( "verified", nsManager );
			if ( verifiedNodeList == null  ||  verifiedNodeList.Count < 1  ||  verifiedNodeList.Count > 1 ) {
				return false;
			}
			string verified = verifiedNodeList[0].InnerText;
			if ( verified == null  ||  verified.Length < 1 ) {
				return false;
			}
			verified = verified.Substring ( 0, 1 ).ToLower();
			return ( "1".Equals ( verified )  ||  "y".Equals ( verified ) );
		}

		/// <summary>
		/// A verifier counts as named if its practitioner has non-empty identifier/identity or
		/// name/family text, and any such verifier makes this method return false. Having no
		/// verifier at all, or only verifiers without a practitioner, gives true.
		/// </summary>
		protected virtual bool isVerifierBlank ( XmlNode node ) {
			XmlNodeList verifierNodeList = node.SelectNodes ( "verifier", nsManager );
			if ( verifierNodeList != null  &&  verifierNodeList.Count >= 1 ) {
				for ( int i = 0; i < verifierNodeList.Count; i++ ) {
					XmlNode practitionerNode = verifierNodeList[i].SelectSingleNode ( "practitioner", nsManager );
					if ( practitionerNode != null ) {
						// Check the identity/text node...
						XmlNode identityNode = practitionerNode.SelectSingleNode ( "identifier/identity", nsManager );
						string identityValue = null;
						if ( identityNode != null ) {
							identityValue = identityNode.InnerText;
							if ( identityValue != null  &&  identityValue.Length > 0 ) {
								return false;
							}
						}
						XmlNode familyNode = practitionerNode.SelectSingleNode ( "name/family", nsManager );
						if ( familyNode != null ) {
							string familyValue = familyNode.InnerText;
							if ( familyValue != null  &&  familyValue.Length > 0 ) {
								return false;
							}
						}
					}
				}
			}
			return true;
		}

		protected virtual void setVerifiedToString ( XmlDocument doc, XmlNode node, string aString ) {
			XmlNodeList verifiedNodeList = node.SelectNodes ( "verified", nsManager );
			// Only set the text when there is exactly one node...
			if ( verifiedNodeList != null  &&  verifiedNodeList.Count == 1 ) {
				// Setting InnerText replaces all content of the single verified element with the
				// new string.
				verifiedNodeList[0].InnerText = aString;
			}
		}

		public override XmlDocument transform ( XmlDocument dom, XmlNodeList nodeList ) {
			if ( nodeList != null  &&  nodeList.Count >= 1 ) {
				System.Collections.IEnumerator nodeIt = nodeList.GetEnumerator();
				while ( nodeIt.MoveNext() ) {
					XmlNode node = (XmlNode) nodeIt.Current;
					// Example: a node with verified "Y", a verifier time with text, and a
					// practitioner whose identity and family name are both empty gets verified
					// rewritten to "AUTO VERIFIED". If the family name is filled in, the node
					// keeps "Y".
					if ( isVerifiedYes ( node )  &&  isVerificationDateNotBlank ( node ) && isVerifierBlank ( node ) ) {
						setVerifiedToString ( dom, node, VerifiedStringToSet );
					}
				}
			}
			return dom;
		}

		public virtual string VerifiedStringToSet { 
			get { return _verifiedString; } 
			set { _verifiedString = value; }
		}
	}
}
