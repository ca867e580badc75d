namespace veldania.med.mdo.dao.nhin.retrieve {
    using System.Diagnostics;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:gov:hhs:fha:nhinc:common:nhinccommonentity")]
    public class RespondingGateway_CrossGatewayRetrieveRequestType {
        
        private RetrieveDocumentSetRequestTypeDocumentRequest[] retrieveDocumentSetRequestField;
        
        private AssertionType assertionField;
        
        [System.Xml.Serialization.XmlArrayAttribute(Namespace="urn:ihe:iti:xds-b:2007")]
        [System.Xml.Serialization.XmlArrayItemAttribute("DocumentRequest", IsNullable=false)]
        public RetrieveDocumentSetRequestTypeDocumentRequest[] RetrieveDocumentSetRequest {
            get {
                return this.retrieveDocumentSetRequestField;
            }
            set {
                this.retrieveDocumentSetRequestField = value;
            }
        }
        
        public AssertionType assertion {
            get {
                return this.assertionField;
            }
            set {
                this.assertionField = value;
            }
        }
    }
}
